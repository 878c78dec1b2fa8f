using System;

namespace ElroTia
{
    /// <summary>
    /// ITAG-PDF, and the older ITAG3 and ITAG3 Pro (models 0100 to 0102, old status table), which share this
    /// handler; the id picks which of them the record is.
    /// </summary>
    [Serializable]
    public class ITAGPDF : Tempod30
    {
        public ITAGPDF()
            : this(100)
        {
        }

        /// <param name="deviceId">100 ITAG-PDF, 101 ITAG3, 102 ITAG3 Pro.</param>
        public ITAGPDF(int deviceId)
            : base()
        {
            switch (deviceId)
            {
                case 101:
                    DeviceName = Model = "ITAG3";
                    this.PIProdPic = Properties.Resources.D_ITAG3;
                    PIMemory = 7200;
                    break;
                case 102:
                    DeviceName = Model = "ITAG3 Pro";
                    this.PIProdPic = Properties.Resources.D_ITAG3Pro;
                    PIMemory = 7200;
                    break;
                default:
                    deviceId = 100;
                    DeviceName = Model = "ITAG-PDF";
                    this.PIProdPic = Properties.Resources.D_ITAG3Pro;
                    PIMemory = 3600;
                    break;
            }
            ProductName = this.DeviceName;
            DeviceID = deviceId;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            IsNewDevice = false;
            MutiAlarmEnable = false;
        }
    }
}
