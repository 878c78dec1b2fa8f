/*
 * User control that loads its layout from XAML and exposes a ConfigAlarmsModel dependency
 * property, so a parent can set or bind the model and the control's markup can read it.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    public partial class ConfigAlarms : UserControl
    {
        /// <summary>
        /// ConfigAlarms.xaml 的交互逻辑
        /// </summary>
        public ConfigAlarms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and styles call GetValue and SetValue directly and skip this wrapper, so logic
        /// added here would not run for them.
        /// </summary>
        public ConfigAlarmsModel ConfigAlarmsModel
        {
            get { return (ConfigAlarmsModel)GetValue(ConfigAlarmsModelProperty); }
            set { SetValue(ConfigAlarmsModelProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs. The
        /// name string must match the wrapper's name for XAML to resolve it.
        /// </summary>
        public static readonly DependencyProperty ConfigAlarmsModelProperty =
            DependencyProperty.Register("ConfigAlarmsModel", typeof(ConfigAlarmsModel), typeof(ConfigAlarms));


    }
}
