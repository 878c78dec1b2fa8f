using System;

namespace ElroTia
{
    [Serializable]
    public class ITAG3Pro : Tempod30
    {
        public ITAG3Pro()
            : base()
        {
            // Newer ITAG3 Pro firmware (model 0103, new status table); the older one is handled by ITAGPDF.
            DeviceName = Model = "ITAG3 Pro";
            ProductName = this.DeviceName;
            DeviceID = 103;
            this.PIProdPic = Properties.Resources.D_ITAG3Pro;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            PIMemory = 7200;
            MutiAlarmEnable = false;
        }
    }
}
