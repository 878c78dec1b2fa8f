/*
 * Dialog for picking a .fw firmware file and checking it before use. FileOpenBtn_Click records the
 * display name and the full path. loadBtn_Click checks the displayed name, builds a FrimwareObject
 * from the stored path and, if MD5verify passes, publishes it in GlobalCommon.firwareObj and ends
 * the dialog with true. A failed check shows a localized message and leaves the dialog open for
 * another try.
 */
using System;
using System.Linq;
using System.Windows;
using ElroTia;
using TempSenCommon.Localization;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// LoadFirmware.xaml 的交互逻辑
    /// </summary>
    public partial class LoadFirmware : Window
    {
        /// <summary>
        /// Full path from the last confirmed file dialog, kept alongside fileName.Text; it stays
        /// empty until a file is chosen.
        /// </summary>
        private string hexPath = string.Empty;

        public LoadFirmware()
        {
            InitializeComponent();
            InitController();
            GlobalCommon.AppTimer_WindowEvent(this);
        }
        
        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitController()
        {
            this.Title = ThemResExt.GetThemeRes("UpdateFirmware","LoadFirmware").ToString();
        }

        /// <summary>
        /// 打开文件事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileOpenBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            // The filter lists only *.fw files in the dialog.
            ofd.Filter = "Fw Files|*.fw";
            ofd.Title = ThemResExt.GetThemeRes("UpdateFirmware", "LoadFileTitle").ToString();
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // SafeFileName is the bare name used for display, while FileName is the full path
                // used for loading.
                fileName.Text = ofd.SafeFileName;
                hexPath = ofd.FileName;
            }

        }

        /// <summary>
        /// 加载固件文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loadBtn_Click(object sender, RoutedEventArgs e)
        {
            // Contains is a substring test on the shown text, so a name such as "data.fw" passes
            // and an empty name is rejected before any file access.
            if (!fileName.Text.Contains(".fw"))
            {
                MessageBox.Show(ThemResExt.GetThemeRes("UpdateFirmware", "InvalidFile").ToString(), ThemResExt.GetThemeRes("UpdateFirmware", "Prompt").ToString());
                return;
            }

            // 固件校验
            var obj = new FrimwareObject(hexPath);
            if (obj.MD5verify())
            {
                // The verified object is stored globally, so code that opened this dialog reads
                // the firmware from GlobalCommon after a true result.
                GlobalCommon.firwareObj = obj;
                // Setting DialogResult on a window opened with ShowDialog closes it and returns
                // true to the caller.
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show(ThemResExt.GetThemeRes("UpdateFirmware", "CheckFileFailed").ToString(), ThemResExt.GetThemeRes("UpdateFirmware", "Error").ToString());
            }
        }
    }
}
