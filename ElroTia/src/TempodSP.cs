/*
 * Newer Tempod SP record: the Tempod30 constructor runs first, then this replaces name, id 212,
 * picture and memory and turns multiple alarms off, keeping the base's new-status flag and alarm
 * delay.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class TempodSP : Tempod30
    {
        public TempodSP()
            : base()
        {
            DeviceName = Model = "Tempod SP";
            ProductName = this.DeviceName;
            DeviceID = 212;
            this.PIProdPic = Properties.Resources.D_Tempod_SP;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            PIMemory = 7200;
            MutiAlarmEnable = false;
        }
    }
}
