/*
 * Describes the ITAG4 TH model, which records temperature and humidity: the Tempod30 behaviour
 * with its own identity, picture, ranges and memory.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class ITAG4TH : Tempod30
    {
        public ITAG4TH()
            : base()
        {
            DeviceName = Model = "ITAG4 TH";
            ProductName = this.DeviceName;
            DeviceID = 106;
            this.PIProdPic = Properties.Resources.ITAG4TH;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            PIMemory = 14400;
            MutiAlarmEnable = false;
            // Humidity on channel 2.
            IsHumidity = true;
            // Humidity alarm limits must lie within 0 to 100 percent, or SendSetting writes
            // nothing.
            this.PIHumidityMaxMeasurement = 100;
            this.PIHumidityMinMeasurement = 0;
        }
    }
}
