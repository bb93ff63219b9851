/*
 * Text section of the display model, holding two plain texts and two HTML texts. Until Clear or
 * From runs, the fields are null. From clears every field and then copies the web-service texts
 * with nulls turned into empty strings. A null incoming object therefore leaves all four fields
 * empty.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using System;

namespace SmartDisplay.Shared.Models
{
	public class DisplayDataTexts
	{
		public string Text1 { get; set; }
		public string TextHtml1 { get; set; }
		public string Text2 { get; set; }
		public string TextHtml2 { get; set; }


		public void Clear()
		{
			try
			{
				this.Text1 = string.Empty;
				this.Text2 = string.Empty;

				this.TextHtml1 = string.Empty;
				this.TextHtml2 = string.Empty;
			}
			catch (Exception)
			{
			}
		}

		public void From(Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay.DisplayDataTexts u_WsDisplayDataTexts)
		{
			try
			{
				this.Clear();

				if (u_WsDisplayDataTexts == null)
					return;

				this.Text1 = u_WsDisplayDataTexts.Text1 ?? string.Empty;
				this.Text2 = u_WsDisplayDataTexts.Text2 ?? string.Empty;
				this.TextHtml1 = u_WsDisplayDataTexts.TextHtml1 ?? string.Empty;
				this.TextHtml2 = u_WsDisplayDataTexts.TextHtml2 ?? string.Empty;
			}
			catch (Exception)
			{
			}
		}
	}
}
