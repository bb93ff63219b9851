/*
 * Holds the application's configuration as two settings objects, one for the web service
 * connection and one for the smart display, both bound to the local storage service the AppEngine
 * exposes. The constructor only creates them, so their values stay at field defaults until Load
 * reads them from storage. Save writes them back and then clears the engine's run-time data.
 * Failures that reach this class are logged through the engine's logger, not rethrown.
 */
using System;
using System.ComponentModel;

namespace SmartDisplay.Shared.AppEngine.AppConfiguration
{
    public class MainAppConfiguration : IDisposable
    {
        /// <summary>
        /// Tip or rounding choices for the cash register, with Slovak display text in the
        /// Description attribute. The numbers are not consecutive, so converting to or from int
        /// must use these exact values: TipsLow is 10, not 3.
        /// </summary>
        public enum enm_CashRegisterCustomerTips
        {
            /// <summary>
            /// Bez obslužného.
            /// </summary>
            [Description("Bez obslužného")]
            None = 0,

            /// <summary>
            /// Len zaokrúhľovanie (50 centov).
            /// </summary>
            [Description("Len zaokrúhľovanie (50 centov)")]
            Rounding50Cents = 2,

            /// <summary>
            /// Len zaokrúhľovanie (celé EUR).
            /// </summary>
            [Description("Len zaokrúhľovanie (celé EUR)")]
            Rounding1Eur = 5,

            /// <summary>
            /// Nízke obslužné.
            /// </summary>
            [Description("Obslužné - nízke")]
            TipsLow = 10,

            /// <summary>
            /// Priemerné obslužné.
            /// </summary>
            [Description("Obslužné - priemerné")]
            TipsMedium = 15,

            /// <summary>
            /// Veľké obslužné.
            /// </summary>
            [Description("Obslužné - štedré")]
            TipsLarge = 20,

            /// <summary>
            /// VIP obslužné.
            /// </summary>
            [Description("Obslužné - VIP")]
            TipsVIP = 25,
        }

        /// <summary>
        /// Each non-zero value is a distinct power of two (1, 8, 16, 32), so modes can be combined
        /// with bitwise OR and tested with AND. For example, MobileWaiter | Menu_ReadOnly gives 9.
        /// </summary>
        public enum enm_CashRegisterWebServiceMode
        {
            /// <summary>
            /// Neznáme.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Mobilný Čašník.
            /// </summary>
            MobileWaiter = 1 << 0,

            /// <summary>
            /// Menu ReadOnly.
            /// </summary>
            Menu_ReadOnly = 1 << 3,

            /// <summary>
            /// Menu WithOrders.
            /// </summary>
            Menu_WithOrders = 1 << 4,

            /// <summary>
            /// Menu_FoodDelivery.
            /// </summary>
            Menu_FoodDelivery = 1 << 5,
        }

        private const string SECTION_NAME = "UserSettings";
        private const string CONST_ClassName = "AppConfiguration";


        /// <summary>
        /// Must be non-null at construction because the constructor reads its _localStorage. Load
        /// and Save still guard it with null checks.
        /// </summary>
        private AppEngine _AppEngine;
        public readonly WebServiceSettings WebServiceSettings;
        public readonly SmartDisplaySettings SmartDisplaySettings;

        public MainAppConfiguration(AppEngine u_AppEngine)
        {
            _AppEngine = u_AppEngine;

            WebServiceSettings = new WebServiceSettings(_AppEngine._localStorage);
            SmartDisplaySettings = new SmartDisplaySettings(_AppEngine._localStorage);
        }


        /// <summary>
        /// Calls Save and discards any exception it raises, so callers get no failure signal.
        /// </summary>
        public void FromWsCompanySettings(Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Company.CompanyInfo u_Ws_CompanySettings)
        {
            try
            {
                Save();
            }
            catch (Exception)
            {
            }
        }


        public void Load()
        {
            try
            {
                WebServiceSettings.Load();

                SmartDisplaySettings.Load();
            }
            catch (Exception ex)
            {
                _AppEngine?.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)AppEngine.enm_LogTraceEventNumber.Application_UI, string.Format("{0} - Load: {1}.", CONST_ClassName, ex.Message));
            }
        }

        public void Save()
        {
            try
            {
                if (WebServiceSettings != null)
                    WebServiceSettings.Save();

                if (SmartDisplaySettings != null)
                    SmartDisplaySettings.Save();

                // Run-time data is cleared after both settings are written. Each settings Save
                // catches its own exceptions, so a failed write does not stop this step.
                if (_AppEngine != null)
                {
                    _AppEngine.RunTimeData.Clear();
                }
            }
            catch (Exception ex)
            {
                _AppEngine?.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)AppEngine.enm_LogTraceEventNumber.Application_UI, string.Format("{0} - Save: {1}.", CONST_ClassName, ex.Message));
            }
        }

        #region IDisposable Support

        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Only marks the object as disposed. Repeated calls do nothing more, and the disposing
        /// flag is not read.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        #endregion IDisposable Support
    }
}
