/*
 * Version names and dates of the service and its interface, held by RunTimeData and kept across
 * Clear.
 */
using System;

namespace SmartDisplay.Shared.AppEngine.AppEngineClasses
{
	public class ServiceVersionInfo
	{
		public string OBERONVersion { get; set; }

		public DateTime OBERONVersionDate { get; set; }

		public string InterfaceVersion { get; set; }

		public DateTime InterfaceDateChange { get; set; }
	}
}
