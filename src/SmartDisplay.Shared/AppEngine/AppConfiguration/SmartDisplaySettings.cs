/*
 * Keeps two display options, the customer display name and whether the company logo is shown, and
 * moves them to and from local storage under the keys SmartDisplay.CustomerDisplayName and
 * SmartDisplay.Logo. Errors in each method are written to the console and not rethrown.
 */
using SmartDisplay.Shared.Services;
using System;

namespace SmartDisplay.Shared.AppEngine.AppConfiguration
{
    public class SmartDisplaySettings
    {
        private const string SECTION_NAME = "SmartDisplay";

        private ILocalStorageService _localStorage;

        public bool ShowCompanyLogo = false;

        public string CustomerDisplayName = string.Empty;

        public SmartDisplaySettings(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }


        public void Load()
        {
            try
            {
                var sString = _localStorage.Get("SmartDisplay.CustomerDisplayName", string.Empty);

                // An empty or missing stored name leaves CustomerDisplayName at its current value
                // instead of clearing it; only the local sString is reset.
                if (string.IsNullOrEmpty(sString))
                {
                    sString = string.Empty;
                }
                else
                {
                    CustomerDisplayName = sString;
                }

                // Passes true as the fallback, while the field starts as false, so a new object
                // reports false until Load runs.
                ShowCompanyLogo = _localStorage.Get("SmartDisplay.Logo", true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("SmartDisplay Load Error: " + ex.Message);
            }
        }

        public void Save()
        {
            try
            {
                // Turns null into an empty string so a null name is never written to storage.
                if (string.IsNullOrEmpty(CustomerDisplayName))
                {
                    CustomerDisplayName = string.Empty;
                }

                _localStorage.Set("SmartDisplay.CustomerDisplayName", CustomerDisplayName);
                _localStorage.Set("SmartDisplay.Logo", ShowCompanyLogo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("SmartDisplay Save Error " + ex.Message);
            }
        }

        public void Clear()
        {
            try
            {
                ShowCompanyLogo = true;
                CustomerDisplayName = string.Empty;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Clear Error " + ex.Message);
            }
        }
    }
}
