/*
 * Timing state for the background reader: the times of the last ping and display data read, and a
 * check on the 30 s ping interval.
 */
using System;

namespace SmartDisplay.Shared.AppEngine.AppEngineClasses
{
	class WsReadServiceData
	{
		public enum enm_DoWorkType : byte
		{
			None = 0,
			Ping = 1,
			Tables = 2,
			StockCards = 3,
			ActiveBillOpen = 5,
		}

		public const int CONST_PingInterval = 30;


		public enm_DoWorkType DoWorkType { get; set; }

		public DateTime Ping_LastExecute { get; set; }

		public DateTime DisplayData_LastExecute { get; set; }



		/// <summary>
		/// The first read of an unset timestamp stamps it with now and returns false. After that it
		/// returns true once more than 30 s have passed, so 31 s gives true and exactly 30 s gives
		/// false.
		/// </summary>
		public bool Ping_IsTimeOut
		{
			get
			{
				if (Ping_LastExecute == default) { Ping_LastExecute = DateTime.Now; }
				TimeSpan tmp_Time = DateTime.Now.Subtract(Ping_LastExecute);

				if (tmp_Time.TotalSeconds > CONST_PingInterval) return true;

				return false;
			}
		}


		public WsReadServiceData()
		{
			try
			{
				DelayLastExecute();
			}
			catch (Exception ex)
			{ }
		}


		public void DelayLastExecute()
		{
			try
			{
				Ping_LastExecute = DateTime.Now;
				DisplayData_LastExecute = DateTime.Now;
			}
			catch (Exception ex)
			{ }
		}
	}
}
