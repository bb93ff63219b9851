/*
 * Service that keeps the Blazor NavigationManager passed to its constructor and exposes no other
 * members.
 */
using Microsoft.AspNetCore.Components;

namespace SmartDisplay.Shared.Services
{
	public class NavigationService
	{
		private readonly NavigationManager _navigationManager;

		public NavigationService(NavigationManager navigationManager)
		{
			_navigationManager = navigationManager;
		}


	}
}
