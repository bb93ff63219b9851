/*
 * Screensaver component that, after its first render, starts a JavaScript animation and then a
 * timer that refreshes the shown clock every second. The timer callback runs outside the renderer,
 * so it re-renders through InvokeAsync. Dispose stops the timer when the component is removed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using Timer = System.Threading.Timer;


namespace SmartDisplay.Shared.Components
{
	public partial class ScreenSaver : ComponentBase, IDisposable
	{

		[Inject]
		private IJSRuntime JSRuntime { get; set; } = null!;

		[Parameter]
		public EventCallback ToggleScreensaver { get; set; }

		private Timer _timer = null!;
		private string CurrentTime { get; set; } = DateTime.Now.ToString("HH:mm:ss");


		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				try
				{
					await JSRuntime.InvokeVoidAsync("startScreensaverAnimation"); // Initial animation
					// Due time 0 and period 1000 ms: the first tick fires at once and then every
					// second, each time setting the local time as 24-hour HH:mm:ss.
					_timer = new Timer(async _ =>
					{
						try
						{
							CurrentTime = DateTime.Now.ToString("HH:mm:ss");
							await InvokeAsync(StateHasChanged);
						}
						catch (Exception)
						{
							//komponent už môže byť zrušený
						}
					}, null, 0, 1000);

				}
				catch (Exception e)
				{
					// If starting the animation throws, the timer is never created and the error
					// goes to the browser console instead.
					await JSRuntime.InvokeVoidAsync("console.error", "Error starting animation: " + e.Message);
				}
			}
		}

		public void Dispose()
		{
			// The null-conditional call covers the case where no timer was created.
			_timer?.Dispose();
		}
	}
}
