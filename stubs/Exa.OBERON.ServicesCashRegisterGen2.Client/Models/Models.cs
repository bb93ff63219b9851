// Stand-in for the OBERON client library: the models of the calls SmartDisplay makes (JSON names as the members).
namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Models
{
	public class ResultModel<T>
	{
		public bool result { get; set; }
		public string description { get; set; } = string.Empty;
		public int errNumber { get; set; }
		public T data { get; set; }
	}
}

namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Login
{
	public class UserInfo
	{
		public string UserName { get; set; } = string.Empty;
	}
}

namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Company
{
	public class CompanyInfo
	{
	}
}

namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Common.Devices
{
	public class DeviceListArg
	{
		public int DeviceType { get; set; }
	}

	public class Device
	{
		public string Name { get; set; } = string.Empty;
		public int DeviceType { get; set; }
		public string DeviceModelName { get; set; } = string.Empty;
	}
}

namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Models.System.Poll
{
	public class PollFilter
	{
		public int PollIdLast { get; set; }
		public int PollTimeout { get; set; }
		public HashSet<string> Types { get; set; } = new HashSet<string>();
		public HashSet<string> Sources { get; set; } = new HashSet<string>();
	}

	public class PollItem
	{
		public int ItemId { get; set; }
		public string Type { get; set; } = string.Empty;
		public string Source { get; set; } = string.Empty;
	}

	public class PollResult
	{
		public int ItemIdLast { get; set; }
		public List<PollItem> PollItems { get; set; } = new List<PollItem>();
	}
}

namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay
{
	public class CustomerDisplayGetArg
	{
		public string CustomerDisplayName { get; set; } = string.Empty;
	}

	public class DisplayData
	{
		public int ShowMode { get; set; } = 101;
		public DisplayDataBill Bill { get; set; } = new DisplayDataBill();
		public DisplayDataPayment Payment { get; set; } = new DisplayDataPayment();
		public DisplayDataTexts Texts { get; set; } = new DisplayDataTexts();

		public void Clear()
		{
			ShowMode = 0;
			Bill = new DisplayDataBill();
			Payment = new DisplayDataPayment();
			Texts = new DisplayDataTexts();
		}
	}

	public class DisplayDataBill
	{
		public decimal PriceTotal { get; set; }
		public int SelectedItemIndex { get; set; } = -1;
		public List<DisplayDataBillItem> Items { get; set; } = new List<DisplayDataBillItem>();
	}

	public class DisplayDataBillItem
	{
		public string Name { get; set; } = string.Empty;
		public string Number { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public string Unit { get; set; } = string.Empty;
		public decimal Amount { get; set; }
		public decimal VatRate { get; set; }
		public decimal PriceWithVatUnit { get; set; }
		public decimal PriceWithVatTotal { get; set; }
		public decimal PriceWithVatTotal_BeforeDiscount { get; set; }
		public decimal Discount { get; set; }
		public string ImageData { get; set; } = string.Empty;
	}

	public class DisplayDataPayment
	{
		public string QRCodeData { get; set; } = string.Empty;
		public string QRCodeDescription { get; set; } = string.Empty;
	}

	public class DisplayDataTexts
	{
		public string Text1 { get; set; } = string.Empty;
		public string TextHtml1 { get; set; } = string.Empty;
		public string Text2 { get; set; } = string.Empty;
		public string TextHtml2 { get; set; } = string.Empty;
	}
}
