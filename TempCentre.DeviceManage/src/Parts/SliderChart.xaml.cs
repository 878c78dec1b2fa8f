using System.Windows.Controls;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// The small overview of all readings under the record graph (GraphViewModels.SliderModel).
    /// </summary>
    public partial class SliderChart : UserControl
    {
        public SliderChart()
        {
            InitializeComponent();
        }
    }
}
