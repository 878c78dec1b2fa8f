/*
 * Sets up a Tempod30 variant with device ID 213, its own picture and a -100 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod90S : Tempod30
    {
        public Tempod90S()
            : base()
        {
            DeviceName = Model = "Tempod 90S";
            ProductName = this.DeviceName;
            DeviceID = 213;
            this.PIProdPic = Properties.Resources.Tempod_90S;
            // This is the same -100 to +70 °C range as Tempod100X, with a different ID and
            // picture.
            this.PITemperatureMeasurementRange = "-100°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -100;
        }
    }
}
