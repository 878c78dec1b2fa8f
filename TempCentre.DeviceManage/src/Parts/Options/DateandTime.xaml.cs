using System.Windows;
using System.Windows.Controls;


namespace TempCentre.DeviceManage.Parts.Options
{
    /// <summary>
    /// DateAndTime Control - This hosts the UI for the date and time format
    /// </summary>
    public partial class DateAndTime : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DateAndTime()
        {
            // ComboFormat is created here with no items; the markup supplies none.
            InitializeComponent();

           
        }
    }
}
