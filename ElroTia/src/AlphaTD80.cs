/*
 * A Tempod30 model reaching -80 °C whose memory is set to 14400 readings rather than left at the
 * base value.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class AlphaTD80 : Tempod30
    {
        public AlphaTD80()
            : base()
        {
            DeviceName = Model = "Alpha TD80";
            ProductName = this.DeviceName;
            DeviceID = 305;
            this.PIProdPic = Properties.Resources.Alpha_TD80;
            this.PITemperatureMeasurementRange = "-80°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -80;
            // PIMemory counts readings.
            PIMemory = 14400;
        }
    }
}
