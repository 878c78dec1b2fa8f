using System.Windows.Controls.Primitives;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// The record screen's drop-down panels (the record list and the view-options filter): a plain
    /// popup that the screen opens and shuts through IsOpen and whose named content it looks up
    /// with FindName.
    /// </summary>
    public class PopupEx : Popup
    {
    }
}
