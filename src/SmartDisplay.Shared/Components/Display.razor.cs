/*
 * Renders display data and keeps a bill list scrolled to its newest entry. On initialization the
 * component subscribes to the app engine's runtime data-change event. Each raised change is moved
 * onto the component's dispatcher, and only while the display is in bill-update mode a JavaScript
 * call scrolls the referenced container to the bottom. Exceptions from that work are caught and
 * written to the console.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using SmartDisplay.Shared.Models;
using System.Globalization;

namespace SmartDisplay.Shared.Components
{
    public partial class Display : ComponentBase
    {
        [Parameter] public DisplayData displayData { get; set; } = new();
        [Inject] IJSRuntime JS { get; set; }

        [Inject] AppEngine.AppEngine _appEngine { get; set; }


        /// <summary>
        /// Evaluated on every read, so each render shows the current local time formatted with
        /// Slovak month names: two-digit day, full month name, then 24-hour hours and minutes.
        /// </summary>
        private string CurrentTime => DateTime.Now.ToString("dd. MMMM HH:mm", CultureInfo.CreateSpecificCulture("sk-SK"));


        protected override void OnInitialized()
        {
            // Removing before adding keeps one subscription if this runs again on the same
            // instance; removing a handler that is not attached has no effect.
            _appEngine.RunTimeData.DataChanges -= RefreshDisplayData;
            _appEngine.RunTimeData.DataChanges += RefreshDisplayData;
        }

        /// <summary>
        /// Returns void to match the event's handler signature, so the raiser cannot await it or
        /// see its failures; the try block catches them here instead.
        /// </summary>
        private async void RefreshDisplayData(AppEngine.AppEngineClasses.RunTimeData.cls_DataChangesEventArgs dataChangeArgs)
        {
            try
            {
                // The change event can be raised off the component's dispatcher, and InvokeAsync
                // moves the check and the JS interop call onto it.
                await InvokeAsync(async () =>
                {
                    if (displayData.ShowMode == DisplayData.enm_ShowMode.SetBillUpdate)
                    {
                        // _scrollContainer is valid only after the element bound to it has been
                        // rendered, and scrollToBottom must exist as a JavaScript function on the
                        // page.
                        await JS.InvokeVoidAsync("scrollToBottom", _scrollContainer);
                    }
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }


        private const string CONST_ImageThumbnail = "iVBORw0KGgoAAAANSUhEUgAAAMwAAADACAMAAAB/Pny7AAAAMFBMVEW7u7vz8/O4uLj29vbS0tLc3Nzu7u7i4uLp6em0tLTExMTKysq+vr7Pz8/X19fHx8dWjMYrAAADaUlEQVR4nO2aAY+jIBCFZRAcEPX//9uDAatttdlLuINt3pdNdNV25/EGGFyGAQAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAQDOoOu2kDMtYmWVoJSdYVR3r22gho+uL0aaNNTSJGF0N+bapoRg7mWpMtrGYlVytgczR2laMnSv+bZrtrxLzcS6JYnRDMfrvxJBfzWRuP/KrnKGV49gXx4ybmbGxMxdi7tMo9u8yMU3u+oHuxBhrbho+HDPjcvlEd31m1ncd6Vww2B7FvDuTW579e0jOnqqfywqsMzFuzQFrbcLr4+5cyW2XX9jXaBYeAWs7vshx5xr7Tap8YVd9xk2n1te8hPNNGg+l3H+foe1pTaDVND994NFp9NajmBdn+GWBo605jQQ0q7JmGPufNFPR+wavxyRK85RWP3w9y3QlhgJfiNGK50NO8PO8hbsyofFodk4zZy605K4THuULpR/nIxd6OnJmtvevBNZz5OSjM4Pf5lc5HTkzfXi9oe25n2y0hbDED7/UCd04Q8vH904xSP+YdUIg8iwXw5NlXThDsfd/MibLMT6X0+QphNVa6U/rqRboxBmi8bOUnGujGEHB02bL0HeuE/qozWLWWCVNHQ8ldPs4nPJvkshpEB/llpU6gcSzDioAaexVW7ZJEHOKUVDlhOVUyYk1qZJJFhz3pE7oQIw4EwMJUQdzia5oiut9OcZLRWB+YA2O2BbBNj8+ralNuhgAiEyJio8Qk4L9dxGz31M8jvYQUy5Ps6PmabalfPcqp9VhjLiSf2WV7xV7SnopZrXrLZ765mJSmrm9j+wZlbtPilQOXC4mhUdusTrM5DS2ja59mhGtJfbS6Lyb8gh470sldPUsRnG+P7seBoAYi95HL2aWKDnZIae8t74MacxFgVxnca1o39zWPM1i788jb5rQ93yT5tf5VKYTu887RXSeZs6OqqUDZ7ayfnyf8Z8Od7cPxvZi3A8KmZ/RgTNu+RYx+pvEVHem8TwDZ27FwJlKYuDMJzGtnRkrbQeyrSuA7EylnTMdOEPBcBVM6OAdAAVfhUCtXzXJRiBXhbTKwxatemK+ZvPcN21r/DcbTi//qf4f+KqtwF+1SRsAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAMDwB8sZOU1Y8UagAAAAAElFTkSuQmCC";


        //Element referencie pre scroll na koniec zoznamu
        private ElementReference _scrollContainer;
    }
}
