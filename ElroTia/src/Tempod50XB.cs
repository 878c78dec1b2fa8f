/*
 * Sets up a Tempod30 variant with device ID 206, its own picture and a -50 to +70 °C range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class Tempod50XB : Tempod30
    {
        public Tempod50XB()
            : base()
        {
            DeviceName = Model = "Tempod 50XB";
            ProductName = this.DeviceName;
            DeviceID = 206;
            this.PIProdPic = Properties.Resources.Tempod_50XB;
            // This text must agree with the max of 70 and the min of -50 set next.
            this.PITemperatureMeasurementRange = "-50°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -50;
        }
    }
}
