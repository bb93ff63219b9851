/*
 * Stores string, bool and int settings in MAUI Preferences. Each key is prefixed with the section
 * name and a dot, so key "Theme" in section "Settings" is stored as "Settings.Theme".
 */
using SmartDisplay.Shared.Services;

namespace SmartDisplay.MAUI.Services;
public class LocalStorageService : ILocalStorageService
{
    private readonly string _sectionName;
    /// <summary>
    /// Instances with different section names keep separate keys in the same preference store.
    /// </summary>
    public LocalStorageService(string sectionName = "Settings")
    {
        _sectionName = sectionName;
    }

    /// <summary>
    /// Returns defaultValue when the prefixed key has not been set.
    /// </summary>
    public string Get(string key, string defaultValue)
    {
        return Preferences.Get($"{_sectionName}.{key}", defaultValue);
    }

    public bool Get(string key, bool defaultValue)
    {
        return Preferences.Get($"{_sectionName}.{key}", defaultValue);
    }

    public int Get(string key, int defaultValue)
    {
        return Preferences.Get($"{_sectionName}.{key}", defaultValue);
    }

    public void Set(string key, string value)
    {
        Preferences.Set($"{_sectionName}.{key}", value);
    }

    public void Set(string key, bool value)
    {
        Preferences.Set($"{_sectionName}.{key}", value);
    }

    public void Set(string key, int value)
    {
        Preferences.Set($"{_sectionName}.{key}", value);
    }
}
