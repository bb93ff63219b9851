/*
 * Holds what the display shows, company and service info, and the names of display devices,
 * refreshing them through the owning AppEngine's client and configuration. DisplayPoll long-polls
 * for customer display events and calls LoadDisplayData for each one. LoadDisplayData replaces
 * DisplayData and raises DataChanges so listeners can redraw. The constructor and Clear put fresh
 * empty objects in place, so references taken earlier go stale.
 */
using Solletia.Basic.Exceptions;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Common.Devices;
using System.Threading;

using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.System.Poll;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;

namespace SmartDisplay.Shared.AppEngine.AppEngineClasses
{
	public class RunTimeData : IDisposable
	{
		private const string CONST_ClassName = "RunTimeData";

		/// <summary>
		/// Highest poll item id seen so far, sent as PollIdLast; it starts at 0 and only grows.
		/// </summary>
		private int lc_PollIdLast = 0;

		private bool disposedValue;

		/// <summary>
		/// Tells DataChanges subscribers which kind of data was replaced; DisplayData is the only
		/// kind defined.
		/// </summary>
		public class cls_DataChangesEventArgs : EventArgs
		{
			#region public enums

			public enum enm_DataChangeEvidence
			{ DisplayData = 1 }

			#endregion


			public cls_DataChangesEventArgs(enm_DataChangeEvidence DataChangeEvidence)
			{
				this.DataChangeEvidence = DataChangeEvidence; 
			}

			public enm_DataChangeEvidence DataChangeEvidence { get; set; }
		}

		public delegate void DataChangesEventHandler(cls_DataChangesEventArgs DataChangesEventArgs);
		public event DataChangesEventHandler DataChanges;

		/// <summary>
		/// Handler exceptions are swallowed, so LoadDisplayData still reports success when a
		/// listener throws.
		/// </summary>
		public virtual void OnDataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
		{
			try
			{
				DataChanges?.Invoke(DataChangesEventArgs);
			}
			catch (Exception ex)
			{ }
		}

		private AppEngine prp_AppEngine;
		public AppEngine AppEngine
		{
			get { return prp_AppEngine; }
		}

		#region ServiceVersionInfo
		private ServiceVersionInfo prp_ServiceVersionInfo;
		public ServiceVersionInfo ServiceVersionInfo
		{
		    get { return prp_ServiceVersionInfo; }
		    set { prp_ServiceVersionInfo = value; }
		}
		#endregion

		#region CompanyInfo
		private CompanyInfo prp_CompanyInfo;
		public CompanyInfo CompanyInfo
		{
		    get { return prp_CompanyInfo; }
		    set { prp_CompanyInfo = value; }
		}
		#endregion

		#region Display Data
		private DisplayData prp_DisplayData;

		public DisplayData DisplayData
		{
			get { return prp_DisplayData; }
			set { prp_DisplayData = value; }
		}
		#endregion

		#region Display Devices
		private List<string> prp_DisplayDevices;

		public List<string> DisplayDevices
		{
			get { return prp_DisplayDevices; }
			set { prp_DisplayDevices = value; }
		}
		#endregion


		public RunTimeData(AppEngine u_AppEngine)
		{
			prp_ServiceVersionInfo = new ServiceVersionInfo();
			prp_CompanyInfo = new CompanyInfo();
			prp_DisplayData = new DisplayData();
			prp_DisplayDevices = new List<string>();

			prp_AppEngine = u_AppEngine;
			DataChanges += new DataChangesEventHandler(RunTimeData_DataChanges);

			try
			{
				Clear();
			}
			catch (Exception ex)
			{
				if (AppEngine != null) { AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)AppEngine.enm_LogTraceEventNumber.Application_UI, $"{CONST_ClassName} - Constructor error: {ex.Message}."); }
			}
		}

		private void RunTimeData_DataChanges(cls_DataChangesEventArgs e)
		{

		}

		#region public methods

		/// <summary>
		/// Replaces company info, device list and display data with new empty objects, but keeps an
		/// existing ServiceVersionInfo.
		/// </summary>
		public void Clear()
		{
			try
			{
				z_Dispose();

				prp_CompanyInfo = new CompanyInfo();
				prp_DisplayDevices = new List<string>();
				prp_DisplayData = new DisplayData();

				if (prp_ServiceVersionInfo == null) { prp_ServiceVersionInfo = new ServiceVersionInfo(); }
			}
			catch (Exception ex)
			{ }
		}

		/// <summary>
		/// Asks for devices of type 7 and keeps the names of those whose model name matches
		/// exactly. The old list is cleared before the new one is built, so it stays empty if the
		/// loop throws.
		/// </summary>
		public async Task<ExaException> LoadDevices()
		{
			List<string> tmp_Devices = new List<string>();

			ExaException myEx = ExaException.GetDefault();
			try
			{
				DeviceListArg tmp_ListArg = new DeviceListArg();
				tmp_ListArg.DeviceType = 7;
				ResultModel<List<Device>> tmp_Result = await AppEngine.WebServiceClient.Common.DeviceList(tmp_ListArg);
				if (tmp_Result == null)
				{
					myEx = ExaException.Get($"DeviceList Unknown Error.", 0);
					return myEx;
				}
				if (tmp_Result.result == false)
				{
					myEx = ExaException.Get($"DeviceList Error: {tmp_Result.description}.", tmp_Result.errNumber);
					return myEx;
				}

				prp_DisplayDevices.Clear();
				foreach (var lc_Device in tmp_Result.data)
				{
					if (lc_Device.DeviceModelName == "OBERON Smart Display")
					{
						tmp_Devices.Add(lc_Device.Name);
					}
				}

				prp_DisplayDevices = tmp_Devices;

				myEx.Result = true;
			}
			catch (Exception ex)
			{
				myEx = ExaException.Get($"LoadDevices Error: {ex.Message}", ex);
			}

			return myEx;
		}

		public async Task<ExaException> LoadDisplayData()
		{
			ExaException myEx = ExaException.GetDefault();
			try
			{
				CustomerDisplayGetArg tmp_DisplayGetArg = new CustomerDisplayGetArg();
				tmp_DisplayGetArg.CustomerDisplayName = AppEngine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName;
				ResultModel<DisplayData> tmp_Result = await AppEngine.WebServiceClient.CustomerDisplay.CashRegister_CustomerDisplay_Get(tmp_DisplayGetArg);
				if (tmp_Result == null)
				{
					myEx = ExaException.Get($"CustomerDisplay_Get Unknown Error.", 0);
					return myEx;
				}
				if (tmp_Result.result == false)
				{
					myEx = ExaException.Get($"CustomerDisplay_Get Error: {tmp_Result.description}.", tmp_Result.errNumber);
					return myEx;
				}

				// The old object is cleared before the reference is swapped for the server's
				// instance.
				prp_DisplayData.Clear();
				prp_DisplayData = tmp_Result.data;
				// This log line reads Bill and Items. If either is null, the exception is caught
				// and an error is returned after DisplayData was already replaced, and DataChanges
				// is not raised.
				System.Console.WriteLine($"LoadDisplayData - ShowMode={prp_DisplayData.ShowMode}, PriceTotal={prp_DisplayData.Bill.PriceTotal}, Items.Count={prp_DisplayData.Bill.Items.Count}");

				OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.DisplayData));
				myEx.Result = true;
			}
			catch (Exception ex)
			{
				myEx = ExaException.Get($"CustomerDisplay_Get Error: {ex.Message}", ex);
			}

			return myEx;
		}

		/// <summary>
		/// Sends one long poll, with PollTimeout 10, filtered to customer display events from this
		/// display. It reloads the full display data for each returned event and stops at the first
		/// failed reload.
		/// </summary>
		public async Task<ExaException> DisplayPoll(CancellationToken token)
		{
			ExaException myEx = ExaException.GetDefault();
			try
			{
				#region Pull
				PollFilter wsPollFilter = new PollFilter();
				wsPollFilter.PollTimeout = 10;
				wsPollFilter.Types = new HashSet<string>();
				wsPollFilter.Types.Add("CUSTOMERDISPLAY");

				wsPollFilter.PollIdLast = lc_PollIdLast;

				wsPollFilter.Sources = new HashSet<string>();
				// An empty display name is written back into the configuration as the default, so
				// later loads use it too.
				if (string.IsNullOrEmpty(AppEngine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName))
				{ AppEngine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName = "Zákaznícky displej 1"; }
				wsPollFilter.Sources.Add(AppEngine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName);

				ResultModel<PollResult> wsPollResult = await AppEngine.WebServiceClient.System.Poll(wsPollFilter, token);

				// A null reply throws here and returns through the catch as an error result.
				if (wsPollResult.result == false)
				{
					myEx = ExaException.Get($"DisplayPoll Error: {wsPollResult.description}.", wsPollResult.errNumber);
					return myEx;
				}
				#endregion

				// Example: with a stored id of 40, a server ItemIdLast of 42 stores 42, while a
				// reply of 40 or less keeps 40.
				if (wsPollResult.data.ItemIdLast > wsPollFilter.PollIdLast)
				{
					wsPollFilter.PollIdLast = wsPollResult.data.ItemIdLast;
					lc_PollIdLast = wsPollFilter.PollIdLast;
				}

				// Three customer display items mean three full reloads; other item types are
				// ignored.
				foreach (PollItem tmp_PollItem in wsPollResult.data.PollItems)
				{
					if (tmp_PollItem.Type == "CUSTOMERDISPLAY")
					{
						ExaException tmpExL = await LoadDisplayData();
						if (tmpExL == null)
						{
							myEx = ExaException.Get($"DisplayPoll Unspecified Error.", 0);
							return myEx;
						}
						if (tmpExL?.Result == false)
						{
							myEx = ExaException.Get($"DisplayPoll Error: {tmpExL.Message}.", tmpExL.ErrNumber);
							return myEx;
						}
					}
				}

				myEx.Result = true;
			}
			catch (Exception ex)
			{
				myEx = ExaException.Get($"DisplayPoll Error: {ex.Message}", ex);
			}

			return myEx;
		}

		#endregion


		#region IDisposable Support
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				try
				{
					z_Dispose();
				}
				catch (Exception exDisp)
				{ }

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		private void z_Dispose()
		{

		}

		#endregion

	}
}
