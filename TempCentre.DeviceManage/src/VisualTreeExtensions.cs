using System.Windows;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// Element tree lookups written as extension methods (cbo.GetParentObject&lt;Config&gt;()).
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest element of type T above obj in the visual tree; null when there is none.</summary>
        public static T GetParentObject<T>(this DependencyObject obj) where T : DependencyObject
        {
            return UIHelper.FindVisualParent<T>(obj);
        }
    }
}
