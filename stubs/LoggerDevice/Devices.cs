// Stand-in for the logger's USB HID driver (DordarelLibHid): one driver class per logger model, all the simulated logger.
namespace DordarelLibHid
{
    public class AlphaTD80Device : SimulatedDevice { }
    public class AlphaTH30Device : SimulatedDevice { }
    public class AlphaT30Device : SimulatedDevice { }
    public class AlphaTUXDevice : SimulatedDevice { }
    public class ITAG3Device : SimulatedDevice { }
    public class ITAG4Device : SimulatedDevice { }
    public class ITAG4THDevice : SimulatedDevice { }
    public class ITAG4BIODevice : SimulatedDevice { }
    public class ITAG4SPDevice : SimulatedDevice { }
    public class TempodSpDevice : SimulatedDevice { }
    /// <summary>The bootloader (PID 45063); the program shows its status as "Bootload".</summary>
    public class FakeDevice : SimulatedDevice { }
    public class DevicePDF : SimulatedDevice { }

    /// <summary>Tempod 30, plus the bootloader steps FirmwareUpdateManage runs on a fresh instance.</summary>
    public class Tempod30Device : SimulatedDevice
    {
        /// <summary>True when the logger file exists.</summary>
        public bool ChangeDeviceIntoBootload() => System.IO.File.Exists(LoggerMemory.FilePath);

        /// <summary>Keeps the firmware image for VerifyFirmware.</summary>
        public void SetFirmwareValue(byte[] bins) => firmware = bins;

        /// <summary>1 when a non-empty image was set, else 0.</summary>
        public int VerifyFirmware() => firmware != null && firmware.Length > 0 ? 1 : 0;

        /// <summary>True when the logger file exists.</summary>
        public bool ChangeDeviceOutBootload() => System.IO.File.Exists(LoggerMemory.FilePath);
    }
}
