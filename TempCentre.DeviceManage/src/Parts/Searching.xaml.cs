using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using TempCentre.BLL;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Searching Control - This hosts the UI for Searching
    /// </summary>
    public partial class Searching : UserControl
    {
        public Searching()
        {
            // InitializeComponent builds the XAML tree: the searching text of SearchingViewModel.
            InitializeComponent();
        }
    }
}
