using System;

namespace ElroTia
{
    [Serializable]
    public class ELogTI : Tempod30
    {
        public ELogTI()
            : base()
        {
            // Also the handler of the Elog TE (model 0300, id 300); Connect takes the id from the logger.
            DeviceName = Model = "Elog TI";
            ProductName = this.DeviceName;
            DeviceID = 301;
            this.PIProdPic = Properties.Resources.D_Tempod_SP;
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
