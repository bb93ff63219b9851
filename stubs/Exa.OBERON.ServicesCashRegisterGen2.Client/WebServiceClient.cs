// Stand-in for the OBERON client library: WebServiceClient and its service groups, over HTTP and JSON.
// Every call is a POST of a JSON body to BaseAddress + path; the answer is a ResultModel<T>.
// A transport failure or time-out answers null.
using System.Net.Http.Json;
using System.Text.Json;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Common.Devices;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.Login;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.System.Poll;

namespace Exa.OBERON.ServicesCashRegisterGen2.Client
{
	public class WebServiceClient : IDisposable
	{
		public const int CONST_DEFAULT_TIMEOUT_SEC = 30;

		private static readonly JsonSerializerOptions lc_JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

		public WebServiceClient()
		{
			System = new SystemService(this);
			User = new UserService(this);
			Common = new CommonService(this);
			CustomerDisplay = new CustomerDisplayService(this);
		}

		public string BaseAddress { get; private set; } = string.Empty;

		public HttpClient HttpClient { get; private set; }

		public SystemService System { get; }
		public UserService User { get; }
		public CommonService Common { get; }
		public CustomerDisplayService CustomerDisplay { get; }

		public Exceptions.ExaException SetBaseAddress(string u_BaseAddress)
		{
			try
			{
				Uri tmp_Uri = new Uri(u_BaseAddress);
				HttpClient?.Dispose();
				HttpClient = new HttpClient { BaseAddress = tmp_Uri, Timeout = Timeout.InfiniteTimeSpan };
				BaseAddress = u_BaseAddress;
				return new Exceptions.ExaException { Result = true };
			}
			catch (Exception ex)
			{
				return new Exceptions.ExaException(ex.Message);
			}
		}

		internal async Task<ResultModel<T>> z_Post<T>(string u_Path, object u_Body, int u_TimeoutSec, CancellationToken u_Token = default)
		{
			try
			{
				using CancellationTokenSource tmp_Cts = CancellationTokenSource.CreateLinkedTokenSource(u_Token);
				tmp_Cts.CancelAfter(TimeSpan.FromSeconds(u_TimeoutSec));

				using HttpResponseMessage tmp_Response = await HttpClient.PostAsJsonAsync(u_Path, u_Body, lc_JsonOptions, tmp_Cts.Token);
				return await tmp_Response.Content.ReadFromJsonAsync<ResultModel<T>>(lc_JsonOptions, tmp_Cts.Token);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void Dispose()
		{
			HttpClient?.Dispose();
			HttpClient = null;
		}
	}

	public class SystemService
	{
		private readonly WebServiceClient lc_Client;

		internal SystemService(WebServiceClient u_Client) { lc_Client = u_Client; }

		public Task<ResultModel<string>> Ping(int timeoutSec)
		{
			return lc_Client.z_Post<string>("System/Ping", new { }, timeoutSec);
		}

		public Task<ResultModel<PollResult>> Poll(PollFilter pollFilter, CancellationToken token)
		{
			//Server čaká na zmenu najviac PollTimeout sekúnd
			return lc_Client.z_Post<PollResult>("System/Poll", pollFilter, pollFilter.PollTimeout + WebServiceClient.CONST_DEFAULT_TIMEOUT_SEC, token);
		}
	}

	public class UserService
	{
		private readonly WebServiceClient lc_Client;

		internal UserService(WebServiceClient u_Client) { lc_Client = u_Client; }

		public Task<ResultModel<UserInfo>> Login(string userName, string password, int timeoutSec = WebServiceClient.CONST_DEFAULT_TIMEOUT_SEC)
		{
			return lc_Client.z_Post<UserInfo>("User/Login", new { UserName = userName, Password = password }, timeoutSec);
		}
	}

	public class CommonService
	{
		private readonly WebServiceClient lc_Client;

		internal CommonService(WebServiceClient u_Client) { lc_Client = u_Client; }

		public Task<ResultModel<List<Device>>> DeviceList(DeviceListArg deviceListArg)
		{
			return lc_Client.z_Post<List<Device>>("Common/DeviceList", deviceListArg, WebServiceClient.CONST_DEFAULT_TIMEOUT_SEC);
		}
	}

	public class CustomerDisplayService
	{
		private readonly WebServiceClient lc_Client;

		internal CustomerDisplayService(WebServiceClient u_Client) { lc_Client = u_Client; }

		public Task<ResultModel<DisplayData>> CashRegister_CustomerDisplay_Get(CustomerDisplayGetArg customerDisplayGetArg)
		{
			return lc_Client.z_Post<DisplayData>("CustomerDisplay/Get", customerDisplayGetArg, WebServiceClient.CONST_DEFAULT_TIMEOUT_SEC);
		}
	}
}
