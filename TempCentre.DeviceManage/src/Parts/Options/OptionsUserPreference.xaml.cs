using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using TempCentre.BLL;

namespace TempCentre.DeviceManage.Parts.Options
{
    /// <summary>
    /// OptionsUserPreference Control - This hosts the UI for user preferences
    /// </summary>
    public partial class OptionsUserPreference : UserControl
    {
        public OptionsUserPreference()
        {     
            // Both radio buttons share the TemperatureUnit group, so checking one unchecks the
            // other.
            InitializeComponent();
        }
    }
}
