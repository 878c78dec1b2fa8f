/*
 * A two-list picker in which double-clicking moves an item between an available list (ListSource,
 * shown in leftBox) and a chosen list (SelectedSource, shown in rightBox). Each command removes
 * the selected item from one list by ID and appends it to the other. It then filters that list
 * with FindAll and assigns the result back. Because FindAll returns new List instances, both
 * dependency properties get new references. WPF raises property changes for those, so bound views
 * refresh; an in-place Add alone would not do that.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts.Control
{
    /// <summary>
    /// DoubleSelector.xaml 的交互逻辑
    /// </summary>
    public partial class DoubleSelector : System.Windows.Controls.UserControl
    {
        public DoubleSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered under the name "ListSource", so bindings and XAML must use that name even
        /// though the field is called SourceProperty.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("ListSource", typeof(List<ComboBoxSource>), typeof(DoubleSelector));

        public List<ComboBoxSource> ListSource
        {
            get { return (List<ComboBoxSource>)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SelectedSourceProperty = DependencyProperty.Register("SelectedSource", typeof(List<ComboBoxSource>), typeof(DoubleSelector));

        public List<ComboBoxSource> SelectedSource
        {
            get { return (List<ComboBoxSource>)GetValue(SelectedSourceProperty); }
            set { SetValue(SelectedSourceProperty, value); }
        }

        public static readonly DependencyProperty LeftTitleProperty = DependencyProperty.Register("LeftTitle", typeof(string), typeof(DoubleSelector));

        public string LeftTitle
        {
            get { return (string)GetValue(LeftTitleProperty); }
            set { SetValue(LeftTitleProperty, value); }
        }

        public static readonly DependencyProperty RightTitleProperty = DependencyProperty.Register("RightTitle", typeof(string), typeof(DoubleSelector));

        public string RightTitle
        {
            get { return (string)GetValue(RightTitleProperty); }
            set { SetValue(RightTitleProperty, value); }
        }

        /// <summary>
        /// Created lazily on the first get and then cached, so every binding receives the same
        /// command instance.
        /// </summary>
        ICommand _LeftListDoubleClickCommand;

        public ICommand LeftListDoubleClickCommand
        {
            get
            {
                if(_LeftListDoubleClickCommand==null)
                    _LeftListDoubleClickCommand = new DelegateCommand(() =>
                    {
                        var item = leftBox.SelectedItem as ComboBoxSource;
                        if (item == null) return;
                        // Removes every entry with the item's ID, so if IDs repeat, all copies
                        // leave the left list while only the selected one is added on the right.
                        ListSource = ListSource.FindAll(E => E.ID != item.ID);
                        if (SelectedSource == null)
                            SelectedSource = new List<ComboBoxSource>();
                        // Add mutates the current list in place, and the FindAll below then
                        // reassigns a new list, which is what raises the property change. An item
                        // with a negative ID is removed from the left and then filtered out here,
                        // so it ends up in neither list.
                        SelectedSource.Add(item);
                        SelectedSource = SelectedSource.FindAll(E => E.ID >= 0);
                    });
                return _LeftListDoubleClickCommand;
            }
        }

        ICommand _RightListDoubleClickCommand;

        public ICommand RightListDoubleClickCommand
        {
            get
            {
                if (_RightListDoubleClickCommand == null)
                    _RightListDoubleClickCommand = new DelegateCommand(() =>
                    {
                        var item = rightBox.SelectedItem as ComboBoxSource;
                        if (item == null) return;
                        SelectedSource = SelectedSource.FindAll(E => E.ID != item.ID);
                        // Same pattern in reverse: the in-place Add, then a reassignment through
                        // FindAll, which drops entries with negative IDs and hands the property a
                        // new reference.
                        ListSource.Add(item);
                        ListSource = ListSource.FindAll(E => E.ID >= 0);
                    });
                return _RightListDoubleClickCommand;
            }
        }
    }
}
