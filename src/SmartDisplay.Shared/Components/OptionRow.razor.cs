/*
 * Row component for one MenuItem that forwards a click on the row, and a change of its switch, to
 * the parent's callbacks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using SmartDisplay.Helpers.MenuItem;
using System;
using System.Threading.Tasks;

namespace SmartDisplay.Shared.Components;

public partial class OptionRow : ComponentBase
{

	[Parameter]
	public MenuItem Item { get; set; } = new MenuItem(); // Ensure Item is initialized

	[Parameter] public EventCallback<MenuItem> OnItemClickedCallback { get; set; }
	[Parameter] public EventCallback<MenuItem> OnSwitchToggledCallback { get; set; }

	private async Task OnItemClicked()
	{
		await OnItemClickedCallback.InvokeAsync(Item);
	}

	private async Task OnSwitchToggled(ChangeEventArgs e)
	{

		// A change event with no value is ignored. Otherwise the value is read as a bool and
		// written into Item before the parent's callback receives that same Item.
		if (e.Value == null)
			return;

		Item.SwitchCheckedBool = (bool)e.Value;
		await OnSwitchToggledCallback.InvokeAsync(Item);
	}
}
