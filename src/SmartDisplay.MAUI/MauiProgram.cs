/*
 * Builds the MAUI app. It registers App, a font, the Blazor WebView and a named HTTP client, then
 * adds singleton services for settings storage, the app engine, the web service client and
 * navigation, plus MudBlazor services.
 */
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using Microsoft.AspNetCore.Components.WebView.Maui;
using MudBlazor.Services;
using SmartDisplay.MAUI.Services;
using SmartDisplay.Shared.AppEngine;
using SmartDisplay.Shared.Services;

namespace SmartDisplay.MAUI;
public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .ConfigureFonts(fonts => fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular"));
        builder.Services.AddMauiBlazorWebView();

        // Consumers that want this client's configuration must request it from the HTTP client
        // factory by the name "SmartDisplay".
        builder.Services.AddHttpClient("SmartDisplay");

        // service to interact with the local storage of the device
        builder.Services.AddSingleton<ILocalStorageService>(new LocalStorageService("Settings"));

        // Singletons here share one instance for the app's lifetime.
        builder.Services.AddSingleton<SmartDisplay.Shared.AppEngine.AppEngine>();

        builder.Services.AddSingleton<WebServiceClient>();

        builder.Services.AddSingleton<NavigationService>();

        // needed by the MudBlazor shared library to render itself
        builder.Services.AddMudServices();

        return builder.Build();
    }
}
