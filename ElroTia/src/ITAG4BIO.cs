/*
 * Describes the ITAG4 BIO model: the Tempod30 behaviour with its own identity, picture, measuring
 * range and memory.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class ITAG4BIO : Tempod30
    {
        public ITAG4BIO()
            : base()
        {
            DeviceName = Model = "ITAG4 BIO";
            ProductName = this.DeviceName;
            DeviceID = 107;
            this.PIProdPic = Properties.Resources.ITAG4Bio;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            // Readings the memory holds; twice the ITAG4's 7200.
            PIMemory = 14400;
        }
    }
}
