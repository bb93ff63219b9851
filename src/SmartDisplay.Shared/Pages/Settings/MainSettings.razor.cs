/*
 * Main settings page with two rows. The display row shows the saved display name; tapping it loads
 * devices through the engine and shows a failure's message in a dialog, or on success opens the
 * device list. Choosing a device saves its name in the configuration, writes it on the row and
 * closes the list.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SmartDisplay.Helpers.MenuItem;
using Solletia.Basic.Exceptions;

namespace SmartDisplay.Shared.Pages.Settings;

[Route("/MainSettings")]
public partial class MainSettings : ComponentBase
{
	private readonly MenuItem lc_WebServiceItem = new MenuItem { ImageGlyph = "G", Caption = "Webová služba", MenuItemType = MenuItemType.Page };
	private readonly MenuItem lc_DisplayItem = new MenuItem { ImageGlyph = "D", Caption = "Zákaznícky displej", MenuItemType = MenuItemType.Select };

	private bool lc_ShowDevices = false;

	protected override void OnInitialized()
	{
		lc_DisplayItem.ValueText = _appEngine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName;
	}

	private void Back()
	{
		NavigationManager.NavigateTo("/");
	}

	private async Task OnItemClicked(MenuItem u_Item)
	{
		// Rows are compared by reference, so any row other than the web service row, not only the
		// display row, goes on to load devices.
		if (u_Item == lc_WebServiceItem)
		{
			NavigationManager.NavigateTo("WebServiceSettings");
			return;
		}

		ExaException loException = await _appEngine.RunTimeData.LoadDevices();
		if (!loException.Result)
		{
			await DialogService.ShowMessageBox("Zákaznícky displej", loException.Message, "OK");
			return;
		}

		lc_ShowDevices = true;
	}

	private void OnDisplaySelected(string u_DisplayName)
	{
		_appEngine.AppConfiguration.SmartDisplaySettings.CustomerDisplayName = u_DisplayName;
		_appEngine.AppConfiguration.Save();

		lc_DisplayItem.ValueText = u_DisplayName;
		lc_ShowDevices = false;
	}

	[Inject] private AppEngine.AppEngine _appEngine { get; set; }
	[Inject] private NavigationManager NavigationManager { get; set; }
	[Inject] IDialogService DialogService { get; set; }
}
