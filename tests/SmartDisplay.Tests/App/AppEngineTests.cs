/*
 * Integration tests of AppEngine against the OberonServer web app, which OberonTestServer starts
 * on a free local port and whose helpers are imported statically. They cover startup with saved
 * settings, server changes pushed through polling into DataChanges, communication tests, device
 * listing, error reports, disconnect and restart, saved settings and the copy of service data into
 * the app's model. Asynchronous effects are awaited with WaitFor or fixed delays.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using SmartDisplay.Shared.AppEngine;
using Xunit;
using static SmartDisplay.Tests.App.OberonTestServer;

namespace SmartDisplay.Tests.App;

public class AppEngineTests
{
	[Fact]
	public async Task AppStart_WithSavedSettings_ConnectsAndLoadsDisplayData()
	{
		await using OberonTestServer server = await Start();
		await server.Set(CONST_DISPLAY1, Bill(("Espresso", 2, 1.9M), ("Voda", 1, 1.5M)));
		using AppEngine engine = server.CreateEngine();

		await engine.AppStart();

		Assert.True(engine.IsActiveConnection);
		Assert.Equal(4, engine.RunTimeData.DisplayData.ShowMode);
		Assert.Equal(new[] { "Espresso", "Voda" }, engine.RunTimeData.DisplayData.Bill.Items.Select(i => i.Name));
		// Bill sums amount × price per line: 2 × 1.9 + 1 × 1.5 = 3.8 + 1.5 = 5.3.
		Assert.Equal(5.3M, engine.RunTimeData.DisplayData.Bill.PriceTotal);
	}

	[Fact]
	public async Task SetOnServer_ReachesDisplayData_OnlyForOwnDisplay()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		await engine.AppStart();
		int changes = 0;
		// Subscribed after AppStart, so only changes delivered by the running poll are counted;
		// Interlocked because the handler may run on another thread.
		engine.RunTimeData.DataChanges += e => Interlocked.Increment(ref changes);

		await server.Set(CONST_DISPLAY1, Bill(("Čaj", 1, 2.2M)));
		Assert.True(await WaitFor(() => changes == 1));
		Assert.Equal("Čaj", engine.RunTimeData.DisplayData.Bill.Items.Single().Name);

		await server.Set(CONST_DISPLAY2, Bill(("Pivo", 1, 2.5M)));
		// Data set for the other display must raise nothing; the 1.5 s wait gives a wrongly
		// delivered change time to show in the count.
		await Task.Delay(1500);
		Assert.Equal(1, changes);
		Assert.Equal("Čaj", engine.RunTimeData.DisplayData.Bill.Items.Single().Name);
	}

	[Fact]
	public async Task TestCommunication_ReportsEachFailure()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine(false);
		var settings = engine.AppConfiguration.WebServiceSettings.Clone();

		settings.URL = string.Empty;
		Assert.Equal(9200, (await engine.TestCommunication(settings)).ErrNumber);

		// Port 0 makes the system assign a free port; stopping the listener at once leaves an
		// address where nothing listens, so the engine must report the server as unreachable.
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		settings.URL = listener.LocalEndpoint.ToString();
		listener.Stop();
		Assert.Contains("Server nedostupný", (await engine.TestCommunication(settings)).Message);

		settings.URL = server.Address;
		settings.UserName = "system";
		settings.UserPassword = "zlé heslo";
		var wrongPassword = await engine.TestCommunication(settings);
		Assert.False(wrongPassword.Result);
		Assert.Contains("Login Error", wrongPassword.Message);

		settings.UserPassword = "oberon";
		Assert.True((await engine.TestCommunication(settings)).Result);
	}

	[Fact]
	public async Task LoadDevices_ListsOnlySmartDisplays()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		// The device list needs a connection, so Connect runs first; the next test shows the call
		// failing without it.
		Assert.True((await engine.Connect()).Result);

		Assert.True((await engine.RunTimeData.LoadDevices()).Result);

		// The server filters devices by the requested type, and Assert.Equal compares in order, so
		// exactly these two must come back in this order.
		Assert.Equal(new[] { CONST_DISPLAY1, CONST_DISPLAY2 }, engine.RunTimeData.DisplayDevices);
	}

	[Fact]
	public async Task RunTimeData_ReportsServiceErrors()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();

		var notConnected = await engine.RunTimeData.LoadDevices();
		Assert.False(notConnected.Result);
		Assert.Equal("DeviceList Unknown Error.", notConnected.Message);

		Assert.True((await engine.Connect()).Result);
		// The server answers error 1002 for a name that is not a configured display; the engine
		// keeps that number in ErrNumber and puts its own prefix before the message.
		engine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName = "Displej X";
		var unknownDisplay = await engine.RunTimeData.LoadDisplayData();
		Assert.False(unknownDisplay.Result);
		Assert.Equal(1002, unknownDisplay.ErrNumber);
		Assert.Contains("CustomerDisplay_Get Error: Neznámy zákaznícky displej 'Displej X'", unknownDisplay.Message);
	}

	[Fact]
	public async Task Disconnect_StopsPolling_AppStartResumesWithOneLoop()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		await engine.AppStart();
		int changes = 0;
		engine.RunTimeData.DataChanges += e => Interlocked.Increment(ref changes);

		// After Disconnect the poll must stop, so a Set within the next 1.5 s must raise no
		// change.
		engine.Disconnect();
		await server.Set(CONST_DISPLAY1, Bill(("Káva", 1, 1.8M)));
		await Task.Delay(1500);
		Assert.Equal(0, changes);
		Assert.False(engine.IsActiveConnection);

		// Calling AppStart twice must still leave one poll loop; with two loops the single Set
		// below would be counted twice.
		await engine.AppStart();
		await engine.AppStart();
		Assert.Equal("Káva", engine.RunTimeData.DisplayData.Bill.Items.Single().Name);
		// each AppStart loads the data once, and the resumed poll catches up with the Set made while disconnected
		Assert.True(await WaitFor(() => changes == 3));
		await Task.Delay(500);
		changes = 0;

		await server.Set(CONST_DISPLAY1, Bill(("Kakao", 1, 2.1M)));
		Assert.True(await WaitFor(() => changes == 1));
		await Task.Delay(1000);
		Assert.Equal(1, changes);
		Assert.Equal("Kakao", engine.RunTimeData.DisplayData.Bill.Items.Single().Name);
	}

	[Fact]
	public async Task Disconnect_WhileAnotherOperationIsBusy_LeavesItsLock()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		// a connect that is still running holds the lock
		typeof(AppEngine).GetField("prp_IsBusy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(engine, true);

		// The field is found by name through reflection, so renaming prp_IsBusy makes GetField
		// return null and this test fail; Disconnect must not clear a lock another operation
		// holds.
		engine.Disconnect();

		Assert.True(engine.IsBusy);
	}

	[Fact]
	public async Task SavedSettings_AreLoadedByNewAppEngine()
	{
		await using OberonTestServer server = await Start();
		// The first engine saves every setting and is disposed; a second engine reading the same
		// preferences file must get each value back.
		using (AppEngine first = server.CreateEngine(false))
		{
			first.AppConfiguration.WebServiceSettings.URL = "127.0.0.1:1234";
			first.AppConfiguration.WebServiceSettings.UserName = "pokladnik";
			first.AppConfiguration.WebServiceSettings.UserPassword = "1234";
			first.AppConfiguration.WebServiceSettings.SSL = true;
			first.AppConfiguration.SmartDisplaySettings.CustomerDisplayName = CONST_DISPLAY2;
			first.AppConfiguration.SmartDisplaySettings.ShowCompanyLogo = false;
			first.AppConfiguration.Save();
		}

		using AppEngine second = server.CreateEngine(false);

		Assert.Equal("127.0.0.1:1234", second.AppConfiguration.WebServiceSettings.URL);
		Assert.Equal("pokladnik", second.AppConfiguration.WebServiceSettings.UserName);
		Assert.Equal("1234", second.AppConfiguration.WebServiceSettings.UserPassword);
		Assert.True(second.AppConfiguration.WebServiceSettings.SSL);
		Assert.Equal(CONST_DISPLAY2, second.AppConfiguration.SmartDisplaySettings.CustomerDisplayName);
		Assert.False(second.AppConfiguration.SmartDisplaySettings.ShowCompanyLogo);
	}

	[Fact]
	public void DisplayData_From_CopiesWholeWsData()
	{
		// Fills every part of the service data by hand and checks that From copies all of it,
		// mapping ShowMode to the enum and formatting prices as text.
		DisplayData ws = Bill(("Espresso", 2, 1.9M));
		ws.ShowMode = 24;
		ws.Bill.SelectedItemIndex = 0;
		ws.Bill.Items[0].Number = "101";
		ws.Bill.Items[0].VatRate = 23;
		ws.Payment = new DisplayDataPayment { QRCodeData = "https://payme.sk/2/e/PME", QRCodeDescription = "PayMe" };
		ws.Texts = new DisplayDataTexts { Text1 = "Na úhradu", TextHtml1 = "<b>3.80 €</b>", Text2 = "Ďakujeme", TextHtml2 = "<i>Ďakujeme</i>" };
		var model = new Shared.Models.DisplayData();

		model.From(ws);

		Assert.Equal(Shared.Models.DisplayData.enm_ShowMode.PaymentRequest, model.ShowMode);
		// Prices come back with two decimals and a euro sign: 2 × 1.9 = 3.8 becomes 3.80 €.
		Assert.Equal("3.80 €", model.Bill.fPriceTotal);
		Assert.Equal(0, model.Bill.SelectedItemIndex);
		var item = Assert.Single(model.Bill.Items);
		Assert.Equal(("Espresso", "101", "ks", 2M, 23M, "1.90 €", "3.80 €"), (item.Name, item.Number, item.Unit, item.Amount, item.VatRate, item.fPriceWithVatUnit, item.fPriceWithVatTotal));
		Assert.Equal(("https://payme.sk/2/e/PME", "PayMe"), (model.Payment.QRCodeData, model.Payment.QRCodeDescription));
		Assert.Equal(("Na úhradu", "<b>3.80 €</b>", "Ďakujeme", "<i>Ďakujeme</i>"), (model.Texts.Text1, model.Texts.TextHtml1, model.Texts.Text2, model.Texts.TextHtml2));
	}
}
