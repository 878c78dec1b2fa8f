using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DordarelLibHid;
using ElroTia;
using Newtonsoft.Json;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// A logger plugged in: the simulated logger's memory written to a new JSON file (LoggerMemory.FilePath),
    /// and the record read from it as the program reads it (MainWindowViewModel.AutoConnectDevice). Disposing
    /// unplugs it (the file is deleted).
    /// </summary>
    internal sealed class SimulatedLogger : IDisposable
    {
        public static readonly DateTime Start = new DateTime(2026, 11, 20, 8, 0, 0, DateTimeKind.Utc);

        private readonly string file;

        public SimulatedLogger()
        {
            ObjectManage.DeviceNew = null;
            file = Path.Combine(Path.GetTempPath(), "TempCentreTests", "logger-" + Guid.NewGuid().ToString("N") + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            LoggerMemory.FilePath = file;
        }

        public void Dispose()
        {
            ObjectManage.DeviceNew = null;
            try { File.Delete(file); } catch (IOException) { }
        }

        /// <summary>A stopped Tempod 30 with a high/low alarm (8.0 / 2.0, no delay) and the given readings, one a minute from Start.</summary>
        public static LoggerMemory Tempod30(params double[] readings)
        {
            return new LoggerMemory
            {
                VID = "1003", PID = "517", QModel = "0215", SerialNumber = "T30A0012345", FirmwareVersion = "V1.6", Battery = 85,
                RunStatus = 5, StopReason = 1, ConfigureTime = Start.AddMinutes(-5), LoggingStart = Start,
                TripNumber = "TRIP-1", Description = "cold chain", LogInterval = 60, StartMode = 0, RunMode = 1, TempUnit = "C",
                CH1AlarmMode = 1,
                Alarms = new List<AlarmLevel>
                {
                    new AlarmLevel { Level = "High", Limit = 8.0, Delay = 0, Type = 0 },
                    new AlarmLevel { Level = "Low", Limit = 2.0, Delay = 0, Type = 0 },
                },
                Readings = readings.ToList(),
            };
        }

        /// <summary>Writes the logger's memory.</summary>
        public void Plug(LoggerMemory memory)
        {
            File.WriteAllText(file, JsonConvert.SerializeObject(memory));
        }

        /// <summary>The logger's memory as it is now (after the program wrote to it).</summary>
        public LoggerMemory Memory()
        {
            return JsonConvert.DeserializeObject<LoggerMemory>(File.ReadAllText(file));
        }

        /// <summary>The steps of MainWindowViewModel.AutoConnectDevice: find the logger, name its model, read the record.</summary>
        public ISuperDevice Read()
        {
            Assert.True(ObjectManage.ExistDevice());
            ConnectedInfo info = ObjectManage.GetConnectedInfoFromDevice(true);
            Assert.NotNull(info);
            ISuperDevice device = ObjectManage.GetDeviceInstance(info.deviceType);
            Assert.NotNull(device);
            Assert.True(device.Connect((int)info.deviceType));
            return device;
        }
    }
}
