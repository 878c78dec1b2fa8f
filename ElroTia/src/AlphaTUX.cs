/*
 * A Tempod30 model whose only changes from the base defaults are its name, model id, picture and
 * temperature range.
 */
using System;

namespace ElroTia
{
    [Serializable]
    public class AlphaTUX : Tempod30
    {
        public AlphaTUX()
            : base()
        {
            // TUX has the widest range of all models, -200 up to 250.
            DeviceName = Model = "Alpha TUX";
            ProductName = this.DeviceName;
            DeviceID = 309;
            this.PIProdPic = Properties.Resources.Alpha_TUX;
            this.PITemperatureMeasurementRange = "-200°C to +250°C";
            // These limits repeat the range text as numbers; change both together.
            this.PITemperatureMaxMeasurement = 250;
            this.PITemperatureMinMeasurement = -200;
        }
    }
}
