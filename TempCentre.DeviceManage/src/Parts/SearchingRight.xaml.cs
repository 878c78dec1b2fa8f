using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using System.Windows.Controls.Primitives;
using TempCentre.BLL;
namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// SearchingRight Control - This hosts the right side UI for Searching
    /// </summary>
    public partial class SearchingRight : UserControl
    {
        public SearchingRight()
        {
            // InitializeComponent loads the XAML; named elements are null until this call returns.
            InitializeComponent();
        }
    }
}
