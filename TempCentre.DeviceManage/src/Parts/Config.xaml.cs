/*
 * A WPF user control that disables its operation menu for users without right "0", and keeps its
 * main grid at least 998 wide, scrolling horizontally when narrower.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.Model;
using TempCentre.BLL;
using ElroTia;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Config.xaml 的交互逻辑
    /// </summary>
    public partial class Config : UserControl
    {
        public Config()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since MenuOperate is created by the XAML.
            InitController();
        }

        #region 初始化
        private void InitController()
        {
            string right = "0";//控制权限
            if (!GlobalCommon.GetUserRight(right))
            {
                MenuOperate.IsEnabled = false;
            }
        }
        #endregion

        #region 自动自适应大小
        private void DConfig_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // At 1200 wide, the grid fills 1200 with no horizontal bar; at 800, it stays 998 and
            // the viewer scrolls.
            if (e.NewSize.Width >= 1000d)
            {
                this.GraphMainGrid.Width = e.NewSize.Width;
                this.GraphMainScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
            else
            {
                this.GraphMainGrid.Width = 998d;
                this.GraphMainScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            }
        }
        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
