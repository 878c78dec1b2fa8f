using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Runs a view model's command on an event of a XAML element, where no input binding exists:
    /// Loaded (the element itself is the command's parameter), MouseRightButtonDown (the event's
    /// arguments) and a selector's SelectionChanged (no parameter).
    /// </summary>
    public static class EventCommands
    {
        public static readonly DependencyProperty LoadedProperty = DependencyProperty.RegisterAttached(
            "Loaded", typeof(ICommand), typeof(EventCommands), new PropertyMetadata(null, OnLoadedChanged));

        public static ICommand GetLoaded(DependencyObject d) { return (ICommand)d.GetValue(LoadedProperty); }
        public static void SetLoaded(DependencyObject d, ICommand value) { d.SetValue(LoadedProperty, value); }

        private static void OnLoadedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null) return;
            element.Loaded -= Element_Loaded;
            if (e.NewValue != null) element.Loaded += Element_Loaded;
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            ICommand command = GetLoaded((DependencyObject)sender);
            if (command != null) command.Execute(sender);
        }

        public static readonly DependencyProperty MouseRightButtonDownProperty = DependencyProperty.RegisterAttached(
            "MouseRightButtonDown", typeof(ICommand), typeof(EventCommands), new PropertyMetadata(null, OnMouseRightButtonDownChanged));

        public static ICommand GetMouseRightButtonDown(DependencyObject d) { return (ICommand)d.GetValue(MouseRightButtonDownProperty); }
        public static void SetMouseRightButtonDown(DependencyObject d, ICommand value) { d.SetValue(MouseRightButtonDownProperty, value); }

        private static void OnMouseRightButtonDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element == null) return;
            element.PreviewMouseRightButtonDown -= Element_MouseRightButtonDown;
            if (e.NewValue != null) element.PreviewMouseRightButtonDown += Element_MouseRightButtonDown;
        }

        private static void Element_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ICommand command = GetMouseRightButtonDown((DependencyObject)sender);
            if (command != null) command.Execute(e);
        }

        public static readonly DependencyProperty SelectionChangedProperty = DependencyProperty.RegisterAttached(
            "SelectionChanged", typeof(ICommand), typeof(EventCommands), new PropertyMetadata(null, OnSelectionChangedChanged));

        public static ICommand GetSelectionChanged(DependencyObject d) { return (ICommand)d.GetValue(SelectionChangedProperty); }
        public static void SetSelectionChanged(DependencyObject d, ICommand value) { d.SetValue(SelectionChangedProperty, value); }

        private static void OnSelectionChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Selector selector = d as Selector;
            if (selector == null) return;
            selector.SelectionChanged -= Selector_SelectionChanged;
            if (e.NewValue != null) selector.SelectionChanged += Selector_SelectionChanged;
        }

        private static void Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ICommand command = GetSelectionChanged((DependencyObject)sender);
            if (command != null) command.Execute(null);
        }
    }
}
