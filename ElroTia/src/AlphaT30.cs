/*
 * A logger model that keeps every Tempod30 default except its name, model id, picture and
 * temperature range.
 */
using System;

namespace ElroTia
{
    /// <summary>
    /// Utils.SerializeToBinary uses BinaryFormatter, which rejects types without this attribute.
    /// </summary>
    [Serializable]
    public class AlphaT30 : Tempod30
    {
        public AlphaT30()
            : base()
        {
            DeviceName = Model = "Alpha T30";
            ProductName = this.DeviceName;
            DeviceID = 306;
            this.PIProdPic = Properties.Resources.Alpha_T30;
            this.PITemperatureMeasurementRange = "-30°C to +70°C";
            this.PITemperatureMaxMeasurement = 70;
            this.PITemperatureMinMeasurement = -30;
        }
    }
}
