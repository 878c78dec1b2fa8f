using System;

namespace ElroTia
{
    /// <summary>
    /// 校准: the calibration settings a logger model with calibration support (ConnectedInfo.IsCalibration)
    /// writes to the logger plugged in. Each method is false when no logger answers.
    /// </summary>
    public interface IShowDevice
    {
        /// <summary>Writes the date of the last calibration and how many days it stays valid (365 or 730).</summary>
        bool CalibrationReminder(DateTime calDate, int validDays);

        /// <summary>Puts the logger into calibration mode.</summary>
        bool OpenCalibration();

        /// <summary>Takes the logger out of calibration mode.</summary>
        bool CloseCalibration();
    }
}
