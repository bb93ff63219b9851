/*
 * Holds the payment part of the display data, the QR code content and its caption, copied from the
 * web service model. From clears both first, so a null source or null field leaves empty strings;
 * a new instance holds nulls until Clear or From runs.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using System;

namespace SmartDisplay.Shared.Models
{
	public class DisplayDataPayment
	{
		public string QRCodeData { get; set; }
		public string QRCodeDescription { get; set; }


		public void Clear()
		{
			try
			{
				this.QRCodeData = string.Empty;
				this.QRCodeDescription = string.Empty;
			}
			catch (Exception)
			{
			}
		}

		public void From(Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay.DisplayDataPayment u_WsDisplayDataPayment)
		{
			try
			{
				this.Clear();

				if (u_WsDisplayDataPayment == null)
					return;

				this.QRCodeData = u_WsDisplayDataPayment.QRCodeData ?? string.Empty;
				this.QRCodeDescription = u_WsDisplayDataPayment.QRCodeDescription ?? string.Empty;
			}
			catch (Exception)
			{
			}
		}
	}
}
