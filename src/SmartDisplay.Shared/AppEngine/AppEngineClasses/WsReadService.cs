/*
 * Background loop that keeps the display fed. Until the token is cancelled, it reconnects through
 * AppEngine.Connect when the connection is inactive, then runs RunTimeData.DisplayPoll, pausing
 * 200 ms between rounds.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using Solletia.Basic.Exceptions;
using Solletia.Basic.Extensions.Hosting;
using SmartDisplay.Shared.AppEngine.AppEngineClasses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SmartDisplay.Shared.AppEngine.AppEngineClasses
{
	public class WsReadService : BackgroundService
	{
		private AppEngine _AppEngine;
		private WsReadServiceData ServiceData;

		public WsReadService(AppEngine u_AppEngine)
		{
			_AppEngine= u_AppEngine;
			ServiceData = new WsReadServiceData();
		}


		protected override async Task ExecuteAsync(CancellationToken stoppingToken)
		{
			try
			{
				while (!stoppingToken.IsCancellationRequested)
				{
					if (_AppEngine == null) { return; }
					if (Environment.HasShutdownStarted) { return; }

					try
					{
						if (_AppEngine.IsActiveConnection == false)
						{
							// A failed connect is logged and retried after 5 s; that delay honours
							// the stopping token.
							ExaException PingResult = await _AppEngine.Connect();
							if (PingResult?.Result == false)
							{
								_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)AppEngine.enm_LogTraceEventNumber.Communication, $"WsReadData - Ping: {PingResult?.Message}.");
								await Task.Delay(5000, stoppingToken);
								continue;
							}
						}

						{
							#region DisplayPoll
							ExaException tmpExL = await _AppEngine.RunTimeData.DisplayPoll(stoppingToken);
							// A failed poll marks the connection inactive without forced
							// notification and loops at once, so the next round reconnects before
							// polling.
							if (tmpExL?.Result == false)
							{
								_AppEngine.SetStateActiveConnection(false, false);
								_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, (int)AppEngine.enm_LogTraceEventNumber.Communication, $"WsReadData - DisplayPoll: {tmpExL?.Message}.");
								continue;
							}
							#endregion
						}
					}
					catch (Exception wex)
					{ }

					// Cancellation during either delay throws OperationCanceledException, which
					// the outer catch turns into a quiet end of the loop.
					await Task.Delay(200, stoppingToken);
				}
			}
			catch (OperationCanceledException exCan)
			{ }
			catch (ObjectDisposedException exOD)
			{ }
			catch (Exception ex)
			{ }

		}

	}
}
