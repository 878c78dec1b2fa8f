/*
 * A Tempod30 model that differs from AlphaT30 only in name, model id, picture and a lower limit of
 * -50.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class AlphaT50X : Tempod30
    {
        public AlphaT50X()
            : base()
        {
            DeviceName = Model = "Alpha T50X";
            ProductName = this.DeviceName;
            // Each Alpha model class in these files sets its own model id.
            DeviceID = 308;
            this.PIProdPic = Properties.Resources.Alpha_T50X;
            this.PITemperatureMeasurementRange = "-50°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -50;
        }
    }
}
