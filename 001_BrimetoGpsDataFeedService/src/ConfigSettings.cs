using System;
using Brimeto.GpsDataFeedService;
using Brimeto.GpsDataFeedService.Util;

using Microsoft.Win32;

namespace Brimeto.GpsDataFeedService
{
	class ConfigSettings
	{
		public enum DeviceTypes { iLM3100 = 1, iLM4500 = 2 };                   // Device Type
		public static DeviceTypes DeviceType = DeviceTypes.iLM3100;

		public static string ServerAddress = null;                                // iWM address, when set

		public static string PIPE_NAME = "BrimetoPipe";            // Named Pipe Pipe

		//Defines the constants
		public const int MAXVPORTS = 5;

		//Reads the Registry at the root HKEY_LOCAL_MACHINE
		private const string localMachineRoot = "HKEY_LOCAL_MACHINE";

		// Registry key for application registry parameters
		private const string REGsubkey = @"software\Brimeto\GpsDataFeedService";
		private const string Regkeyname = localMachineRoot + @"\" + REGsubkey;

		private const string RegDeviceType = "DeviceType";
		private const string RegServerAddress = "ServerAddress";
		////If the value in the subkey does not exist, loads up the default value
		public static void LoadDefaultValues()
		{
			Object o = Registry.GetValue(Regkeyname, RegDeviceType, null);
			if (o == null)
			{
				Registry.SetValue(Regkeyname, RegDeviceType, "3100");
			}

			string str = Convert.ToString(Registry.GetValue(Regkeyname, RegDeviceType, null));

			if (str.Trim() == "3100")
			{
				DeviceType = DeviceTypes.iLM3100;
			}
			else if (str.Trim() == "4500")
			{
				DeviceType = DeviceTypes.iLM4500;
			}

			ServerAddress = (string)Registry.GetValue(Regkeyname, RegServerAddress, null);

		}

		public static void ReadFromFile()
		{
		}

		public static void WrtieToFile()
		{
		}
	}
}
