// Stand-in for the logger's USB HID driver (UsbLibrary): device lookup and the Windows device-notification types.
// There is no real USB here: the one logger is the simulated one in LoggerMemory.FilePath.
using System;
using System.Runtime.InteropServices;
using DordarelLibHid;

namespace UsbLibrary
{
    /// <summary>A USB HID device handle; here it holds nothing.</summary>
    public class HIDDevice : IDisposable
    {
        public void Dispose() { }

        /// <summary>
        /// True when the device path (e.g. @"\\?\HID#VID_03EB&amp;PID_0205#...") contains "vid_XXXX&amp;pid_YYYY" (any case) with
        /// the simulated logger's VID and PID in 4-digit hex; taken from the logger file, or the defaults (1003, 517) without one.
        /// </summary>
        public static bool IsTheDevice(string devicePath)
        {
            if (devicePath == null) return false;
            LoggerMemory m = LoggerFile.Load() ?? new LoggerMemory();
            if (!int.TryParse(m.VID, out int vid) || !int.TryParse(m.PID, out int pid)) return false;
            return devicePath.ToLowerInvariant().Contains($"vid_{vid:x4}&pid_{pid:x4}");
        }

        /// <summary>True for an HID device path (contains "hid", any case) that is not the simulated logger.</summary>
        public static bool IsNewDevice(string devicePath)
        {
            if (devicePath == null) return false;
            return devicePath.IndexOf("hid", StringComparison.OrdinalIgnoreCase) >= 0 && !IsTheDevice(devicePath);
        }
    }

    /// <summary>The logger found on USB, with its IDs as decimal text (e.g. VID "1003", PID "517").</summary>
    public class SpecifiedDevice : HIDDevice
    {
        public string DeviceVID { get; private set; }
        public string DevicePID { get; private set; }

        /// <summary>The simulated logger when its file exists and is readable, else null.</summary>
        public static SpecifiedDevice FindSpecifiedDevice()
        {
            LoggerMemory m = LoggerFile.Load();
            if (m == null) return null;
            return new SpecifiedDevice { DeviceVID = m.VID, DevicePID = m.PID };
        }
    }

    /// <summary>The parts of the Win32 device-notification API the program uses.</summary>
    public class Win32Usb
    {
        public const int DBT_DEVTYP_DEVICEINTERFACE = 0x05;

        /// <summary>DEV_BROADCAST_HDR.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DeviceBroadcastHDR
        {
            public int Size;
            public int DeviceType;
            public int Reserved;
        }

        /// <summary>DEV_BROADCAST_DEVICEINTERFACE (Unicode).</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class DeviceBroadcastInterface
        {
            public int Size;
            public int DeviceType;
            public int Reserved;
            public Guid ClassGuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Name;
        }

        /// <summary>Registers nothing on this stand-in; returns a non-zero handle.</summary>
        public static IntPtr RegisterDeviceNotification(IntPtr hwnd, DeviceBroadcastInterface oInterface, uint nFlags) => new IntPtr(1);

        /// <summary>Nothing to unregister on this stand-in; returns true.</summary>
        public static bool UnregisterDeviceNotification(IntPtr hHandle) => true;
    }
}
