using System.Windows;
using System.Windows.Media;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// Helpers for the WPF element tree.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The nearest element of type T above child in the visual tree (e.g. the Window a part sits in);
        /// null when there is none.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }
    }
}
