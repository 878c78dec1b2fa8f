/*
 * Describes the ITAG4 model: the Tempod30 behaviour with this model's identity, picture, measuring
 * range and memory size.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class ITAG4 : Tempod30
    {
        public ITAG4()
            : base()
        {
            DeviceName = Model = "ITAG4";
            ProductName = this.DeviceName;
            // Must stay DeviceType.ITAG4 (105), the id kept in the database.
            DeviceID = 105;
            this.PIProdPic = Properties.Resources.ITAG4;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            PIMemory = 7200;
            MutiAlarmEnable = false;
        }
    }
}
