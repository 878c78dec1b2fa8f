/*
 * Code-behind for the user preference view that only loads its XAML; it has no event handlers, so
 * its behaviour comes from markup and bindings.
 */
namespace TempCentre.DeviceManage.Parts.Administration
{
    #region using
    using System.Windows;
    using System.Windows.Controls;
    #endregion

    /// <summary>
    /// UserPreference.xaml 的交互逻辑
    /// </summary>
    public partial class UserPreference : UserControl
    {
        #region 构造方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserPreference()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
