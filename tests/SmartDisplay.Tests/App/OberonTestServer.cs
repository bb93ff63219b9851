/*
 * Runs the OberonServer web app on a free local port and builds AppEngine instances with fresh
 * storage and client. It posts display data as the cash register would and offers data and wait
 * helpers. Each instance points the preferences file at a new temporary file through a
 * process-wide environment variable, and parallel test runs are turned off for the assembly.
 */
using System.Net.Http.Json;
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using Microsoft.AspNetCore.Builder;
using OberonServer;
using SmartDisplay.MAUI.Services;
using SmartDisplay.Shared.AppEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartDisplay.Tests.App;

/// <summary>The real OberonServer on a free 127.0.0.1 port, and AppEngines as the program builds them, each test with its own preferences file.</summary>
public sealed class OberonTestServer : IAsyncDisposable
{
	public const string CONST_DISPLAY1 = "Zákaznícky displej 1";
	public const string CONST_DISPLAY2 = "Zákaznícky displej 2";

	private readonly WebApplication lc_App;
	private readonly HttpClient lc_Http = new HttpClient();

	private OberonTestServer(WebApplication u_App)
	{
		lc_App = u_App;
		Address = new Uri(u_App.Urls.First()).Authority;
		lc_Http.BaseAddress = new Uri(u_App.Urls.First());
		Environment.SetEnvironmentVariable(Microsoft.Maui.Storage.Preferences.CONST_PATH_VARIABLE, Path.Combine(Path.GetTempPath(), $"smartdisplay-test-{Guid.NewGuid():N}.json"));
	}

	/// <summary>host:port, as typed on the settings page</summary>
	public string Address { get; }

	public static async Task<OberonTestServer> Start()
	{
		// Port 0 lets the system choose a free port; logging only warnings keeps test output
		// short.
		WebApplication app = OberonServerApp.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
		await app.StartAsync();
		return new OberonTestServer(app);
	}

	public AppEngine CreateEngine(bool u_SaveSettings = true)
	{
		var engine = new AppEngine(new LocalStorageService("Settings"), new WebServiceClient());
		if (u_SaveSettings)
		{
			engine.AppConfiguration.WebServiceSettings.URL = Address;
			engine.AppConfiguration.WebServiceSettings.UserName = "system";
			engine.AppConfiguration.WebServiceSettings.UserPassword = "oberon";
			engine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName = CONST_DISPLAY1;
			engine.AppConfiguration.Save();
		}
		return engine;
	}

	/// <summary>The cash register's side: /CustomerDisplay/Set</summary>
	public async Task Set(string u_Display, DisplayData u_Data)
	{
		HttpResponseMessage response = await lc_Http.PostAsJsonAsync("/CustomerDisplay/Set", new CustomerDisplaySetArg { CustomerDisplayName = u_Display, DisplayData = u_Data });
		response.EnsureSuccessStatusCode();
	}

	/// <summary>
	/// Each line's total is amount × price and the bill total is their sum, e.g. (Espresso, 2, 1.9)
	/// gives 3.8.
	/// </summary>
	public static DisplayData Bill(params (string Name, decimal Amount, decimal Price)[] u_Items)
	{
		var data = new DisplayData { ShowMode = 4 };
		foreach (var item in u_Items)
		{
			data.Bill.Items.Add(new DisplayDataBillItem { Name = item.Name, Unit = "ks", Amount = item.Amount, PriceWithVatUnit = item.Price, PriceWithVatTotal = item.Amount * item.Price });
		}
		data.Bill.PriceTotal = data.Bill.Items.Sum(i => i.PriceWithVatTotal);
		return data;
	}

	public static async Task<bool> WaitFor(Func<bool> u_Condition, int u_TimeoutMs = 10000)
	{
		// Checks about every 50 ms, counting only the delays, so the real wait can exceed
		// u_TimeoutMs; the final check still passes a condition met at the limit.
		for (int waited = 0; waited < u_TimeoutMs && !u_Condition(); waited += 50)
		{
			await Task.Delay(50);
		}
		return u_Condition();
	}

	public async ValueTask DisposeAsync()
	{
		lc_Http.Dispose();
		await lc_App.StopAsync();
		await lc_App.DisposeAsync();
	}
}
