/*
 * Sets up a Tempod30 variant with device ID 217, its own picture and a -100 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod100X : Tempod30
    {
        public Tempod100X()
            : base()
        {
            // Runs after the Tempod30 constructor, so these values replace any that it assigned.
            DeviceName = Model = "Tempod 100X";
            ProductName = this.DeviceName;
            DeviceID = 217;
            this.PIProdPic = Properties.Resources.Tempod_100X;
            this.PITemperatureMeasurementRange = "-100°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -100;
        }
    }
}
