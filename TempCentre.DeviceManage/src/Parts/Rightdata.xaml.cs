/*
 * Code-behind for a WPF user control that shows recorded data. The constructor takes the view
 * model from the DataContext and sets localized headers on the four FlexGrids. The handlers then
 * keep the comments text box at 250 characters or fewer and pass accepted text to the view model.
 * They also resize the graphs when the control's width changes, collapse or expand the graph area
 * when the Record tab selection changes, and clear the events grid selection when its items
 * change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.DeviceManage.Parts;
using TempCentre.Model;
using TempCentre.BLL;
using Localization = DordaRelCommon.Localization;
namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// Rightdata.xaml 的交互逻辑
    /// </summary>
    public partial class Rightdata : UserControl
    {
        /// <summary>
        /// Read once in the constructor, so a DataContext assigned later is not picked up here.
        /// </summary>
        RightdataViewModel ViewModel = null;
        /// <summary>
        /// Holds the last accepted comment text, which is put back when an edit goes over the
        /// length limit.
        /// </summary>
        string oldConfigDescription = "";//配置报告中的备注
        public Rightdata()
        {
            InitializeComponent();
            ViewModel = this.DataContext as RightdataViewModel;
            InitFlexGrid();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // For example, if a paste makes the text 251 characters long, it is reset to the
                // previous accepted value. That assignment raises TextChanged again, and the
                // second pass takes the else branch and stores the same old text.
                if (textBox.Text.Length > 250)
                {
                    textBox.Text = oldConfigDescription;
                }
                else
                {
                    oldConfigDescription = textBox.Text;
                    ViewModel.strComments = oldConfigDescription;
                }
            }
        }
        /// <summary>
        /// 数据记录界面的宽度变化的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GraphViewModels gra = this.Graph.DataContext as GraphViewModels;
            // For example, a width of 1200 sets the graphs to 1190, while a width of 900 sets them
            // to 1000, so the graphs are never narrower than 1000.
            if (e.NewSize.Width > 1080)
            {
                //将折线小图和折线大图的宽度同时设置
                gra.SetGraphLEFTRIGHTWidth(e.NewSize.Width - 10);
            }
            else
            {
                //将折线小图和折线大图的宽度同时设置
                gra.SetGraphLEFTRIGHTWidth(1000);
            }
        }

        /// <summary>
        /// 对FlexGrid按照语言环境进行设置
        /// </summary>
        private void InitFlexGrid()
        {
            // Headers are set by column index, so these indexes must match the column order of
            // each grid. A grid with fewer columns than the highest index used here throws during
            // construction.
            this.AlarmsflexGrid.Columns[0].Header = Localization.ThemResExt.GetThemeRes("Summary", "AlarmZones").ToString();
            this.AlarmsflexGrid.Columns[1].Header = Localization.ThemResExt.GetThemeRes("Summary", "AlarmDelay").ToString();
            this.AlarmsflexGrid.Columns[2].Header = Localization.ThemResExt.GetThemeRes("Summary", "ViolationEvents").ToString();
            this.AlarmsflexGrid.Columns[3].Header = Localization.ThemResExt.GetThemeRes("Summary", "TotalTime").ToString();
            this.AlarmsflexGrid.Columns[4].Header = Localization.ThemResExt.GetThemeRes("Summary", "AlarmFirstTriggered").ToString();
            this.AlarmsflexGrid.Columns[5].Header = Localization.ThemResExt.GetThemeRes("Summary", "AlarmStatus").ToString();

            this.ViolationEventsGrid.Columns[0].Header = Localization.ThemResExt.GetThemeRes("Violation", "ID").ToString();
            this.ViolationEventsGrid.Columns[1].Header = Localization.ThemResExt.GetThemeRes("Violation", "AlarmZone").ToString();
            this.ViolationEventsGrid.Columns[2].Header = Localization.ThemResExt.GetThemeRes("Violation", "StrFrom").ToString();
            this.ViolationEventsGrid.Columns[3].Header = Localization.ThemResExt.GetThemeRes("Violation", "StrTo").ToString();
            this.ViolationEventsGrid.Columns[4].Header = Localization.ThemResExt.GetThemeRes("Violation", "TimeLength").ToString();
            this.ViolationEventsGrid.Columns[5].Header = Localization.ThemResExt.GetThemeRes("Violation", "DataPoints").ToString();

            // Column 0 of EventsGrid keeps its header as declared.
            this.EventsGrid.Columns[1].Header = Localization.ThemResExt.GetThemeRes("Event", "Description").ToString();//Description
            this.EventsGrid.Columns[2].Header = Localization.ThemResExt.GetThemeRes("Event", "DateTime").ToString();

            this.MeaningDataGrid.RowBackground = new SolidColorBrush(Colors.White);//flexGrid的表格行的背景色
            // Uses the same white brush for alternate rows, so every row has a white background.
            this.MeaningDataGrid.AlternatingRowBackground = this.MeaningDataGrid.RowBackground;//flexGrid的设置每隔一行变换背景色
            this.MeaningDataGrid.GridLinesVisibility = C1.WPF.FlexGrid.GridLinesVisibility.All;//flexGrid的表格的线条显示状态
            this.MeaningDataGrid.Columns[0].Header = Localization.ThemResExt.GetThemeRes("Rightdata", "UserName").ToString();
            this.MeaningDataGrid.Columns[1].Header = Localization.ThemResExt.GetThemeRes("Rightdata", "FullName").ToString();
            this.MeaningDataGrid.Columns[2].Header = Localization.ThemResExt.GetThemeRes("Rightdata", "Meanings").ToString();
            this.MeaningDataGrid.Columns[3].Header = Localization.ThemResExt.GetThemeRes("Rightdata", "ColumnDateTime").ToString();
        }

        /// <summary>
        /// 中间折线图的Grid切割线拖动完成之后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void zhedieChart_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Reads the heights of rows 3 and 5 of RightMain after the splitter drag and only
            // writes them to the console. The layout is not changed.
            RowDefinition second = RightMain.RowDefinitions[3];
            RowDefinition third = RightMain.RowDefinitions[5];
            Console.WriteLine(second.ActualHeight.ToString());
            Console.WriteLine(third.ActualHeight.ToString());
        }

        private void Record_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the handler while TickA has not yet been assigned.
            if (TickA == null)
                return;
            // Index 2 checks TickA and collapses the graph tab. Any other index expands the tabs
            // and unchecks TickA. In both cases the view model is called only when Arrow2 shows
            // the image at the compared URI.
            if (this.Record.SelectedIndex == 2)
            {
                TickA.IsChecked = true;
                if (this.Arrow2.Source.ToString() == "pack://application:,,,/Images/u658.png")
                {
                    ViewModel.CollapseGraphTab(this.RightMain);
                }
            }
            else
            {
                if (this.Arrow2.Source.ToString() == "pack://application:,,,/Images/u658.png")
                {
                    ViewModel.ExpandTabs(this.RightMain);
                }
                TickA.IsChecked = false;
            }
        }

        private void EventsGrid_ItemsSourceChanged(object sender, EventArgs e)
        {
            // Clears the selection whenever the items source changes, so no event row starts out
            // selected.
            EventsGrid.SelectedIndex = -1;
        }
    }
}
