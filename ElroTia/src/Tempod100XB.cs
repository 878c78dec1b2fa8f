/*
 * Sets up a Tempod30 variant with device ID 207, its own picture and a -100 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod100XB : Tempod30
    {
        public Tempod100XB()
            : base()
        {
            // Model and DeviceName share this string, and ProductName copies DeviceName, so it
            // must come after.
            DeviceName = Model = "Tempod 100XB";
            ProductName = this.DeviceName;
            DeviceID = 207;
            this.PIProdPic = Properties.Resources.Tempod_100XB;
            this.PITemperatureMeasurementRange = "-100°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -100;
        }
    }
}
