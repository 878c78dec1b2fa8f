/*
 * Sets up a Tempod30 variant with device ID 205, its own picture and a -20 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod20B : Tempod30
    {
        /// <summary>
        /// Calls the Tempod30 constructor first, and the body then sets this model's name, ID,
        /// picture and range.
        /// </summary>
        public Tempod20B()
            : base()
        {
            DeviceName = Model = "Tempod 20B";
            ProductName = this.DeviceName;
            DeviceID = 205;
            this.PIProdPic = Properties.Resources.Tempod_20B;
            this.PITemperatureMeasurementRange = "-20°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -20;
        }
    }
}
