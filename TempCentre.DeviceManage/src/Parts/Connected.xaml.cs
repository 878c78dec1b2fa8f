/*
 * User control that loads its XAML layout and carries a ConnectedModel through a dependency
 * property, so a parent can bind the model in and the markup can bind against it.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Connected.xaml 的交互逻辑
    /// </summary>
    public partial class Connected : UserControl
    {
        public Connected()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The property is registered under the name "Model", so XAML and bindings must use Model,
        /// not ConnectedModel.
        /// </summary>
        public ConnectedModel Model
        {
            get { return (ConnectedModel)GetValue(ConnectedModelProperty); }
            set { SetValue(ConnectedModelProperty, value); }
        }

        /// <summary>
        /// No metadata is given, so the default is null and changes raise no callback.
        /// </summary>
        public static readonly DependencyProperty ConnectedModelProperty =
            DependencyProperty.Register("Model", typeof(ConnectedModel), typeof(Connected));


        


        
    }
}
