/*
 * Code-behind for the summary panel; on each resize it shows or hides the horizontal scroll bar of
 * the ScrollViewer that directly holds OverView.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using TempCentre.BLL;


namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Summary Control - This hosts the UI for Summary
    /// </summary>
    public partial class Summary : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Summary()
        {
            

            InitializeComponent();
        }

        private void UC_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollViewer obj = OverView.Parent as ScrollViewer;
            // The test is strictly greater than 980: a new width of 1000 hides the bar, while
            // exactly 980 falls to Auto and shows it when content overflows.
            if (e.NewSize.Width > 980)
            {
                obj.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
            else
            {
                obj.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;

            }    
        }
    }
}
