/*
 * Typed key-value storage: each Get takes a fallback of the same type, and each Set stores a
 * string, bool or int.
 */
namespace SmartDisplay.Shared.Services
{
    public interface ILocalStorageService
    {
        string Get(string key, string defaultValue);
        bool Get(string key, bool defaultValue);
        int Get(string key, int defaultValue);
        void Set(string key, string value);
        void Set(string key, bool value);
        void Set(string key, int value);
    }
}
