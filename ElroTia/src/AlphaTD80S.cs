/*
 * Built like AlphaTD80, with the same -80 to 70 range and 14400 readings, but with its own name,
 * model id and picture.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class AlphaTD80S : Tempod30
    {
        public AlphaTD80S()
            : base()
        {
            DeviceName = Model = "Alpha TD80S";
            ProductName = this.DeviceName;
            // Distinct from AlphaTD80's 305.
            DeviceID = 310;
            this.PIProdPic = Properties.Resources.Alpha_TD80S;
            this.PITemperatureMeasurementRange = "-80°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -80;
            PIMemory = 14400;
        }
    }
}
