using System.Windows;
using System.Windows.Controls;
using OxyPlot;
using OxyPlot.Series;
using TempCentre.DeviceManage.ViewModels;
using DordaRelCommon.Localization;
using ElroTia;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// DataTrim.xaml 的交互逻辑
    /// </summary>
    public partial class DataTrim : Window
    {
        /// <summary>
        /// The DataContext is the DataTrimViewModels the XAML creates; the caller gives it the device.
        /// </summary>
        public DataTrim()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The given view model becomes the binding source for the chart and the range slider.
        /// </summary>
        public DataTrim(DataTrimViewModels Models)
        {
            InitializeComponent();
            DataContext = Models;
        }

        public DataTrim(ISuperDevice DataTrimDevice) 
        {
            InitializeComponent();
            DataTrimViewModels Datatrimviewmodel = this.DataContext as DataTrimViewModels;
            if (Datatrimviewmodel != null)
            {
                Datatrimviewmodel.DataTrimDevice = DataTrimDevice;
            }
        }
      
    }
}
