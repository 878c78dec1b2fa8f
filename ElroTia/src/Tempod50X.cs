/*
 * Sets up a Tempod30 variant with device ID 216, its own picture and a -50 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod50X : Tempod30
    {
        public Tempod50X()
            : base()
        {
            // The chained assignment sets Model first, then DeviceName, and ProductName copies
            // DeviceName.
            DeviceName = Model = "Tempod 50X";
            ProductName = this.DeviceName;
			DeviceID = 216;
            this.PIProdPic = Properties.Resources.Tempod_50X;
            this.PITemperatureMeasurementRange = "-50°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -50;
        }
    }
}
