// Stand-in for the MAUI shell (MauiProgram, BlazorWebView): a Blazor Server host that registers what
// MauiProgram registers and renders SmartDisplay.Shared's Routes, interactive on the server, without prerendering.
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using MudBlazor.Services;
using SmartDisplay.MAUI.Services;
using SmartDisplay.Shared.Services;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

builder.Services.AddHttpClient("SmartDisplay");

// service to interact with the local storage of the device
builder.Services.AddSingleton<ILocalStorageService>(new LocalStorageService("Settings"));

builder.Services.AddSingleton<SmartDisplay.Shared.AppEngine.AppEngine>();

builder.Services.AddSingleton<WebServiceClient>();

builder.Services.AddSingleton<NavigationService>();

// needed by the MudBlazor shared library to render itself
builder.Services.AddMudServices();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<SmartDisplay.Host.App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(SmartDisplay.Shared.Routes).Assembly);

app.Run();
