/*
 * Drop-down selector that lets a parent supply Items and a Value. ToggleDropdown opens or closes
 * the list. Picking an item stores it in Value, closes the list and reports it through
 * ValueChanged, which suits two-way binding on Value. Hover highlighting is tracked on its own in
 * HighlightedItem, and the highlight handlers re-render at once.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SmartDisplay.Shared.Components.Common
{
	public partial class ExaSelect
	{
		[Parameter]
		public string Label { get; set; } = string.Empty;

		[Parameter]
		public string Value { get; set; } = string.Empty;

		[Parameter]
		public EventCallback<string> ValueChanged { get; set; }

		[Parameter]
		public IEnumerable<string> Items { get; set; } = Enumerable.Empty<string>();

		private bool IsDropdownOpen { get; set; } = false;
		private string? HighlightedItem { get; set; } = null;

		private void ToggleDropdown()
		{
			IsDropdownOpen = !IsDropdownOpen;
			StateHasChanged();
		}

		private async Task SelectItem(string item)
		{
			// Value is set and the list closed before the parent is told, so this component
			// already holds the new choice while the callback runs.
			Value = item;
			IsDropdownOpen = false;
			await ValueChanged.InvokeAsync(item); // Notifica o valor ao componente pai
			Console.WriteLine($"Selected: {item}");
		}

		private void HighlightItem(string item)
		{
			HighlightedItem = item;
			StateHasChanged();
		}

		private void UnhighlightItem()
		{
			HighlightedItem = null;
			StateHasChanged();
		}
	}
}
