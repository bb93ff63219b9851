// Stand-in for MAUI Essentials' Microsoft.Maui.Storage.Preferences (the device's key/value storage):
// the Get and Set calls of LocalStorageService, kept in a JSON file. Its path comes from the environment
// variable SMARTDISPLAY_PREFERENCES, by default SmartDisplay/preferences.json in the local application data.
using System.Globalization;
using System.Text.Json;

namespace Microsoft.Maui.Storage
{
	public static class Preferences
	{
		public const string CONST_PATH_VARIABLE = "SMARTDISPLAY_PREFERENCES";

		private static readonly object lc_Lock = new object();

		public static string Get(string key, string defaultValue) => z_Get(key) ?? defaultValue;

		public static bool Get(string key, bool defaultValue) => bool.TryParse(z_Get(key), out bool value) ? value : defaultValue;

		public static int Get(string key, int defaultValue) => int.TryParse(z_Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;

		/// <summary>
		/// A null value is kept in the file as a null entry in this stub, unlike MAUI, which
		/// removes the key; a later Get still returns the default.
		/// </summary>
		public static void Set(string key, string value) => z_Set(key, value);

		public static void Set(string key, bool value) => z_Set(key, value.ToString());

		public static void Set(string key, int value) => z_Set(key, value.ToString(CultureInfo.InvariantCulture));

		private static string z_Path()
		{
			string path = Environment.GetEnvironmentVariable(CONST_PATH_VARIABLE);
			return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SmartDisplay", "preferences.json") : path;
		}

		private static Dictionary<string, string> z_Load()
		{
			string path = z_Path();
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		private static string z_Get(string key)
		{
			lock (lc_Lock)
			{
				return z_Load().TryGetValue(key, out string value) ? value : null;
			}
		}

		private static void z_Set(string key, string value)
		{
			lock (lc_Lock)
			{
				Dictionary<string, string> values = z_Load();
				values[key] = value;
				string path = z_Path();
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
				File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
			}
		}
	}
}
