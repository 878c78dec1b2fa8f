/*
 * Sets up a Tempod30 variant with device ID 218, its own picture and a -200 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod200X : Tempod30
    {
        public Tempod200X()
            : base()
        {
            DeviceName = Model = "Tempod 200X";
            ProductName = this.DeviceName;
            DeviceID = 218;
            this.PIProdPic = Properties.Resources.Tempod_200X;
            // The display text is separate from the numeric limits below, so keep them matching.
            this.PITemperatureMeasurementRange = "-200°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -200;
        }
    }
}
