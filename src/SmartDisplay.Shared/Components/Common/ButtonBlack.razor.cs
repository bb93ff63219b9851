/*
 * Button component parameters: a caption that defaults to "Click Me" and a click callback for the
 * parent.
 */
using Microsoft.AspNetCore.Components;

namespace SmartDisplay.Shared.Components.Common
{
	public partial class ButtonBlack : ComponentBase
	{
		[Parameter]
		public string Text { get; set; } = "Click Me";

		[Parameter]
		public EventCallback OnClick { get; set; }
	}
}
