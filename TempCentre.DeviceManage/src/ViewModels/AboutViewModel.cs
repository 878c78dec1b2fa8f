using Microsoft.Practices.Prism.ViewModel;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// About 窗口的数据: the program's name, its title; the window shows the version itself.
    /// </summary>
    public class AboutViewModel : NotificationObject
    {
        public string ProductName
        {
            get { return "TempCentre"; }
        }
    }
}
