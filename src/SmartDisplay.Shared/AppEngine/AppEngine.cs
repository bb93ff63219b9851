/*
 * Central engine of the display app. It owns the configuration, the runtime data, the web service
 * client, a TraceSource logger and the background polling service, and tracks two shared flags,
 * IsActiveConnection and IsBusy. AppStart connects, loads display data on success and starts the
 * background service, which then reconnects through Connect and polls through RunTimeData. Connect
 * and Disconnect wait through z_CheckIsBusy for IsBusy to clear before setting it themselves.
 * Connection changes reach listeners through ChangeConnectionStatus.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using Solletia.Basic.Exceptions;
using Solletia.Basic.Timers;
using SmartDisplay.Shared.AppEngine.AppConfiguration;
using SmartDisplay.Shared.AppEngine.AppEngineClasses;
using SmartDisplay.Shared.Services;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace SmartDisplay.Shared.AppEngine
{
	public class AppEngine : IDisposable
	{
		public const string CONST_APPNAME = "OBERON Smart Diplay";
		public const string CONST_APPNAME_VERSION_DATE = "3.12.2025";
		public const string CONST_API_VERSION = "12.09.2025";
		public DateTime CONST_WEBSERVICESERVER_MINIMALVERSION = new DateTime(2025, 9, 12);
		private const string CONST_ClassName = "AppEngine";
		/// <summary>
		/// Seconds z_CheckIsBusy waits for IsBusy to clear; multiplied by 1000 this gives a 5000 ms
		/// limit before error 9211 is returned.
		/// </summary>
		public const int CONST_ISBUSY_INTERVAL_SECOND = 5;

		public const string CONST_FILELOG_FILENAMEBASE = "SmartDisplayAppLog";
		public const int CONST_FILELOG_ENABLEDTIME_HOURS = 1;
		public const int CONST_FILELOG_MAXFILESIZE = 300 * 1024;
		public const int CONST_FILELOG_MAXFILECOUNT = 5;

		private CancellationToken lc_BackgroundService_CancellationToken;

		private bool disposedValue;

		/// <summary>
		/// Inside this class the name TraceEventType means this nested enum, so logging calls spell
		/// out System.Diagnostics.TraceEventType; the values match that framework enum.
		/// </summary>
		public enum TraceEventType
		{
			Critical = 1,
			Error = 2,
			Warning = 4,
			Information = 8,
			Verbose = 16,
			Start = 256,
			Stop = 512,
			Suspend = 1024,
			Resume = 2048,
			Transfer = 4096
		}

		/// <summary>
		/// Cast to int and passed as the event id of TraceEvent calls.
		/// </summary>
		public enum enm_LogTraceEventNumber
		{
			Application = 1,
			Communication = 2,
			Application_UI = 3
		}

		public readonly ILocalStorageService _localStorage;


		public event EventHandler ChangeConnectionStatus;
		/// <summary>
		/// Handler exceptions are swallowed, so a failing subscriber cannot abort the connect,
		/// disconnect or state update that raised the event.
		/// </summary>
		protected virtual void OnChangeConnectionStatus(EventArgs e)
		{
			try
			{
				ChangeConnectionStatus?.Invoke(this, e);
			}
			catch (Exception ex)
			{ }
		}


		#region private properties a public property get
		private MainAppConfiguration prp_AppConfiguration;
		public MainAppConfiguration AppConfiguration
		{
			get { return prp_AppConfiguration; }
		}

		private RunTimeData prp_RunTimeData;
		public RunTimeData RunTimeData
		{
			get { return prp_RunTimeData; }
		}

		private WebServiceClient prp_WebServiceClient;
		public WebServiceClient WebServiceClient
		{
			get { return prp_WebServiceClient; }
			set
			{ prp_WebServiceClient = value; }
		}

		private bool prp_IsActiveConnection;
		public bool IsActiveConnection
		{
			get { return prp_IsActiveConnection; }
		}

		private bool prp_IsBusy;
		public bool IsBusy
		{
			get { return prp_IsBusy; }
		}

		private TraceSource prp_Logger;
		public TraceSource Logger
		{
			get { return prp_Logger; }
		}

		private WsReadService prp_BackgroundService;
		public WsReadService BackgroundService
		{
			get { return prp_BackgroundService; }
		}
		#endregion


		/// <summary>
		/// The logger and client are set before MainAppConfiguration, RunTimeData and WsReadService
		/// receive this instance, and the configuration is loaded before RunTimeData and the
		/// service are built.
		/// </summary>
		public AppEngine(ILocalStorageService localStorage, WebServiceClient webServiceClient)
		{
			_localStorage = localStorage;
			prp_WebServiceClient = webServiceClient;
			prp_Logger = new TraceSource(CONST_APPNAME);

			prp_AppConfiguration = new MainAppConfiguration(this);
			prp_AppConfiguration.Load();

			prp_RunTimeData = new RunTimeData(this);

			prp_BackgroundService = new WsReadService(this);
			OnChangeConnectionStatus(new EventArgs());
		}


		#region public methods

		/// <summary>
		/// Sets IsBusy directly, without waiting in z_CheckIsBusy. It loads display data only after
		/// a successful connect, but starts the background service even when the connect fails,
		/// because that loop retries Connect itself.
		/// </summary>
		public async Task AppStart()
		{
			ExaException tmpEx = ExaException.GetDefault();
			try
			{
				prp_IsBusy = true;

				tmpEx = await z_Connect(AppConfiguration.WebServiceSettings);
				if (tmpEx.Result)
				{
					await RunTimeData.LoadDisplayData();
				}

				prp_IsBusy = false;

				lc_BackgroundService_CancellationToken = new CancellationToken();
				// StartAsync is not awaited, so AppStart returns while the loop keeps running.
				BackgroundService.StartAsync(lc_BackgroundService_CancellationToken);
			}
			catch (Exception ex)
			{
				Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)enm_LogTraceEventNumber.Application, $"{CONST_ClassName} - {CONST_APPNAME} AppStart: {ex.Message}.");
			}
		}


		/// <summary>
		/// Waits for any busy action, then runs z_Connect with the saved settings while holding
		/// IsBusy. On an exception it clears the flag and returns the message with error number 0.
		/// </summary>
		public async Task<ExaException> Connect()
		{
			ExaException myEx = ExaException.GetDefault();
			try
			{
				myEx = z_CheckIsBusy();
				if (myEx.Result == false) { return myEx; }

				prp_IsBusy = true;
				myEx = await z_Connect(AppConfiguration.WebServiceSettings);
				prp_IsBusy = false;

				return myEx;
			}
			catch (Exception ex)
			{
				myEx = ExaException.Get(ex.Message, 0);
				prp_IsBusy = false;
				return myEx;
			}
		}
		private async Task<ExaException> z_Connect(WebServiceSettings u_WebServiceSettings)
		{
			ExaException myEx = ExaException.GetDefault();
			try
			{
				// The event fires here only if the connection was active before, because the
				// notification is not forced.
				SetStateActiveConnection(false, false);

				if (string.IsNullOrWhiteSpace(u_WebServiceSettings.URL))
				{
					myEx = ExaException.Get("IP adresa webovej služby nie je zadaná.", 9200);
					return myEx;
				}

				bool tmp_NeedSetBaseAddress = true;

				// The base address is kept when host and port already match. For example, a URL of
				// pos:8080 parses to host pos and port 8080, while a URL without a port gets the
				// http default of 80.
				if (!string.IsNullOrEmpty(WebServiceClient.BaseAddress))
				{
					Uri tmp_OldUri = new Uri(@"http://" + u_WebServiceSettings.URL);
					if ((WebServiceClient.HttpClient?.BaseAddress?.Host == tmp_OldUri.Host) && (WebServiceClient.HttpClient?.BaseAddress?.Port == tmp_OldUri.Port))
					{ tmp_NeedSetBaseAddress = false; }
				}

				if (tmp_NeedSetBaseAddress)
				{
					Exa.OBERON.ServicesCashRegisterGen2.Client.Exceptions.ExaException SetBaseAddressResult = WebServiceClient.SetBaseAddress(@"http://" + u_WebServiceSettings.URL);
					if (SetBaseAddressResult?.Result == false)
					{
						myEx = ExaException.Get($"Nastavenie IP adresy webovej služby zlyhalo. {SetBaseAddressResult?.Message}", 9205);
						return myEx;
					}
				}


				// A null reply means no answer at all; a reply with result false carries the
				// server's description and error number.
				ResultModel<string> tmp_PingResult = await WebServiceClient.System.Ping(3);
				if (tmp_PingResult == null)
				{
					myEx = ExaException.Get($"Server nedostupný (Ping neodpovedá).", 9205);
					return myEx;
				}
				if (tmp_PingResult.result == false)
				{
					myEx = ExaException.Get($"Ping error: {tmp_PingResult.description}.", tmp_PingResult.errNumber);
					return myEx;
				}

				ResultModel<Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Login.UserInfo> tmp_LoginResult = await WebServiceClient.User.Login(u_WebServiceSettings.UserName, u_WebServiceSettings.UserPassword, timeoutSec: 12);
				if (tmp_LoginResult == null)
				{
					myEx = ExaException.Get("Login unspecified error.", 9205);
					return myEx;
				}
				if (tmp_LoginResult.result == false)
				{
					myEx = ExaException.Get($"Login Error: {tmp_LoginResult.description}.", tmp_LoginResult.errNumber);
					return myEx;
				}

				// Forced, so listeners are told after every successful login.
				SetStateActiveConnection(true, true);
				myEx.Result = true;

			}
			catch (Exception ex)
			{
				// Keeps the current flag, which the first step set to false, and notifies anyway.
				SetStateActiveConnection(IsActiveConnection, true);
				myEx = ExaException.Get(ex.Message, 0);
			}

			return myEx;
		}

		/// <summary>
		/// Returns without changing anything if another action stays busy past the wait limit.
		/// Otherwise it stops the background service and always ends with the connection inactive
		/// and listeners notified.
		/// </summary>
		public void Disconnect()
		{
			ExaException myEx = z_CheckIsBusy();
			if (myEx.Result == false) { return; }
			try
			{
				prp_IsBusy = true;

				try
				{
					lc_BackgroundService_CancellationToken.ThrowIfCancellationRequested();
					BackgroundService.StopAsync(lc_BackgroundService_CancellationToken);
				}
				catch (Exception exBgService)
				{ }

				myEx.Result = true;
			}
			catch (Exception e)
			{ }
			finally
			{
				SetStateActiveConnection(false, true);
				prp_IsBusy = false;
			}
		}

		/// <summary>
		/// Notifies when forced or when the value changes. For example, going from true to false
		/// unforced notifies, but false to false unforced does not.
		/// </summary>
		public void SetStateActiveConnection(bool u_ActiveConnection, bool u_ForceNotification)
		{
			try
			{
				// Holds the previous value for the comparison below.
				bool tmp_ConnectionStateChanged = IsActiveConnection;
				prp_IsActiveConnection = u_ActiveConnection;

				if ((u_ForceNotification) || (tmp_ConnectionStateChanged != u_ActiveConnection))
				{
					try
					{
						OnChangeConnectionStatus(new EventArgs());
					}
					catch (Exception ex)
					{ }
				}
			}
			catch (Exception ex)
			{ }
		}

		/// <summary>
		/// Optionally waits for and takes IsBusy, then reconnects with the saved settings only if
		/// the connection is inactive. An already active connection returns success without
		/// contacting the server, and exceptions are swallowed.
		/// </summary>
		public async Task<ExaException> CheckCommunication(bool u_CheckIsBusy, bool u_ForceLogin)
		{
			ExaException myEx = ExaException.GetDefault();
			try
			{
				if (u_CheckIsBusy)
				{
					myEx = z_CheckIsBusy();
					//zaneprázdnenosť patrí inej akcii, finally ju nesmie zrušiť
					if (!myEx.Result) { u_CheckIsBusy = false; return myEx; }
					prp_IsBusy = true;
				}

				// Only an exactly empty URL is caught here; a whitespace-only URL reaches
				// z_Connect, which rejects it with the same number.
				if (this.AppConfiguration.WebServiceSettings.URL == string.Empty)
				{
					myEx = ExaException.Get("Nie je zadaná IP adresa webovej služby.", 9200);
					return myEx;
				}

				if (!IsActiveConnection)
				{
					myEx = await z_Connect(AppConfiguration.WebServiceSettings);
					if (!myEx.Result) { return myEx; }
					u_ForceLogin = true;
				}
				myEx.Result = true;

			}
			catch (Exception ex)
			{ }
			finally
			{
				// u_CheckIsBusy is false both when the caller skipped the check and when the wait
				// failed, so IsBusy is cleared only if this call set it.
				if (u_CheckIsBusy)
				{
					prp_IsBusy = false;
				}
			}

			return myEx;
		}

		/// <summary>
		/// Tries the given settings instead of the saved ones. Because it goes through z_Connect,
		/// it rebases the shared client and updates IsActiveConnection, so a test changes the live
		/// connection.
		/// </summary>
		public async Task<ExaException> TestCommunication(WebServiceSettings u_WebServiceSettings)
		{
			ExaException myEx = ExaException.GetDefault();
			try
			{
				if (u_WebServiceSettings.URL == string.Empty)
				{
					return ExaException.Get("Nie je zadaná IP adresa webovej služby.", 9200);
				}

				myEx = await z_Connect(u_WebServiceSettings);
				if (!myEx.Result) { return myEx; }
				myEx.Result = true;
			}
			catch (Exception ex)
			{ }
			return myEx;
		}


		#endregion


		#region z_ private functions

		/// <summary>
		/// Spins on the calling thread while IsBusy is set, without sleeping. It returns success as
		/// soon as the flag clears, or error 9211 once Time.IsTimeOut reports that the limit has
		/// passed since the start tick. Callers set IsBusy themselves after a success.
		/// </summary>
		ExaException z_CheckIsBusy()
		{
			ExaException ret = ExaException.GetDefault();
			try
			{
				if (IsBusy)
				{
					int tmp_Start = Environment.TickCount;
					do
					{
						if (Time.IsTimeOut(tmp_Start, CONST_ISBUSY_INTERVAL_SECOND * 1000))
						{
							ret = ExaException.Get("Aplikácia je zaneprázdnená, zopakujte akciu.", 9211);
							return ret;
						}
					}
					while ((IsBusy == true));
				}

				ret.Result = true;
			}
			catch (Exception ex)
			{
				Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)enm_LogTraceEventNumber.Application, $"AppEngine - CheckIsBusy: {ex.Message}.");
				ret = ExaException.Get("Aplikácia je zaneprázdnená. " + ex.Message, 1);
			}

			return ret;
		}


		#endregion

		/// <summary>
		/// Each step has its own try, so a failure does not skip the rest; disposedValue turns
		/// later calls into no-ops.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				try
				{
					lc_BackgroundService_CancellationToken.ThrowIfCancellationRequested();
					BackgroundService.StopAsync(lc_BackgroundService_CancellationToken);
				}
				catch (Exception exBgService)
				{ }
				try
				{
					if (prp_WebServiceClient != null)
					{
						prp_WebServiceClient.Dispose();
					}
				}
				catch (Exception exCan)
				{ }
				try
				{
					if (prp_RunTimeData != null)
					{
						prp_RunTimeData.Dispose();
					}
				}
				catch (Exception exCan)
				{ }

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
