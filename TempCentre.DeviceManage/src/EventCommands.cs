/*
 * Lets XAML run a view model's ICommand when a routed event fires on an element, through attached
 * properties. Register creates one ICommand property per event, each with one Invoker and one
 * handler delegate shared by every element. When an element first gets a command, that handler is
 * added to the element. When the event fires, Invoker.Run reads the command from the sender, picks
 * a parameter and runs the command if CanExecute allows it. All of an element's event commands
 * share the one Parameter property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TempCentre.DeviceManage
{
    /// <summary>
    /// Runs a view model's command when an element raises an event (Loaded, Checked, Unchecked, LostFocus,
    /// TextChanged, SelectionChanged, MouseRightButtonDown), with the element's EventCommands.Parameter as the
    /// command parameter; without a Parameter, a mouse event passes its event arguments and the others nothing. In
    /// XAML: c:EventCommands.Checked="{Binding THighCheckedCommand}" c:EventCommands.Parameter="{Binding ...}".
    /// </summary>
    public static class EventCommands
    {
        /// <summary>
        /// Any local value, a binding included, counts as set for Run, so a Parameter that
        /// evaluates to null still passes null instead of mouse event arguments.
        /// </summary>
        public static readonly DependencyProperty ParameterProperty = DependencyProperty.RegisterAttached("Parameter", typeof(object), typeof(EventCommands));
        public static readonly DependencyProperty LoadedProperty = Register("Loaded", FrameworkElement.LoadedEvent);
        public static readonly DependencyProperty CheckedProperty = Register("Checked", ToggleButton.CheckedEvent);
        public static readonly DependencyProperty UncheckedProperty = Register("Unchecked", ToggleButton.UncheckedEvent);
        public static readonly DependencyProperty LostFocusProperty = Register("LostFocus", UIElement.LostFocusEvent);
        public static readonly DependencyProperty TextChangedProperty = Register("TextChanged", TextBoxBase.TextChangedEvent);
        public static readonly DependencyProperty SelectionChangedProperty = Register("SelectionChanged", Selector.SelectionChangedEvent);
        /// <summary>
        /// The tunnelling preview event reaches the element before the bubbling
        /// MouseRightButtonDown, so the command runs before handlers of that later event.
        /// </summary>
        public static readonly DependencyProperty MouseRightButtonDownProperty = Register("MouseRightButtonDown", UIElement.PreviewMouseRightButtonDownEvent);

        public static object GetParameter(DependencyObject d) { return d.GetValue(ParameterProperty); }
        public static void SetParameter(DependencyObject d, object value) { d.SetValue(ParameterProperty, value); }
        public static ICommand GetLoaded(DependencyObject d) { return (ICommand)d.GetValue(LoadedProperty); }
        public static void SetLoaded(DependencyObject d, ICommand value) { d.SetValue(LoadedProperty, value); }
        public static ICommand GetChecked(DependencyObject d) { return (ICommand)d.GetValue(CheckedProperty); }
        public static void SetChecked(DependencyObject d, ICommand value) { d.SetValue(CheckedProperty, value); }
        public static ICommand GetUnchecked(DependencyObject d) { return (ICommand)d.GetValue(UncheckedProperty); }
        public static void SetUnchecked(DependencyObject d, ICommand value) { d.SetValue(UncheckedProperty, value); }
        public static ICommand GetLostFocus(DependencyObject d) { return (ICommand)d.GetValue(LostFocusProperty); }
        public static void SetLostFocus(DependencyObject d, ICommand value) { d.SetValue(LostFocusProperty, value); }
        public static ICommand GetTextChanged(DependencyObject d) { return (ICommand)d.GetValue(TextChangedProperty); }
        public static void SetTextChanged(DependencyObject d, ICommand value) { d.SetValue(TextChangedProperty, value); }
        public static ICommand GetSelectionChanged(DependencyObject d) { return (ICommand)d.GetValue(SelectionChangedProperty); }
        public static void SetSelectionChanged(DependencyObject d, ICommand value) { d.SetValue(SelectionChangedProperty, value); }
        public static ICommand GetMouseRightButtonDown(DependencyObject d) { return (ICommand)d.GetValue(MouseRightButtonDownProperty); }
        public static void SetMouseRightButtonDown(DependencyObject d, ICommand value) { d.SetValue(MouseRightButtonDownProperty, value); }

        /// <summary>An attached command property that handles routedEvent on its element (one handler per element).</summary>
        private static DependencyProperty Register(string name, RoutedEvent routedEvent)
        {
            // The Invoker keeps no per-element state: Run reads the command from the sender, so
            // one instance serves every element for this event.
            Invoker invoker = new Invoker();
            // The handler's type is the event's own (TextChanged and SelectionChanged have their own argument types).
            Delegate handler = Delegate.CreateDelegate(routedEvent.HandlerType, invoker, typeof(Invoker).GetMethod("Run"));
            // Property is assigned once RegisterAttached returns. Handlers are added only when the
            // property changes on an element, so Property is already set whenever Run is called.
            invoker.Property = DependencyProperty.RegisterAttached(name, typeof(ICommand), typeof(EventCommands),
                new PropertyMetadata(null, (d, e) =>
                {
                    UIElement element = d as UIElement;
                    // A command that replaces an earlier one adds no second handler; Run reads
                    // whichever command is current when the event fires.
                    if (element != null && e.OldValue == null)
                        element.AddHandler(routedEvent, handler);
                }));
            return invoker.Property;
        }

        private class Invoker
        {
            public DependencyProperty Property;

            /// <summary>
            /// This signature fits any routed event's handler type, such as
            /// TextChangedEventHandler, because the handler's argument type derives from
            /// RoutedEventArgs.
            /// </summary>
            public void Run(object sender, RoutedEventArgs e)
            {
                DependencyObject element = (DependencyObject)sender;
                ICommand command = (ICommand)element.GetValue(Property);
                // With a local Parameter, that value is passed. Without one, a right-click passes
                // its MouseButtonEventArgs, and TextChanged or the other events pass null.
                object parameter = element.ReadLocalValue(ParameterProperty) != DependencyProperty.UnsetValue ? GetParameter(element) : (e is MouseButtonEventArgs ? e : null);
                // A command cleared to null after the handler was added makes Run do nothing.
                if (command != null && command.CanExecute(parameter))
                    command.Execute(parameter);
            }
        }
    }
}
