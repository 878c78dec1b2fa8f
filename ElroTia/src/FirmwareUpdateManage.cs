/*
 * Runs a firmware update for packages whose header device code contains "0205", through a
 * Tempod30Device. One method switches the device into bootload mode. The other writes the image,
 * checks the verify result, and then leaves bootload mode. Each method creates its own
 * Tempod30Device, so the two calls share no device state.
 */
using System;
using System.Timers;

using DordarelLibHid;

namespace ElroTia
{
	public class FirmwareUpdateManage
	{
		public Boolean DeviceIntoBootload(FrimwareObject obj)
		{
			if (obj.firmwareVer.DeviceCode.Contains("0205"))
			{
				Tempod30Device d = new Tempod30Device();
				return d.ChangeDeviceIntoBootload();
			}
			else
			{
				return false;
			}
		}

		public Boolean DeviceUpdateWrite(FrimwareObject obj)
		{
			if (obj.firmwareVer.DeviceCode.Contains("0205"))
			{
				Tempod30Device d = new Tempod30Device();
				d.SetFirmwareValue(obj.FirmwareBins);
				int result = 0;
				result = d.VerifyFirmware();
					// Any verify result other than 1 returns false before ChangeDeviceOutBootload
					// is called.
					if (result!=1)
				{
					return false;
				}
				return d.ChangeDeviceOutBootload();
			}
			else
			{
				return false;
			}
		}
	}
}
