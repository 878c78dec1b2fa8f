using System;

namespace ElroTia
{
    [Serializable]
    public class ITAG3 : Tempod30
    {
        public ITAG3()
            : base()
        {
            // Newer ITAG3 firmware (model 0104, new status table); the older ITAG3 is handled by ITAGPDF.
            DeviceName = Model = "ITAG3";
            ProductName = this.DeviceName;
            DeviceID = 104;
            this.PIProdPic = Properties.Resources.D_ITAG3;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            PIMemory = 7200;
            MutiAlarmEnable = false;
        }
    }
}
