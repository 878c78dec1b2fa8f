/*
 * A temperature and humidity model: a -30 to 70 °C range, 14400 readings, humidity limits from 0
 * to 100, and multiple alarm levels turned off.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class AlphaTH30 : Tempod30
    {
        public AlphaTH30()
            : base()
        {
            DeviceName = Model = "Alpha TH30";
            ProductName = this.DeviceName;
            DeviceID = 307;
            this.PIProdPic = Properties.Resources.Alpha_TH30;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            PIMemory = 14400;
            // Turned off, so only high/low alarms are offered for this model.
            MutiAlarmEnable = false;
            // Humidity on channel 2.
            IsHumidity = true;
            this.PIHumidityMaxMeasurement = 100;
            this.PIHumidityMinMeasurement = 0;
        }
    }
}
