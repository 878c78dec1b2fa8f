using System;

namespace ElroTia
{
    /// <summary>
    /// The older Tempods (M1, MP, MP-X, MP-1: models 0200 to 0204, old status table), which share this
    /// handler; the id picks which of them the record is.
    /// </summary>
    [Serializable]
    public class Tempod : Tempod30
    {
        public Tempod()
            : this(202)
        {
        }

        /// <param name="deviceId">200 Tempod M1, 202 Tempod MP, 203 Tempod MP-X, 204 Tempod MP-1.</param>
        public Tempod(int deviceId)
            : base()
        {
            switch (deviceId)
            {
                case 200:
                    DeviceName = Model = "Tempod M1";
                    this.PIProdPic = Properties.Resources.D_Tempod_M1;
                    MutiAlarmEnable = false;
                    break;
                case 203:
                    DeviceName = Model = "Tempod MP-X";
                    this.PIProdPic = Properties.Resources.Tempod_MP_X;
                    break;
                case 204:
                    DeviceName = Model = "Tempod MP-1";
                    this.PIProdPic = Properties.Resources.D_Tempod_MP;
                    break;
                default:
                    deviceId = 202;
                    DeviceName = Model = "Tempod MP";
                    this.PIProdPic = Properties.Resources.D_Tempod_MP;
                    break;
            }
            ProductName = this.DeviceName;
            DeviceID = deviceId;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
            IsNewDevice = false;
            MaxAlarmDelay = 36000;
        }
    }
}
