/*
 * Holds the web service URL, user name, password and SSL flag, with properties that read and write
 * the backing fields directly. Load and Save copy all four values to and from local storage under
 * keys prefixed with "WebService.". Any exception goes to the console instead of being thrown, so
 * a Load that fails partway can leave some fields updated and others unchanged.
 */
using SmartDisplay.Shared.Services;
using System;

namespace SmartDisplay.Shared.AppEngine.AppConfiguration
{
    public class WebServiceSettings
    {
        private bool prp_SSL;
        private const string SECTION_NAME = "WebService";
        private ILocalStorageService _localStorage;
        private string prp_URL = string.Empty;
        private string prp_UserPassword = string.Empty;
        private string prp_UserName = string.Empty;

        public WebServiceSettings(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        public string URL { get => prp_URL; set => prp_URL = value; }
        public string UserPassword { get => prp_UserPassword; set => prp_UserPassword = value; }
        public string UserName { get => prp_UserName; set => prp_UserName = value; }
        public bool SSL { get => prp_SSL; set => prp_SSL = value; }


        public void Load()
        {
            try
            {
                // Load assigns the backing fields directly, which has the same effect as the
                // setters because they only store the value.
                prp_URL = _localStorage.Get("WebService.URL", string.Empty);
                prp_UserName = _localStorage.Get("WebService.UserName", string.Empty);

                prp_UserPassword = _localStorage.Get("WebService.UserPassword", string.Empty);

                prp_SSL = _localStorage.Get("WebService.SSL", false);
            }
            catch (Exception ex)
            {
                Console.WriteLine("WebService Load Error " + ex.Message);
            }
        }

        public void Save()
        {
            try
            {
                _localStorage.Set("WebService.URL", URL);
                _localStorage.Set("WebService.UserName", UserName);
                _localStorage.Set("WebService.UserPassword", UserPassword);
                _localStorage.Set("WebService.SSL", SSL);
            }
            catch (Exception ex)
            {
                Console.WriteLine("WebService Save Error " + ex.Message);
            }
        }

        /// <summary>
        /// Resets the three strings to empty but leaves SSL unchanged. Nothing reaches storage
        /// until Save is called.
        /// </summary>
        public void Clear()
        {
            try
            {
                URL = string.Empty;
                UserName = string.Empty;
                UserPassword = string.Empty;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Clear Error " + ex.Message);
            }
        }

        /// <summary>
        /// The copy shares the same storage service, so saving it writes to the same keys as the
        /// original. If building the copy fails, a new instance with default values is returned
        /// instead.
        /// </summary>
        public WebServiceSettings Clone()
        {
            try
            {
                return new WebServiceSettings(_localStorage)
                {
                    URL = URL,
                    UserName = UserName,
                    UserPassword = UserPassword,
                    SSL = SSL
                };
            }
            catch (Exception)
            {
                return new WebServiceSettings(_localStorage);
            }
        }
    }
}
