/*
 * Sets up a Tempod30 variant with device ID 208, its own picture and a -200 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod200XB : Tempod30
    {
        public Tempod200XB()
            : base()
        {
            DeviceName = Model = "Tempod 200XB";
            ProductName = this.DeviceName;
            DeviceID = 208;
            this.PIProdPic = Properties.Resources.Tempod_200XB;
            this.PITemperatureMeasurementRange = "-200°C to +70°C";
            // The limits 70 and -200 repeat the range text as numbers, so change both together.
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -200;
        }
    }
}
