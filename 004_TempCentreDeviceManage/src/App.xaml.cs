using System.Windows;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// App.xaml 的交互逻辑: the application object.
    /// </summary>
    public partial class App : Application
    {
    }
}
