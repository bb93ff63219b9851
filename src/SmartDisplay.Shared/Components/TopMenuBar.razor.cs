/*
 * Header bar parameters: a caption, an optional back button with its click callback, and a slot
 * for right-side icons.
 */
using Microsoft.AspNetCore.Components;

namespace SmartDisplay.Shared.Components
{
	public partial class TopMenuBar
	{
		[Parameter]
		public bool ShowBackButton { get; set; }

		[Parameter]
		public string? Caption { get; set; }

		[Parameter]
		public RenderFragment? RightIcons { get; set; }

		[Parameter]
		public EventCallback OnBackClicked { get; set; }
	}
}
