/*
 * Client-side model of what the customer display shows: a show mode plus bill, payment and text
 * sections. From copies a web-service DisplayData into this object section by section, and Clear
 * resets every section. Both swallow exceptions, so a step that fails leaves the earlier steps
 * applied. The mode is cast from the web-service value by number, so each local enum number must
 * mean the same mode as the sender's.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using System;

namespace SmartDisplay.Shared.Models
{
	public class DisplayData
	{
		/// <summary>
		/// Both constructors create all three sections, so Clear and From can call into them
		/// without null checks.
		/// </summary>
		public DisplayData(enm_ShowMode u_ShowMode)
		{
			this.ShowMode = u_ShowMode;
			this.Bill = new DisplayDataBill();
			this.Payment = new DisplayDataPayment();
			this.Texts = new DisplayDataTexts();
		}



		public DisplayData()
		{
			this.ShowMode = enm_ShowMode.Standby;
			this.Bill = new DisplayDataBill();
			this.Payment = new DisplayDataPayment();
			this.Texts = new DisplayDataTexts();
		}

		public enm_ShowMode ShowMode { get; set; }
		public DisplayDataBill Bill { get; set; }
		public DisplayDataPayment Payment { get; set; }
		public DisplayDataTexts Texts { get; set; }



		/// <summary>
		/// Defaults to Clear mode; pass another mode to empty the data while showing, for example,
		/// Standby.
		/// </summary>
		public void Clear(enm_ShowMode u_ShowMode = enm_ShowMode.Clear)
		{
			try
			{
				this.ShowMode = u_ShowMode;
				this.Bill.Clear();
				this.Payment.Clear();
				this.Texts.Clear();
			}
			catch (Exception)
			{
			}
		}

		public void From(Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay.DisplayData u_WsDisplayData)
		{
			try
			{
				// The inner catch lets the sections still be copied if reading the mode fails.
				try
				{
					this.ShowMode = (enm_ShowMode)u_WsDisplayData.ShowMode;
				}
				catch (Exception)
				{
				}

				this.Bill.From(u_WsDisplayData.Bill);
				this.Payment.From(u_WsDisplayData.Payment);
				this.Texts.From(u_WsDisplayData.Texts);
			}
			catch (Exception)
			{
			}
		}



		public enum enm_ShowMode
		{
			Clear = 0,

			SetBillAll = 4,
			SetBillUpdate = 8,

			BeforePayment = 20,

			PaymentRequest = 24,

			PaymentInfoSuccess = 31,
			PaymentInfoError = 32,

			Standby = 101,
			StandbyDelay = 105
		}
	}
}
