/*
 * Describes the ITAG4 SP model: the Tempod30 behaviour with its own identity, picture, measuring
 * range and memory, and only high/low alarms.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class ITAG4SP : Tempod30
    {
        public ITAG4SP()
            : base()
        {
            DeviceName = Model = "ITAG4 SP";
            ProductName = this.DeviceName;
            DeviceID = 108;
            this.PIProdPic = Properties.Resources.ITAG4_SP;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            // Readings the logger's memory holds.
            PIMemory = 10080;
            MutiAlarmEnable = false;
        }
    }
}
