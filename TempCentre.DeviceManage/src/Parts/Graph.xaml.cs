/*
 * Code-behind for a graph panel. A click asks the GraphViewModels in DataContext to refresh its
 * data, and each resize keeps the plot and its background grid 50 units shorter than the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Graph.xaml 的交互逻辑
    /// </summary>
    public partial class Graph : UserControl
    {
        public Graph()
        {
            InitializeComponent();
            
            SetGraphHeight();
        }

        private void Graph_Click(object sender, RoutedEventArgs e)
        {
            GraphViewModels gview = this.DataContext as GraphViewModels;

            gview.RefreshGraphData();
        }

        private void GraphPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            System.Console.WriteLine( "height:"+ e.NewSize.Height.ToString());

            // At widths of 1000 or more, a NaN width lets the main grid size itself from layout.
            // Narrower sizes leave its width as it was.
            if (e.NewSize.Width >= 1000)
            {
                GraphMainGrid.Width = double.NaN;
            }

            System.Console.WriteLine(e.NewSize.Height.ToString());

            // A 300-high panel gives a 250-high plot. Panels 50 high or less give 0, so the height
            // never goes negative.
            if (e.NewSize.Height > 50)
                this.plot.Height = e.NewSize.Height - 50;
            else
                this.plot.Height = 0;
            this.backGrid.Height = this.plot.Height;
        }

        private void SetGraphHeight() 
        {
            System.Console.WriteLine("test");
        }

    }
}
