// Stand-in for the logger's USB HID driver (DordarelLibHid): the driver interface the logger library talks to.
// The real driver talks to a USB logger; this one answers from a simulated logger's memory (LoggerMemory).
using System;

namespace DordarelLibHid
{
    /// <summary>
    /// One logger driver: connect, the logger's identity and memory, its settings, the password exchange,
    /// calibration and the firmware write.
    /// </summary>
    public interface IDevice
    {
        /// <summary>Opens the logger and reads its identity and memory; true on success.</summary>
        bool connectDevice(bool readAll);
        bool disconnectDevice();

        /// <summary>The recorded readings as 4-byte records (ElroTia.PointKeyValue's format); null until read.</summary>
        byte[] Data { get; }
        /// <summary>Progress of the current long job (0..100).</summary>
        double Schedule { get; }
        bool isUpdateFirmwareCompleted { get; }
        /// <summary>Writes a firmware image in the background; progress in Schedule.</summary>
        void UpdateFirmware(byte[] bins);

        string QModel { get; }
        string SerialNumber { get; }
        int DataPoints { get; }
        int Battery { get; }
        int RunStatus { get; }
        string FirmwareVersion { get; }
        DateTime CalibrationDate { get; }
        int CalibrationValidPeriod { get; }
        bool IsOpenCalibration { get; }
        bool IsOriginalCalibration { get; }

        /// <summary>The logger's settings, alarm settings and recorded readings as read at connect.</summary>
        LoggerMemory Memory { get; }
        /// <summary>Writes new settings and alarm limits to the logger; true on success.</summary>
        bool WriteSettings(LoggerMemory settings);

        /// <summary>Asks the logger for a random challenge (hex text).</summary>
        string GetRandomNum();
        /// <summary>Sends the key computed from the device password and the challenge; true when the logger accepts it.</summary>
        bool CheckKey(string key);

        /// <summary>Writes the calibration date and its valid period in days.</summary>
        bool SetCalibrationDate(DateTime calibrationDate, int validDays);
        /// <summary>Opens or closes the logger's calibration mode.</summary>
        bool SetCalibration(bool open);
    }
}
