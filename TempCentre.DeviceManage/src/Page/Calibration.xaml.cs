/*
 * Calibration window whose InfoGrid is disabled for users without right "0", as reported by
 * GlobalCommon.GetUserRight. Closing it only hides it, so the same instance can be shown again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Calibration.xaml 的交互逻辑
    /// </summary>
    public partial class Calibration : Window
    {
        public Calibration()
        {
            InitializeComponent();
            InitController();
            GlobalCommon.AppTimer_WindowEvent(this);
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void W_Calibration_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window and its state alive for a later Show.
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitController()
        {
            string str = "0";
            if (!GlobalCommon.GetUserRight(str))//不添加用户权限
            {
                // Disabling the grid also disables every control inside it.
                this.InfoGrid.IsEnabled = false;
            }
        }


    }
}
