using System.Windows.Controls;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// The legend of a comparison graph: each compared record's number and name in the colour of
    /// its curve, with the temperature unit the curves are drawn in.
    /// </summary>
    public partial class ComparedGraphLegend : UserControl
    {
        public ComparedGraphLegend()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The unit the compared curves are now drawn in ("C" or "F"), shown as the legend's tooltip.
        /// </summary>
        public string Unit { get; private set; }

        /// <summary>
        /// Called after the compared records were converted to another unit ("C" or "F").
        /// </summary>
        public void RefreshFlexHeader(string unit)
        {
            Unit = unit;
            legend.ToolTip = "°" + unit;
        }
    }
}
