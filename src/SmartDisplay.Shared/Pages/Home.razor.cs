/*
 * Home page that mirrors the engine's display data. On start it subscribes to DataChanges, runs
 * AppStart and copies the data into its own model. Each later change is copied again and rendered
 * through InvokeAsync, as Blazor requires for calls from outside its renderer. In standby or
 * delayed standby a screen saver covers the page until touched, and a change to any other mode
 * rearms it. Dispose unsubscribes.
 */
using Microsoft.AspNetCore.Components;
using SmartDisplay.Shared.AppEngine.AppEngineClasses;
using SmartDisplay.Shared.Models;

namespace SmartDisplay.Shared.Pages;

[Route("/")]
public partial class Home : ComponentBase, IDisposable
{
	[Inject] private AppEngine.AppEngine _appEngine { get; set; }
	[Inject] private NavigationManager NavigationManager { get; set; }

	private DisplayData prp_DisplayData = new DisplayData();

	//Šetrič obrazovky sa zavrie dotykom, znova sa zobrazí pri ďalšom pohotovostnom režime
	private bool lc_ScreenSaverClosed = false;

	private bool lc_IsStandby => prp_DisplayData.ShowMode == DisplayData.enm_ShowMode.Standby || prp_DisplayData.ShowMode == DisplayData.enm_ShowMode.StandbyDelay;

	private bool lc_ShowScreenSaver => !lc_ScreenSaverClosed && lc_IsStandby;

	protected override async Task OnInitializedAsync()
	{
		// Subscribed before AppStart, so the changes AppStart raises while loading reach the page
		// too.
		_appEngine.RunTimeData.DataChanges += RefreshDisplayData;

		await _appEngine.AppStart();

		prp_DisplayData.From(_appEngine.RunTimeData.DisplayData);
	}

	private void RefreshDisplayData(RunTimeData.cls_DataChangesEventArgs dataChangeArgs)
	{
		try
		{
			InvokeAsync(() =>
			{
				prp_DisplayData.From(_appEngine.RunTimeData.DisplayData);
				if (!lc_IsStandby) { lc_ScreenSaverClosed = false; }
				StateHasChanged();
			});
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
		}
	}

	private void ToggleScreensaver()
	{
		lc_ScreenSaverClosed = true;
	}

	private void OpenSettings()
	{
		NavigationManager.NavigateTo("MainSettings");
	}

	public void Dispose()
	{
		_appEngine.RunTimeData.DataChanges -= RefreshDisplayData;
	}
}
