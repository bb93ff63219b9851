/*
 * Edits the OBERON web service connection settings. On initialization the page copies the stored
 * URL, user name and password into local fields and disconnects the app engine while they are
 * edited. A test sends a temporary settings object to the engine, shows its message on failure and
 * saves on success. Leaving the page saves, reconnects in the background and navigates to the main
 * settings.
 */
using Solletia.Basic.Exceptions;
using Exa.OBERON.ServicesCashRegisterGen2.Client;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SmartDisplay.Shared.AppEngine;
using SmartDisplay.Shared.Components;
using System.Net;
using System.Net.Http.Headers;
using static System.Net.WebRequestMethods;

namespace SmartDisplay.Shared.Pages.Settings;

[Route("/WebServiceSettings")]
public partial class WebServiceSettings : ComponentBase
{
    private bool isSSL { get; set; }

    private string ipAddress { get; set; } = string.Empty;
    private string userName { get; set; } = string.Empty;
    private string userPassword { get; set; } = string.Empty;

    protected override void OnInitialized()
    {
        // A null stored URL or user name falls back to a fixed default; the password has no
        // fallback and can stay null.
        ipAddress = _appEngine.AppConfiguration.WebServiceSettings.URL ?? "192.168.16.236:21002";
        userName = _appEngine.AppConfiguration.WebServiceSettings.UserName ?? "system";
        userPassword = _appEngine.AppConfiguration.WebServiceSettings.UserPassword;

        _appEngine.Disconnect();
    }
    private void OnSwitchToggled(ChangeEventArgs e)
    {
        // A null value leaves isSSL unchanged; any non-bool value makes the cast below throw.
        if (e.Value == null) return;

        isSSL = (bool)e.Value;
    }

    private void Back()
    {
        SaveSettings();

        // Connect is not awaited, so navigation happens at once and the outcome of the connection
        // is not observed here.
        Task.Run(async () => await _appEngine.Connect());

        NavigationManager.NavigateTo("MainSettings");
    }

    private async Task TestCommunication()
    {
        ExaException loException = ExaException.GetDefault();

        try
        {
            // Testing through a separate object leaves the stored configuration untouched; the
            // entered values are saved only after a successful test.
            var tmp_WebServiceSettings = new AppEngine.AppConfiguration.WebServiceSettings(_appEngine._localStorage);
            tmp_WebServiceSettings.URL = ipAddress;
            tmp_WebServiceSettings.UserName = userName;
            tmp_WebServiceSettings.UserPassword = userPassword;

            loException = await _appEngine.TestCommunication(tmp_WebServiceSettings);

            if (!loException.Result)
            {
                await DialogService.ShowMessageBox("Test komunikácie.", loException.Message, "OK");
            }
            else
            {
                await DialogService.ShowMessageBox("Test komunikácie.", "Pripojenie k webovej službe OBERON bolo úspešené.", "OK");

                SaveSettings();
            }

        }
        catch (Exception ex)
        {

        }

    }

    private void SaveSettings()
    {
        try
        {
            _appEngine.AppConfiguration.WebServiceSettings.URL = ipAddress;
            _appEngine.AppConfiguration.WebServiceSettings.UserName = userName;
            _appEngine.AppConfiguration.WebServiceSettings.UserPassword = userPassword;
            _appEngine.AppConfiguration.WebServiceSettings.Save();
        }
        catch (Exception ex)
        {

        }



    }

    [Inject] private AppEngine.AppEngine _appEngine { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] IDialogService DialogService { get; set; }
}
