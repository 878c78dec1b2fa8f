/*
 * A user control that edits an alarm delay in days, hours and minutes, held in a UCDayTPickerModel
 * that a parent binds through a dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// 天时分选择: an alarm delay in days, hours and minutes (UCDayTPickerModel).
    /// </summary>
    public partial class UCDayTPicker : UserControl
    {
        /// <summary>
        /// Registered with no default value or metadata, so the model is null until a parent sets
        /// or binds it.
        /// </summary>
        public static readonly DependencyProperty UCDayTPickerModelProperty = DependencyProperty.Register("UCDayTPickerModel", typeof(UCDayTPickerModel), typeof(UCDayTPicker));

        public UCDayTPicker()
        {
            InitializeComponent();
        }

        public UCDayTPickerModel UCDayTPickerModel
        {
            set { this.SetValue(UCDayTPickerModelProperty, value); }
            get { return (UCDayTPickerModel)this.GetValue(UCDayTPickerModelProperty); }
        }
    }
}
