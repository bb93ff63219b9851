// Stand-in for the OBERON client library: the result of SetBaseAddress.
namespace Exa.OBERON.ServicesCashRegisterGen2.Client.Exceptions
{
	public class ExaException : Exception
	{
		public ExaException(string message = "") : base(message)
		{
		}

		public bool Result { get; set; }
	}
}
