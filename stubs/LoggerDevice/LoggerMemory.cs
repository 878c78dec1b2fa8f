// Stand-in for the logger's USB HID driver (DordarelLibHid): what a simulated logger holds in its memory.
// It is loaded from a small JSON file (FilePath, a setting) and written back when the program changes it.
using System;
using System.Collections.Generic;

namespace DordarelLibHid
{
    /// <summary>
    /// A logger's memory: identity, state, settings, alarm limits and recorded readings.
    /// </summary>
    public class LoggerMemory
    {
        /// <summary>The simulated logger's data file; no file means no logger is plugged in.</summary>
        public static string FilePath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "logger.json");

        // Identity
        public string VID { get; set; } = "1003";
        public string PID { get; set; } = "517";
        public string QModel { get; set; } = "0215";
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public int Battery { get; set; }
        public DateTime CalibrationDate { get; set; }
        public int CalibrationValidPeriod { get; set; }
        public bool IsOpenCalibration { get; set; }
        public bool IsOriginalCalibration { get; set; } = true;

        // State
        public int RunStatus { get; set; }
        public int StopReason { get; set; }
        public DateTime ConfigureTime { get; set; }
        /// <summary>Time of the first reading (UTC).</summary>
        public DateTime LoggingStart { get; set; }

        // Settings
        public string TripNumber { get; set; }
        public string Description { get; set; } = "";
        public int LogInterval { get; set; } = 60;
        public int StartDelay { get; set; }
        /// <summary>0 manual start, 1 auto start, 2 temperature start.</summary>
        public int StartMode { get; set; }
        /// <summary>1 stop when full, 2 loop (overwrite).</summary>
        public int RunMode { get; set; } = 1;
        public int RepeatStart { get; set; }
        public int DisableButtonStop { get; set; }
        public string TempUnit { get; set; } = "C";
        public string Language { get; set; } = "00";
        public string PDFReportTitle { get; set; } = "";
        /// <summary>Access key (the six characters as typed); "FFFFFFFFFFFFFFFF" means none.</summary>
        public string Ciphertext { get; set; } = "FFFFFFFFFFFFFFFF";

        // Alarms (CH1, temperature): 0 off, 1 high/low, 2 multiple levels
        public int CH1AlarmMode { get; set; }
        public List<AlarmLevel> Alarms { get; set; } = new List<AlarmLevel>();
        // CH2 (humidity), for models that have it
        public int CH2AlarmMode { get; set; }
        public List<AlarmLevel> HumidityAlarms { get; set; } = new List<AlarmLevel>();

        /// <summary>Recorded temperatures, in TempUnit, one per LogInterval from LoggingStart.</summary>
        public List<double> Readings { get; set; } = new List<double>();
        /// <summary>Recorded humidities (%RH), for models that have them.</summary>
        public List<double> HumidityReadings { get; set; } = new List<double>();
    }

    /// <summary>
    /// One alarm limit: the level (High, Low, A1..A5, L3), the limit, the delay in seconds and the type (0 single, 1 cumulative).
    /// </summary>
    public class AlarmLevel
    {
        public string Level { get; set; }
        public double Limit { get; set; }
        public int Delay { get; set; }
        public int Type { get; set; }
    }
}
