/*
 * User control with no logic of its own: the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// ConfigPdfOption.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigPdfOption : UserControl
    {
       
        #region init
        public ConfigPdfOption()
        {
            InitializeComponent();
        }
        #endregion
    }
}
