/*
 * Plain container for company name, address, identification numbers and contact details, which
 * RunTimeData creates empty and replaces on Clear.
 */
namespace SmartDisplay.Shared.AppEngine.AppEngineClasses
{
	public class CompanyInfo
	{
		private const string CONST_ClassName = "CompanyInfo";

		public string Name { get; set; }
		public string Address_Street { get; set; }
		public string Address_PostalCode { get; set; }
		public string Address_City { get; set; }
		public string Address_Country { get; set; }
		public string IdentificationNumber { get; set; }
		public string IdentificationNumber_VAT { get; set; }
		public string IdentificationNumber_TAX { get; set; }
		public string PhoneNumber { get; set; }
		public string Contact_Person { get; set; }
		public string WebPage { get; set; }
		public string Email { get; set; }
		public string Branch_Name { get; set; }
		public string GPS_Coordinates { get; set; }

	}
}
