using System;

namespace ElroTia
{
    /// <summary>
    /// Tempod S1 and the older Tempod SP (models 0210 and 0211, old status table), which share this
    /// handler; the id picks which of them the record is. The newer Tempod SP is TempodSP.
    /// </summary>
    [Serializable]
    public class TempodS : Tempod30
    {
        public TempodS()
            : this(210)
        {
        }

        /// <param name="deviceId">210 Tempod S1, 211 Tempod SP.</param>
        public TempodS(int deviceId)
            : base()
        {
            if (deviceId == 211)
            {
                DeviceName = Model = "Tempod SP";
                this.PIProdPic = Properties.Resources.D_Tempod_SP;
            }
            else
            {
                deviceId = 210;
                DeviceName = Model = "Tempod S1";
                this.PIProdPic = Properties.Resources.D_Tempod_S1;
            }
            ProductName = this.DeviceName;
            DeviceID = deviceId;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            IsNewDevice = false;
            PIMemory = 7200;
            MutiAlarmEnable = false;
            MaxAlarmDelay = 36000;
        }
    }
}
