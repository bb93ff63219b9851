// Stand-in for the OBERON cash register web service: users and devices from oberon.json, the displays' data
// and the poll items in memory. Every call is a POST with a JSON body answering ResultModel<T>.
using System.Text.Json;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Common.Devices;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Login;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.System.Poll;

namespace OberonServer
{
	public class OberonConfig
	{
		public string ServerName { get; set; } = "OBERON Server";
		public List<LoginArg> Users { get; set; } = new List<LoginArg>();
		public List<Device> Devices { get; set; } = new List<Device>();
	}

	public class LoginArg
	{
		public string UserName { get; set; } = string.Empty;
		public string Password { get; set; } = string.Empty;
	}

	public class CustomerDisplaySetArg
	{
		public string CustomerDisplayName { get; set; } = string.Empty;
		public DisplayData DisplayData { get; set; } = new DisplayData();
	}

	public static class OberonServerApp
	{
		public const string CONST_POLLTYPE_CUSTOMERDISPLAY = "CUSTOMERDISPLAY";
		public const int CONST_DEVICETYPE_CUSTOMERDISPLAY = 7;

		public static WebApplication Create(string[] args)
		{
			WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
			builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);

			OberonConfig config = JsonSerializer.Deserialize<OberonConfig>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "oberon.json")));
			var store = new OberonStore(config);

			WebApplication app = builder.Build();

			app.MapPost("/System/Ping", () => Ok(config.ServerName));

			app.MapPost("/User/Login", (LoginArg arg) =>
				config.Users.Any(u => u.UserName == arg.UserName && u.Password == arg.Password)
					? Ok(new UserInfo { UserName = arg.UserName })
					: Error<UserInfo>("Nesprávne meno alebo heslo", 1001));

			app.MapPost("/Common/DeviceList", (DeviceListArg arg) => Ok(config.Devices.Where(d => d.DeviceType == arg.DeviceType).ToList()));

			app.MapPost("/CustomerDisplay/Get", (CustomerDisplayGetArg arg) =>
				store.IsDisplay(arg.CustomerDisplayName)
					? Ok(store.Get(arg.CustomerDisplayName))
					: Error<DisplayData>($"Neznámy zákaznícky displej '{arg.CustomerDisplayName}'", 1002));

			app.MapPost("/CustomerDisplay/Set", (CustomerDisplaySetArg arg) =>
				store.IsDisplay(arg.CustomerDisplayName)
					? Ok(store.Set(arg.CustomerDisplayName, arg.DisplayData))
					: Error<int>($"Neznámy zákaznícky displej '{arg.CustomerDisplayName}'", 1002));

			app.MapPost("/System/Poll", async (PollFilter arg, HttpContext context) => Ok(await store.Poll(arg, context.RequestAborted)));

			return app;
		}

		private static ResultModel<T> Ok<T>(T u_Data) => new ResultModel<T> { result = true, data = u_Data };

		private static ResultModel<T> Error<T>(string u_Description, int u_ErrNumber) => new ResultModel<T> { result = false, description = u_Description, errNumber = u_ErrNumber };
	}

	public class OberonStore
	{
		private readonly object lc_Lock = new object();
		private readonly OberonConfig lc_Config;
		private readonly Dictionary<string, DisplayData> lc_DisplayData = new Dictionary<string, DisplayData>();
		private readonly List<PollItem> lc_PollItems = new List<PollItem>();
		private TaskCompletionSource lc_Changed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

		public OberonStore(OberonConfig u_Config)
		{
			lc_Config = u_Config;
		}

		public bool IsDisplay(string u_Name)
		{
			return lc_Config.Devices.Any(d => d.DeviceType == OberonServerApp.CONST_DEVICETYPE_CUSTOMERDISPLAY && d.Name == u_Name);
		}

		public DisplayData Get(string u_Name)
		{
			lock (lc_Lock)
			{
				return lc_DisplayData.TryGetValue(u_Name, out DisplayData data) ? data : new DisplayData();
			}
		}

		public int Set(string u_Name, DisplayData u_Data)
		{
			u_Data ??= new DisplayData();
			u_Data.Bill ??= new DisplayDataBill();
			u_Data.Bill.Items ??= new List<DisplayDataBillItem>();

			lock (lc_Lock)
			{
				lc_DisplayData[u_Name] = u_Data;
				var item = new PollItem { ItemId = lc_PollItems.Count + 1, Type = OberonServerApp.CONST_POLLTYPE_CUSTOMERDISPLAY, Source = u_Name };
				lc_PollItems.Add(item);

				lc_Changed.TrySetResult();
				lc_Changed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
				return item.ItemId;
			}
		}

		public async Task<PollResult> Poll(PollFilter u_Filter, CancellationToken u_Token)
		{
			DateTime tmp_Deadline = DateTime.UtcNow.AddSeconds(u_Filter.PollTimeout);
			while (true)
			{
				Task tmp_Changed;
				TimeSpan tmp_Rest;
				lock (lc_Lock)
				{
					var result = new PollResult
					{
						ItemIdLast = lc_PollItems.Count,
						PollItems = lc_PollItems.Where(i => i.ItemId > u_Filter.PollIdLast
							&& (u_Filter.Types?.Contains(i.Type) ?? false) && (u_Filter.Sources?.Contains(i.Source) ?? false)).ToList()
					};
					tmp_Rest = tmp_Deadline - DateTime.UtcNow;
					if (result.PollItems.Count > 0 || tmp_Rest <= TimeSpan.Zero || u_Token.IsCancellationRequested) { return result; }
					tmp_Changed = lc_Changed.Task;
				}

				await Task.WhenAny(tmp_Changed, Task.Delay(tmp_Rest, u_Token)).ConfigureAwait(false);
			}
		}
	}
}
