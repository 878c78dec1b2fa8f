/*
 * WPF window code-behind that only builds the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using TempCentre.DeviceManage.ViewModels;
using DordaRelCommon.Localization;
using ElroTia;
using TempCentre.DeviceManage.Parts;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// ChangeAlarms.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeAlarms : Window
    {
        public ChangeAlarms()
        {
            // Must run first, because named elements from the markup are null until it does.
            InitializeComponent();
        }
    }
}
