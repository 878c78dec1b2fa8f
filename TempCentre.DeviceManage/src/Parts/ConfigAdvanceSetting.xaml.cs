/*
 * Code-behind for a user control whose layout comes from its XAML. The constructor only loads that
 * markup, and a key-down handler looks up the sending text box and its parent panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// ConfigAdvanceSetting.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigAdvanceSetting : UserControl
    {

        

        public ConfigAdvanceSetting()
        {
            // InitializeComponent builds the element tree from the XAML, and named elements stay
            // null until it has run.
            InitializeComponent();

        }


        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox val = sender as TextBox;
            StackPanel sp = val.Parent as StackPanel;
        }
    }
}
