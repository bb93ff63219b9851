/*
 * Renders the app's Blazor pages with bUnit against a running test server and an AppEngine created
 * from it, then checks the markup and what the engine persists. Each test starts its own server,
 * builds an engine and wraps it in a context from CreateContext, so pages resolve the same engine,
 * web service client and local storage that the test holds. Pages update asynchronously after
 * clicks or server changes, so tests that depend on pushed data or dialogs poll with
 * WaitForAssertion. Saved settings are verified by creating a second engine from the same server
 * and reading its configuration.
 */
using Bunit;
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using Exa.OBERON.ServicesCashRegisterGen2.Client.Models.CustomerDisplay;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using SmartDisplay.Shared.AppEngine;
using SmartDisplay.Shared.Components;
using SmartDisplay.Shared.Pages;
using SmartDisplay.Shared.Pages.Settings;
using SmartDisplay.Shared.Services;
using Xunit;
using static SmartDisplay.Tests.App.OberonTestServer;

namespace SmartDisplay.Tests.App;

public class PagesTests
{
	/// <summary>
	/// Upper bound for every WaitForAssertion here. A passing assertion returns as soon as it
	/// holds, so this only limits how long a failing test waits.
	/// </summary>
	private static readonly TimeSpan CONST_WAIT = TimeSpan.FromSeconds(10);

	/// <summary>The services as the host registers them, over the given AppEngine</summary>
	private static BunitContext CreateContext(AppEngine u_Engine)
	{
		var ctx = new BunitContext();
		// Loose mode lets components call JavaScript the test has not set up; they get default
		// results instead of an exception.
		ctx.JSInterop.Mode = JSRuntimeMode.Loose;
		// Registers the engine's own storage and client instances rather than new ones, so
		// whatever a page saves or loads goes through the objects the engine itself uses.
		ctx.Services.AddSingleton<ILocalStorageService>(u_Engine._localStorage);
		ctx.Services.AddSingleton(u_Engine);
		ctx.Services.AddSingleton<WebServiceClient>(u_Engine.WebServiceClient);
		ctx.Services.AddSingleton<NavigationService>();
		ctx.Services.AddMudServices();
		return ctx;
	}

	[Fact]
	public async Task Display_RendersBillPaymentAndTexts()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		await using BunitContext ctx = CreateContext(engine);
		var model = new Shared.Models.DisplayData();
		// Bill builds two lines, and the expected labels follow from them: 2 × 1.90 gives 3.80, 1
		// × 1.50 gives 1.50, and the total is 5.30.
		model.From(Bill(("Espresso", 2, 1.9M), ("Voda", 1, 1.5M)));

		var bill = ctx.Render<Display>(p => p.Add(d => d.displayData, model));

		Assert.Equal(new[] { "Espresso", "Voda" }, bill.FindAll(".item-name").Select(e => e.TextContent));
		Assert.Equal(new[] { "2 ks", "1 ks" }, bill.FindAll(".amount-label").Select(e => e.TextContent));
		Assert.Equal(new[] { "1.90 €", "1.50 €" }, bill.FindAll(".price-unit-label").Select(e => e.TextContent));
		Assert.Equal(new[] { "3.80 €", "1.50 €" }, bill.FindAll(".price-total-label").Select(e => e.TextContent));
		// The count is of rows (2), not of pieces, which would be 3.
		Assert.Equal("Počet položiek: 2", bill.Find(".item-count").TextContent);
		Assert.Equal("5.30 €", bill.Find(".digit").TextContent);

		// With ShowMode 24 the test expects the payment QR code, both HTML texts emitted as raw
		// markup, and no item rows.
		model.From(new DisplayData
		{
			ShowMode = 24,
			Payment = new DisplayDataPayment { QRCodeData = "https://payme.sk/2/e/PME?AM=5.30", QRCodeDescription = "PayMe" },
			Texts = new DisplayDataTexts { TextHtml1 = "<b>Na úhradu</b>", TextHtml2 = "<i>Ďakujeme</i>" }
		});
		var payment = ctx.Render<Display>(p => p.Add(d => d.displayData, model));

		// The QR code is inlined as an SVG data URI rather than served as a file.
		Assert.StartsWith("data:image/svg+xml", payment.Find("img.qr-code").GetAttribute("src"));
		Assert.Contains("<b>Na úhradu</b>", payment.Markup);
		Assert.Contains("<i>Ďakujeme</i>", payment.Markup);
		Assert.Contains("PayMe", payment.Markup);
		Assert.Empty(payment.FindAll(".item-row"));

		// Captures the first code so the next step can prove that re-rendering the same component
		// instance with new data replaces the image.
		string firstQRCode = payment.Find("img.qr-code").GetAttribute("src");
		model.From(new DisplayData { ShowMode = 24, Payment = new DisplayDataPayment { QRCodeData = "https://payme.sk/2/e/PME?AM=21.00" } });
		payment.Render(p => p.Add(d => d.displayData, model));
		// The expected source comes from the standalone QRCode component given the same content,
		// so Display must show exactly what QRCode renders.
		string expectedQRCode = ctx.Render<QRCode>(p => p.Add(q => q.qrCodeContent, "https://payme.sk/2/e/PME?AM=21.00")).Find("img").GetAttribute("src");
		Assert.NotEqual(firstQRCode, payment.Find("img.qr-code").GetAttribute("src"));
		Assert.Equal(expectedQRCode, payment.Find("img.qr-code").GetAttribute("src"));

		// a payment too long for a QR code must not leave the previous payment's code on screen
		model.From(new DisplayData { ShowMode = 24, Payment = new DisplayDataPayment { QRCodeData = new string('x', 3000) } });
		payment.Render(p => p.Add(d => d.displayData, model));
		// The img element stays in the markup; only its src is cleared to an empty string.
		Assert.Equal(string.Empty, payment.Find("img.qr-code").GetAttribute("src"));

		// ShowMode 31 is expected to show only the texts, with no QR img element at all, unlike
		// the cleared one under 24.
		model.From(new DisplayData { ShowMode = 31, Texts = new DisplayDataTexts { TextHtml1 = "<b>Zaplatené</b>", TextHtml2 = "Dovidenia" } });
		var texts = ctx.Render<Display>(p => p.Add(d => d.displayData, model));

		Assert.Contains("<b>Zaplatené</b>", texts.Markup);
		Assert.Contains("Dovidenia", texts.Markup);
		Assert.Empty(texts.FindAll("img.qr-code"));
	}

	[Fact]
	public async Task Home_ShowsScreenSaverInStandby_DisplayAfterTap_BillAfterSet()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		await using BunitContext ctx = CreateContext(engine);

		var home = ctx.Render<Home>();

		// After Render the page first shows the screen saver. A click on it brings up the bill
		// container, and the saver must then be gone.
		home.WaitForAssertion(() => Assert.NotNull(home.Find(".screensaver-container")), CONST_WAIT);
		home.Find(".screensaver-container").Click();
		home.WaitForAssertion(() => Assert.NotNull(home.Find(".container")), CONST_WAIT);
		Assert.Empty(home.FindAll(".screensaver-container"));

		// Pushes a bill for the first display to the server. The page learns of it asynchronously,
		// so the next check polls.
		await server.Set(CONST_DISPLAY1, Bill(("Croissant", 1, 2.4M)));

		home.WaitForAssertion(() => Assert.Equal("Croissant", home.Find(".item-name").TextContent), CONST_WAIT);
		Assert.Equal("2.40 €", home.Find(".digit").TextContent);
	}

	[Fact]
	public async Task WebServiceSettings_TestCommunication_ShowsResultAndSaves()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine(false);

		// A wrong password must show the login error in the message box and leave the stored URL
		// empty. This is checked through a fresh engine that reads the saved configuration.
		Assert.Contains("Login Error: Nesprávne meno alebo heslo", await TestCommunication(engine, server.Address, "zlé heslo"));
		Assert.Equal(string.Empty, server.CreateEngine(false).AppConfiguration.WebServiceSettings.URL);

		// With the right password the success message appears, and the address, user name and
		// password entered on the page are all persisted.
		Assert.Equal("Pripojenie k webovej službe OBERON bolo úspešené.", await TestCommunication(engine, server.Address, "oberon"));
		AppEngine loaded = server.CreateEngine(false);
		Assert.Equal((server.Address, "system", "oberon"), (loaded.AppConfiguration.WebServiceSettings.URL, loaded.AppConfiguration.WebServiceSettings.UserName, loaded.AppConfiguration.WebServiceSettings.UserPassword));
	}

	/// <summary>Fills the settings page, clicks "Test komunikácie", answers the message box and returns its text</summary>
	private static async Task<string> TestCommunication(AppEngine u_Engine, string u_Address, string u_Password)
	{
		// Each call gets its own context over the shared engine, so the second call starts from a
		// newly rendered page.
		await using BunitContext ctx = CreateContext(u_Engine);
		// The dialog provider is rendered in the same context before the page, so the message box
		// the page opens has a place to appear.
		var dialogs = ctx.Render<MudDialogProvider>();
		var page = ctx.Render<WebServiceSettings>();
		// Fields are addressed by position: URL, user name, password. Reordering the inputs on the
		// page would break these lines.
		page.FindAll("input.input-field")[0].Input(u_Address);
		page.FindAll("input.input-field")[1].Input("system");
		page.FindAll("input.input-field")[2].Input(u_Password);

		page.Find("button.dark-btn").Click();
		dialogs.WaitForAssertion(() => Assert.NotNull(dialogs.Find(".mud-dialog-content")), CONST_WAIT);
		string message = dialogs.Find(".mud-dialog-content").TextContent.Trim();
		dialogs.FindAll("button").Single(b => b.TextContent.Trim() == "OK").Click();
		// Waits until the dialog has closed so the OK click is fully processed before the context
		// is disposed.
		dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog-content")), CONST_WAIT);
		return message;
	}

	[Fact]
	public async Task MainSettings_ChoosingDisplay_SavesAndShowsIt()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		// The engine must connect first so the page can load the list of displays from the server.
		Assert.True((await engine.Connect()).Result);
		await using BunitContext ctx = CreateContext(engine);
		var page = ctx.Render<MainSettings>();
		Assert.Equal(CONST_DISPLAY1, page.Find(".item-value").TextContent);

		// The second settings item opens the display picker. Its select input appears only after
		// the list loads, so the click is retried inside WaitForAssertion.
		page.FindAll(".settings-item")[1].Click();
		page.WaitForAssertion(() => page.Find(".custom-select-input").Click(), CONST_WAIT);
		page.FindAll(".custom-select-item").Single(i => i.TextContent.Trim() == CONST_DISPLAY2).Click();

		Assert.Equal(CONST_DISPLAY2, page.Find(".item-value").TextContent);
		// A fresh engine reads back the saved name, proving the choice was persisted and not only
		// shown.
		Assert.Equal(CONST_DISPLAY2, server.CreateEngine(false).AppConfiguration.SmartDisplaySettings.CustomerDisplayName);
	}

	[Fact]
	public async Task MainSettings_FailedLoadDevices_ShowsMessage()
	{
		await using OberonTestServer server = await Start();
		using AppEngine engine = server.CreateEngine();
		await using BunitContext ctx = CreateContext(engine);
		var dialogs = ctx.Render<MudDialogProvider>();
		var page = ctx.Render<MainSettings>();

		page.FindAll(".settings-item")[1].Click();

		// The failure must be reported in a message box with this exact text, and the picker must
		// not open.
		dialogs.WaitForAssertion(() => Assert.Equal("DeviceList Unknown Error.", dialogs.Find(".mud-dialog-content").TextContent.Trim()), CONST_WAIT);
		Assert.Empty(page.FindAll(".custom-select-container"));
	}
}
