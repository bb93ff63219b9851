/*
 * Bill section of the display model, holding a total, the item list and the index of the selected
 * item, plus DisplayDataBillItem for one line. DisplayDataBill.From clears itself first and then
 * copies the web-service bill. It builds a new DisplayDataBillItem for each incoming item through
 * that item's own From. The f-prefixed properties turn decimals into display strings with two
 * decimals and a dot as separator.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using System;
using System.Collections.Generic;

namespace SmartDisplay.Shared.Models
{
	public class DisplayDataBill
	{
		public const string DIGITS_FORMAT_2 = "0.00";

		public decimal PriceTotal { get; set; }
		/// <summary>
		/// Formats with the current culture and then swaps a comma for a dot, so 12.5 becomes
		/// "12.50 €" whatever the culture's decimal separator is.
		/// </summary>
		public string fPriceTotal
		{
			get
			{
				return this.PriceTotal.ToString("0.00 €").Replace(',', '.');
			}
		}




		public List<DisplayDataBillItem> Items { get; set; }
		/// <summary>
		/// -1 after Clear; From copies the web-service index unchanged.
		/// </summary>
		public int SelectedItemIndex { get; set; }



		public DisplayDataBill()
		{
			this.Items = new List<DisplayDataBillItem>();
		}



		public void Clear()
		{
			try
			{
				this.PriceTotal = 0;
				this.Items.Clear();
				SelectedItemIndex = -1;
			}
			catch (Exception)
			{
			}
		}

		public void From(Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay.DisplayDataBill u_WsDisplayDataBill)
		{
			try
			{
				// Clearing first means a null bill leaves an empty bill rather than the previous
				// one.
				this.Clear();

				if (u_WsDisplayDataBill == null)
					return;

				this.PriceTotal = u_WsDisplayDataBill.PriceTotal;
				this.SelectedItemIndex = u_WsDisplayDataBill.SelectedItemIndex;

				// If an exception occurs partway through the loop, it is swallowed and the items
				// added so far stay in the list.
				foreach (var lc_WsItem in u_WsDisplayDataBill.Items)
				{
					var lc_Item = new DisplayDataBillItem();
					lc_Item.From(lc_WsItem);
					this.Items.Add(lc_Item);
				}
			}
			catch (Exception)
			{
			}
		}
	}





	public class DisplayDataBillItem
	{
		public decimal Amount { get; set; }
		/// <summary>
		/// Same two-decimal, dot-separated format as the prices but with no currency sign, e.g. 2
		/// gives "2.00".
		/// </summary>
		public string fAmount
		{
			get
			{
				return this.Amount.ToString("0.00").Replace(',', '.');
			}
		}

		public decimal VatRate { get; set; }
		public string Name { get; set; } = string.Empty;
		public string Number { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public string Unit { get; set; } = string.Empty;

		public decimal PriceWithVatUnit { get; set; }

		public string fPriceWithVatUnit
		{
			get
			{
				return this.PriceWithVatUnit.ToString("0.00 €").Replace(',', '.');
			}
		}

		public decimal PriceWithVatTotal { get; set; }

		public string fPriceWithVatTotal
		{
			get
			{
				return this.PriceWithVatTotal.ToString("0.00 €").Replace(',', '.');
			}
		}

		public decimal PriceWithVatTotal_BeforeDiscount { get; set; }
		public decimal Discount { get; set; }


		public string ImageData { get; set; }



		/// <summary>
		/// Null text fields become empty strings, while ImageData and the numbers are copied
		/// unchanged, so ImageData can remain null.
		/// </summary>
		public void From(Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay.DisplayDataBillItem u_WsDisplayDataBillItem)
		{
			try
			{
				this.Name = u_WsDisplayDataBillItem.Name ?? string.Empty;
				this.Number = u_WsDisplayDataBillItem.Number ?? string.Empty;
				this.Unit = u_WsDisplayDataBillItem.Unit ?? string.Empty;
				this.Description = u_WsDisplayDataBillItem.Description ?? string.Empty;
				this.Amount = u_WsDisplayDataBillItem.Amount;
				this.Discount = u_WsDisplayDataBillItem.Discount;
				this.ImageData = u_WsDisplayDataBillItem.ImageData;
				this.PriceWithVatTotal = u_WsDisplayDataBillItem.PriceWithVatTotal;
				this.PriceWithVatTotal_BeforeDiscount = u_WsDisplayDataBillItem.PriceWithVatTotal_BeforeDiscount;
				this.PriceWithVatUnit = u_WsDisplayDataBillItem.PriceWithVatUnit;
				this.VatRate = u_WsDisplayDataBillItem.VatRate;
			}
			catch (Exception)
			{
			}
		}
	}
}
