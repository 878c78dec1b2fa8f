/*
 * Window code-behind whose constructor only loads the layout from its XAML, with no state or logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;
using DordaRelCommon.Localization;
using TempCentre.DeviceManage.Parts;
using TempCentre.BLL;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// CheckUpdate.xaml 的交互逻辑
    /// </summary>
    public partial class CheckUpdate : Window
    {
        public CheckUpdate()
        {
            InitializeComponent();
        }
    }
}
