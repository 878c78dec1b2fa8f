/*
 * Drives the record detail view for a device: the data table, graph, summaries, report, comments
 * and the related dialogs. OnLoadedCommand must run first. It finds the named controls in the
 * loaded UserControl and stores them in fields such as report, dtList and summary, which the
 * strComments setter and later commands use. The trim and alarm commands edit a device through a
 * modal dialog and, on OK, hand a clone to SetISuperDevice after setting DataType. The layout
 * commands collapse and expand grid rows. They use an arrow image's source URI as the open/closed
 * state and share the saved sizes per, perHeight, perTab and perTabHeight. The export commands
 * pick GlobalCommon.Device or GlobalCommon.tempDevice by GlobalCommon.WindowType and skip export
 * for certain RunStatus values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.Parts;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.IO;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Windows.Media;
using TempCentre.Model;
using TempCentre.BLL;
using System.Windows.Threading;
using System.IO.Ports;
using Xceed.Wpf.DataGrid;
using System.Windows.Media.Effects;
using System.Windows.Documents;
using TempCentre.DeviceManage.Models;
using System.Windows.Media.TextFormatting;
using ElroTia;
namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// Setting NOCompareVisibility also copies the value into AlarmTabVisibility. The alarm tab
        /// is therefore shown exactly when the single-record views are, and OnLoadedCommand hides
        /// both at once in compare mode.
        /// </summary>
        public Visibility NOCompareVisibility { get { return _NOCompareVisibility; } set { _NOCompareVisibility = value; AlarmTabVisibility = _NOCompareVisibility; RaisePropertyChanged("NOCompareVisibility"); } }
        public Visibility AlarmTabVisibility { get { return _AlarmTabVisibility; } set { _AlarmTabVisibility = value; RaisePropertyChanged("AlarmTabVisibility"); } }
        /// <summary>
        /// Comment text shown in the report. The value must not be null, because its Length is read
        /// before anything else.
        /// </summary>
        public string strComments
        {
            get
            {
                return _strComments;
            }
            set
            {
                // Values of 256 characters or more are rejected, and the property falls back to
                // tempComments, the last accepted text. Example: with "abc" accepted, a
                // 300-character paste leaves the property as "abc".
                if (value.Length >= 256)
                {
                    value = tempComments;
                    _strComments = tempComments;
                }
                else
                {
                    _strComments = value;
                    tempComments = value;
                }

                // Raised in both branches, so after a rejected value the bound editor is notified
                // and redisplays the kept text.
                RaisePropertyChanged("strComments");
                // Edits count as changes to the record only when isCommentsChang is set and
                // OnLoadedCommand has already found the report control.
                if (isCommentsChang && report != null)
                {
                    if (Device != null)
                    {
                        // An IsSave of -1 is turned into 1 on the first edit, and one "*" is
                        // appended to DataRecordName. Later edits no longer see -1, so the marker
                        // is added only once.
                        if (Device.IsSave == -1)
                        {
                            Device.IsSave = 1;
                            DataRecordName += "*";
                        }
                    }
                    // The report receives _strComments, which after a rejection is the kept text
                    // rather than the over-long value.
                    report.SetContent(_strComments);
                }
            }
        }

        public bool IsEnabledComments { get { return _IsEnabledComments; } set { _IsEnabledComments = value; RaisePropertyChanged("IsEnabledComments"); } }

        public int XAxisType { get; set; }

        #region OnLoadedCommand
        /// <summary>
        /// Bound to the view's Loaded event with the UserControl as parameter. The command is
        /// created once and cached in _onLoaded. Each named child is found with FindName and cast
        /// with "as", so a missing or differently typed element yields null.
        /// </summary>
        public ICommand OnLoadedCommand
        {
            get
            {
                if (_onLoaded == null)
                    _onLoaded = new DelegateCommand<System.Windows.Controls.UserControl>((UserControl UC) =>
                    {
                        // uc and datagr are kept for later use by other members of this partial
                        // class.
                        uc = UC;
                        datagr = uc.FindName("_dataGrid") as DataGridControl;
                        TotalCount = 5;
                        XAxisType = GraphHelper.XAxis.XAxisType.Date;

                        // The compare layout (compare views shown, Index 1) is chosen only when
                        // global compare mode is on and FormType is 1. Every other combination
                        // gets the single-record layout with Index 0. Example: IsCompare true with
                        // FormType 0 still shows the single-record views.
                        if (GlobalCommon.IsCompare)
                        {
                            if (FormType == 1)
                            {
                                CompareVisibility = System.Windows.Visibility.Visible;
                                // Through its setter, this also collapses the alarm tab.
                                NOCompareVisibility = System.Windows.Visibility.Collapsed;
                                Index = 1;
                            }
                            else
                            {
                                CompareVisibility = System.Windows.Visibility.Collapsed;
                                NOCompareVisibility = System.Windows.Visibility.Visible;
                                Index = 0;
                            }
                        }
                        else
                        {
                            CompareVisibility = System.Windows.Visibility.Collapsed;
                            NOCompareVisibility = System.Windows.Visibility.Visible;
                            Index = 0;
                        }

                        summary = UC.FindName("Summary") as Summary;
                        summary.DataContext = SummaryModels;

                        compareSummary = UC.FindName("compareSummary") as CompareSummary;
                        summaryCompared = UC.FindName("summaryCompared") as SummaryCompared;

                        Graph graphs = UC.FindName("Graph") as Graph;
                        graphs.DataContext = GraphModels;

                        SliderChart sliderCharts = UC.FindName("sliderChart") as SliderChart;
                        sliderCharts.DataContext = GraphModels;

                        // datateble and dtList are looked up by the same name "DataTable", so they
                        // are one control. Its DataContext is set before SetData(Device) loads the
                        // rows.
                        DataTable datateble = UC.FindName("DataTable") as DataTable;
                        datateble.DataContext = GraphModels;
                        dtList = UC.FindName("DataTable") as DataTable;

                        dtComparedList = UC.FindName("DataTableCompared") as DataTableCompared;
                        dtList.SetData(Device);

                        compareGraph = UC.FindName("CompareGrdphlegend") as ComparedGraphLegend;
                        compareGraph.DataContext = GraphModels;

                        report = UC.FindName("Report") as Report;
                        report.DataContext = ReportModels;
                        // The report overload depends on whether a digital signature list exists.
                        // Without one, the report gets the device, this view model and the
                        // profile's IsDatalist flag. With one, it gets editor and the list instead
                        // of the flag.
                        if (digitalSignatureList == null)
                            report.SetData(Device, this, GlobalCommon.GlobalProfile.IsDatalist);
                        else
                        {
                            report.SetData(Device, editor, digitalSignatureList, this);
                        }

                        // The signature view appears only when GlobalCommon.isPro is true and
                        // ISauthority("1") passes. In every other case it is collapsed.
                        if (GlobalCommon.isPro)
                        {
                            if (GlobalCommon.ISauthority("1"))
                                SignDataVisibility = System.Windows.Visibility.Visible;
                            else
                                SignDataVisibility = System.Windows.Visibility.Collapsed;
                        }
                        else
                            SignDataVisibility = System.Windows.Visibility.Collapsed;

                        // Comment editing depends on ISauthority("4") alone, whatever isPro is.
                        if (!GlobalCommon.ISauthority("4"))
                        {
                            IsEnabledComments = false;
                        }
                        else
                        {
                            IsEnabledComments = true;
                        }
                    });
                return _onLoaded;
            }
        }
        #endregion

        #region ViewOptionsImage
        /// <summary>
        /// Icon of the view-options button. DataOptionCommand swaps it between the collapse and
        /// extend images to match the popup state.
        /// </summary>
        public BitmapFrame ViewOptionsImage { get { return _ViewOptionsImage; } set { _ViewOptionsImage = value; RaisePropertyChanged("ViewOptionsImage"); } }
        #endregion

        #region DataOptionCommand
        /// <summary>
        /// 点击Data界面上的view option ，显示一个窗口，
        /// 所产生的命令
        /// </summary>
        public ICommand DataOptionCommand
        {
            get
            {
                // The command is cached in _DataOptionCommand. Its parameter is the data view,
                // which must contain "Record", "FilterPopup" and, inside the popup,
                // "FilterBorder".
                if (_DataOptionCommand == null) _DataOptionCommand = new DelegateCommand<System.Windows.Controls.UserControl>((UserControl UC) =>
                {
                    // The popup opens only if there is data. FormType 0 needs a Device with
                    // temperature points. FormType 1 in compare mode needs at least one entry in
                    // Devicelist. FormType 1 outside compare mode checks Device the same way as
                    // FormType 0.
                    if (FormType == 0)
                    {
                        if (Device == null || Device.tempList.Count == 0)
                            return;
                    }
                    else
                    {
                        if (GlobalCommon.IsCompare)
                        {
                            if (Devicelist == null || Devicelist.Count == 0)
                                return;
                        }
                        else
                        {
                            if (Device == null || Device.tempList.Count == 0)
                                return;
                        }
                    }
                    TabControl tabControl = UC.FindName("Record") as TabControl;
                    PopupEx popup = UC.FindName("FilterPopup") as PopupEx;
                    Border border = popup.FindName("FilterBorder") as Border;
                    // The height follows the selected tab of "Record". On index 2 it is 400 in the
                    // compare form and 430 otherwise. On other tabs it is 60, except in the
                    // compare form, where the previous height is kept.
                    if (tabControl.SelectedIndex == 2)
                    {
                        if (FormType == 1 && GlobalCommon.IsCompare)
                        {
                            border.Height = 400;
                        }
                        else
                        {
                            border.Height = 430;
                        }
                    }
                    else
                    {
                        if (FormType == 1 && GlobalCommon.IsCompare)
                        {
                        }
                        else
                        {
                            border.Height = 60;
                        }
                    }
                    // The popup is toggled first and the icon is chosen afterwards, so the
                    // collapse image shows while the popup is open and the extend image while it
                    // is closed.
                    popup.IsOpen = popup.IsOpen ? false : true;
                    if (popup.IsOpen)
                    {
                        ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_collapse.gif"));
                    }
                    else
                    {
                        ViewOptionsImage = BitmapFrame.Create(new Uri("pack://application:,,,/Images/view_options_extend.gif"));
                    }
                    bool isHitTest = popup.IsHitTestVisible;
                });
                return _DataOptionCommand;
            }
        }
        #endregion

        #region IsHitTestVisibleChangedCommand
        /// <summary>
        /// 高级菜单上
        /// </summary>
        public ICommand IsHitTestVisibleChangedCommand
        {
            get
            {
                if (_IsHitTestVisibleChangedCommand == null) _IsHitTestVisibleChangedCommand = new DelegateCommand(delegate
                {
                });
                return _IsHitTestVisibleChangedCommand;
            }
        }
        #endregion

        #region EditMakerCommand
        /// <summary>
        /// 点击Edit按钮出现的命令
        /// 
        /// 这里主要做标记的添加和删除的功能
        /// </summary>
        public ICommand EditMakerCommand
        {
            get
            {
                // Edits the marks of the current device in a modal dialog.
                if (_EditMakerCommand == null) _EditMakerCommand = new DelegateCommand<System.Windows.Controls.Canvas>((System.Windows.Controls.Canvas C) =>
                {
                    // An answer of No from DeviceManagerExitDialog cancels before any state is
                    // touched. A null Device also ends the command.
                    if (DeviceManagerExitDialog() == DialogResult.No)
                        return;
                    if (Device == null) return;
                    MarkDataList markdata = new MarkDataList();
                    MarkDataListViewModels markListVM = markdata.DataContext as MarkDataListViewModels;
                    // GetMarkList runs before MarkListCollection is read, so the dialog gets the
                    // marks for this Device. ToList hands the dialog a separate list, and
                    // cancelling leaves MarkListCollection as it was.
                    GetMarkList(Device);
                    markListVM.Device = Device;
                    markListVM.MarkListCollection = MarkListCollection.ToList();
                    // ShowDialog returns a nullable bool, and .Value reads it directly.
                    if (markdata.ShowDialog().Value)
                    {

                        TempCentre.BLL.OperationLog logBLL = new TempCentre.BLL.OperationLog();
                        marklists = markListVM.MarkListCollection;
                        // The existing collection is cleared and refilled rather than replaced, so
                        // bindings on that same collection object see the edited marks. marklists
                        // keeps a reference to the dialog's list.
                        MarkListCollection.Clear();
                        marklists.ForEach(P => { MarkListCollection.Add(P); });
                        // A single clone, taken after the marks are updated, feeds the events tab,
                        // the report and the overview graph, so all three show the same state. The
                        // report is skipped if OnLoadedCommand has not found it.
                        ISuperDevice devices = Device.Clone(false);
                        SetEvnetsTabValue(devices, false);
                        if (report != null)
                        {
                            report.SetData(devices, this, GlobalCommon.GlobalProfile.IsDatalist);
                        }
                        SetBindOverViewGraph(new List<ISuperDevice>() { devices });

                    }
                });
                return _EditMakerCommand;
            }
        }
        #endregion

        #region CommentCommand
        public ICommand CommentCommand
        {
            get
            {
                if (_CommentCommand == null)
                    _CommentCommand = new DelegateCommand<System.Windows.Controls.Grid>
                    ((System.Windows.Controls.Grid G) =>
                {
                    GridSplitter zhediemodels = G.FindName("zhedieTab") as GridSplitter;
                    Image arrow = G.FindName("Arrow") as Image;
                    RowDefinition Row = G.RowDefinitions[5];
                    RowDefinition rowChart = G.RowDefinitions[3];
                    GridSplitter zhediechart = G.FindName("zhedieChart") as GridSplitter;
                    TabControl tab = G.FindName("tabs") as TabControl;
                    // If the arrow is not u658, the panel is open and gets collapsed. ShowsPreview
                    // set to true marks a splitter as collapsed, and the other toggles read that
                    // flag.
                    if (arrow.Source.ToString() != "pack://application:,,,/Images/u658.png")
                    {
                        arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u658.png"));
                        Row.Height = new GridLength(8);
                        zhediemodels.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        zhediemodels.ShowsPreview = true;

                    }
                    else
                    {
                        // Opening the panel in compare mode also selects tab index 4 of "tabs".
                        if (IsCompare)
                            tab.SelectedIndex = 4;
                        arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u659.png"));
                        Row.Height = new GridLength(188);
                        // The chart splitter's ShowsPreview is true only while CollapseGrid or
                        // CollapseTabs has the lower tabs collapsed. In that case the chart row is
                        // reset to 1.2 star so it shares space with the reopened panel.
                        if (zhediechart.ShowsPreview)
                            rowChart.Height = new GridLength(1.2, GridUnitType.Star);
                        zhediemodels.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        zhediemodels.ShowsPreview = false;
                    }
                });

                return _CommentCommand;
            }
        }
        #endregion

        #region CommentCommandChart
        /// <summary>
        /// 
        /// 图形上的向上向下按钮点击命令
        /// </summary>
        public ICommand CommentCommandChart
        {
            get
            {
                if (_CommentCommandChart == null)
                    _CommentCommandChart = new DelegateCommand<System.Windows.Controls.Grid>
                    ((System.Windows.Controls.Grid G) =>
                    {
                        Image arrow = G.FindName("Arrow1") as Image;
                        RowDefinition rowChart = G.RowDefinitions[2];
                        Grid tabs = G.FindName("GraphTabs") as Grid;
                        RowDefinition tabsRow1 = tabs.RowDefinitions[0];
                        RowDefinition tabsRow2 = tabs.RowDefinitions[2];
                        GridSplitter zhediechart = G.FindName("zhedieChart") as GridSplitter;
                        if (arrow.Source.ToString() != "pack://application:,,,/Images/u658.png")
                        {
                            // Before collapsing, the row's declared height (which may be star) and
                            // its rendered pixel height are saved in per and perHeight.
                            // CollapseGrid and CollapseTabs also write per, so the most recent
                            // collapse of any kind decides what is restored.
                            per = rowChart.Height;
                            perHeight = rowChart.ActualHeight;
                            arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u658.png"));
                            // The collapsed chart row is BottomRectangle for the strip plus the
                            // rendered height of the lower tabs row.
                            double val = BottomRectangle + tabsRow2.ActualHeight;
                            rowChart.Height = new GridLength(val);
                            tabsRow1.Height = new GridLength(BottomRectangle);
                        }
                        else
                        {
                            arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u659.png"));
                            // On expand, the strip is restored to its fixed 65 pixels.
                            tabsRow1.Height = new GridLength(65);
                            // If the lower tabs row is also collapsed to BottomRectangle, the
                            // chart row is just the strip plus that row. Example: with
                            // BottomRectangle at 20, the row becomes 65 + 20 = 85.
                            if (tabsRow2.ActualHeight == BottomRectangle)
                            {
                                double sum = tabsRow1.Height.Value + BottomRectangle;
                                rowChart.Height = new GridLength(sum);
                            }
                            else
                            {
                                // Otherwise, if either saved size exceeds the current height, per
                                // is reused when its Value is above perHeight, and 65 is added to
                                // the current height when it is not. Example: per is 1.2 star,
                                // perHeight is 300 and the current height is 180. Since 300 > 180
                                // but 1.2 is not above 300, the row becomes 245.
                                if (per.Value > rowChart.Height.Value || perHeight > rowChart.Height.Value)
                                {
                                    if (per.Value > perHeight)
                                        rowChart.Height = per;
                                    else
                                        rowChart.Height = new GridLength(rowChart.Height.Value + 65);
                                }
                                else
                                {
                                    // ActualHeight still holds the result of the last layout pass,
                                    // not the 65 just assigned. This test therefore checks whether
                                    // the strip was collapsed before this click, and if so adds
                                    // back the 65 pixels it regains.
                                    if (tabsRow1.ActualHeight == BottomRectangle)
                                        rowChart.Height = new GridLength(rowChart.Height.Value + 65);
                                }
                            }
                        }
                    });
                return _CommentCommandChart;
            }
        }
        #endregion

        #region HideTabCommand
        public ICommand HideTabCommand
        {
            get
            {
                if (_HideTabCommand == null)
                    _HideTabCommand = new DelegateCommand<System.Windows.Controls.Grid>
                    ((System.Windows.Controls.Grid G) =>
                    {
                        // With "TickA" checked, CollapseGrid is used, which adds one extra pixel
                        // and restores from perTabHeight. Otherwise CollapseTabs is used, which
                        // restores per. Both toggle the lower tabs row, using the source of
                        // "Arrow2" as the state.
                        CheckBox ch = G.FindName("TickA") as CheckBox;
                        if (ch.IsChecked == true)
                            CollapseGrid(G);
                        else
                            CollapseTabs(G);
                    });
                return _HideTabCommand;
            }
        }

        /// <summary>
        /// Toggles the lower tabs row (row 2 of "GraphTabs"). On collapse it saves perTab,
        /// perTabHeight and per, shrinks that row to BottomRectangle, and sets the chart row to the
        /// strip's rendered height plus BottomRectangle plus 1. On expand it restores perTab and
        /// rebuilds the chart row as the strip height plus perTabHeight, without using per.
        /// Example: with the strip at 65 and BottomRectangle at 20, the collapsed chart row is 86
        /// pixels.
        /// </summary>
        private void CollapseGrid(Grid G)
        {
            Image arrow = G.FindName("Arrow1") as Image;
            Image arrow1 = G.FindName("Arrow2") as Image;
            RowDefinition rowChart = G.RowDefinitions[2];
            Grid tabs = G.FindName("GraphTabs") as Grid;
            RowDefinition tabsRow1 = tabs.RowDefinitions[0];
            RowDefinition tabsRow2 = tabs.RowDefinitions[2];
            GridSplitter zhediechart = G.FindName("zhedieChart") as GridSplitter;
            if (arrow1.Source.ToString() != "pack://application:,,,/Images/u658.png")
            {
                perTab = tabsRow2.Height;
                perTabHeight = tabsRow2.ActualHeight;
                per = rowChart.Height;
                arrow1.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u658.png"));
                rowChart.Height = new GridLength(tabsRow1.ActualHeight + BottomRectangle + 1);
                tabsRow2.Height = new GridLength(BottomRectangle);
                TabControl tab = G.FindName("tabs") as TabControl;
                zhediechart.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // ShowsPreview true marks the lower tabs as collapsed; CommentCommand reads this
                // flag when reopening the comment panel.
                zhediechart.ShowsPreview = true;
            }
            else
            {
                arrow1.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u659.png"));
                tabsRow2.Height = perTab;
                rowChart.Height = new GridLength(tabsRow1.ActualHeight + perTabHeight);
                zhediechart.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                zhediechart.ShowsPreview = false;
            }
        }

        /// <summary>
        /// Performs the same toggle as CollapseGrid, but without the extra pixel. On expand it puts
        /// back the saved chart row height per exactly, including a star height: a per of 1.2 star
        /// returns the row to 1.2 star whatever the current layout is.
        /// </summary>
        public void CollapseTabs(Grid G)
        {
            Image arrow = G.FindName("Arrow2") as Image;
            Image arrow1 = G.FindName("Arrow1") as Image;
            RowDefinition rowChart = G.RowDefinitions[2];
            Grid tabs = G.FindName("GraphTabs") as Grid;
            RowDefinition tabsRow1 = tabs.RowDefinitions[0];
            RowDefinition tabsRow2 = tabs.RowDefinitions[2];
            GridSplitter zhediechart = G.FindName("zhedieChart") as GridSplitter;
            if (arrow.Source.ToString() != "pack://application:,,,/Images/u658.png")
            {
                perTab = tabsRow2.Height;
                perTabHeight = tabsRow2.ActualHeight;
                per = rowChart.Height;
                arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u658.png"));
                rowChart.Height = new GridLength(tabsRow1.ActualHeight + BottomRectangle);
                tabsRow2.Height = new GridLength(BottomRectangle);
                TabControl tab = G.FindName("tabs") as TabControl;
                zhediechart.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                zhediechart.ShowsPreview = true;
            }
            else
            {
                arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u659.png"));
                tabsRow2.Height = perTab;
                // per may have been overwritten by CommentCommandChart since this collapse. In
                // that case the size saved there is what gets restored.
                rowChart.Height = per;
                zhediechart.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                zhediechart.ShowsPreview = false;
            }
        }

        /// <summary>
        /// Forces the lower tabs open without checking the arrow. It restores perTab, which holds
        /// whatever the last collapse stored, and sets the chart row to a fixed 208 pixels,
        /// ignoring per and perTabHeight.
        /// </summary>
        public void ExpandTabs(Grid G)
        {
            Image arrow = G.FindName("Arrow2") as Image;
            RowDefinition rowChart = G.RowDefinitions[2];
            Grid tabs = G.FindName("GraphTabs") as Grid;
            RowDefinition tabsRow2 = tabs.RowDefinitions[2];
            GridSplitter zhediechart = G.FindName("zhedieChart") as GridSplitter;
            arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u659.png"));
            tabsRow2.Height = perTab;
            rowChart.Height = new GridLength(208);
            zhediechart.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            zhediechart.ShowsPreview = false;
        }

        /// <summary>
        /// Forces the graph strip into the collapsed state, in one direction only. Unlike
        /// CommentCommandChart it does not save per or perHeight, so a later expand through
        /// CommentCommandChart restores from whatever those fields already hold.
        /// </summary>
        public void CollapseGraphTab(Grid G)
        {
            Image arrow = G.FindName("Arrow1") as Image;
            RowDefinition rowChart = G.RowDefinitions[2];
            Grid tabs = G.FindName("GraphTabs") as Grid;
            RowDefinition tabsRow1 = tabs.RowDefinitions[0];
            RowDefinition tabsRow2 = tabs.RowDefinitions[2];
            arrow.Source = new BitmapImage(new Uri("pack://application:,,,/Images/u658.png"));
            tabsRow1.Height = new GridLength(BottomRectangle);
            // The row's rendered height from the last layout pass is used, so the result reflects
            // the lower tabs as they were last drawn.
            rowChart.Height = new GridLength(tabsRow2.ActualHeight + BottomRectangle);
        }
        #endregion

        #region TabChangedCommand
        public ICommand TabChangedCommand
        {
            get
            {
                if (_TabChangedCommand == null)
                    _TabChangedCommand = new DelegateCommand<System.Windows.Controls.Canvas>
                    ((System.Windows.Controls.Canvas C) =>
                    {
                        
                    });
                return _TabChangedCommand;
            }
        }
        #endregion

        #region TrimDataCommand
        /// <summary>
        /// 
        /// 在Graph和Lable中间出现的修整数据按钮
        /// 
        /// </summary>
        public ICommand TrimDataCommand
        {
            get
            {
                if (_TrimDataCommand == null)
                    _TrimDataCommand = new DelegateCommand(delegate
                    {
                        if (DeviceManagerExitDialog() == DialogResult.No)
                            return;
                        ISuperDevice Devices = null;
                        if (Device == null)
                            return;
                        // Trimming needs at least three points. With two or fewer, only a
                        // localized message is shown.
                        if (Device.tempList.Count <= 2)
                        {
                            System.Windows.MessageBox.Show(DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataTrim", "TrimData").ToString());
                        }
                        else
                        {
                            Devices = Device.Clone(false);
                            DataTrim datatrim = new DataTrim();
                            DataTrimViewModels trimDataVM = datatrim.DataContext as DataTrimViewModels;
                            trimDataVM.DataTrimDevice = Devices;

                            if (datatrim.ShowDialog().Value)
                            {
                                // After an accepted trim, both the trim and the cancel-trim
                                // buttons are shown.
                                VisibilityTrimData = Visibility.Visible;
                                VisibilityCancelTrimData = Visibility.Visible;

                                // A backup is taken only when none exists. Several trims in a row
                                // therefore keep the data from before the first one, which
                                // CancelTrimDataCommand restores. Example: trimming to 100 points
                                // and then to 50, then cancelling, returns to the pre-trim data.
                                if (tempdevice == null)
                                    tempdevice = Devices.Clone(false);

                                // The trimmed result goes into the global slot that the export
                                // commands read: GlobalCommon.Device for WindowType 0,
                                // GlobalCommon.tempDevice for WindowType 2. Other window types
                                // leave both globals unchanged.
                                if (GlobalCommon.WindowType == 0)
                                {
                                    GlobalCommon.Device = trimDataVM.TrimDevice.Clone(false);
                                }
                                else if (GlobalCommon.WindowType == 2)
                                {
                                    GlobalCommon.tempDevice = trimDataVM.TrimDevice.Clone(false);
                                }
                                // DataType is set before SetISuperDevice is called: 1 after a
                                // trim, 0 after cancelling a trim, and 4 after alarm changes.
                                DataType = 1;
                                SetISuperDevice(trimDataVM.TrimDevice.Clone(false), FormType);
                            }
                        }
                    });
                return _TrimDataCommand;
            }
        }
        #endregion

        #region CancelTrimDataCommand
        public ICommand CancelTrimDataCommand
        {
            get
            {
                if (_CancelTrimDataCommand == null)
                    _CancelTrimDataCommand = new DelegateCommand(delegate
                    {
                        // The cancel button hides itself, while the trim button stays visible.
                        VisibilityTrimData = Visibility.Visible;
                        VisibilityCancelTrimData = Visibility.Collapsed;
                        // tempdevice is dereferenced without a null check, so this relies on an
                        // earlier accepted trim having stored a backup.
                        if (GlobalCommon.WindowType == 0)
                        {
                            GlobalCommon.Device = tempdevice.Clone(false);
                        }
                        else if (GlobalCommon.WindowType == 2)
                        {
                            GlobalCommon.tempDevice = tempdevice.Clone(false);
                        }
                        DataType = 0;
                        SetISuperDevice(tempdevice.Clone(false), FormType);
                        // Clearing the backup lets the next accepted trim take a new one from the
                        // data current at that time.
                        tempdevice = null;
                    });
                return _CancelTrimDataCommand;
            }
        }
        #endregion

        #region CustomeizeAlarmSettingCommand
        /// <summary>
        /// 
        /// 这里关于alarm event里面有些复杂，先打开面板设置
        /// </summary>
        public ICommand CustomeizeAlarmSettingCommand
        {
            get
            {
                // A new command object is built on every read of this property, unlike the cached
                // commands in this class.
                return new DelegateCommand(delegate
                {
                    if (DeviceManagerExitDialog() == DialogResult.No)
                        return;
                    ChangeAlarms customeize = new ChangeAlarms();
                    ChangeAlarmsViewModels changeAlarm = customeize.DataContext as ChangeAlarmsViewModels;
                    // The dialog is filled from Device. On OK, its _CAdevice is cloned and applied
                    // with DataType 4.
                    changeAlarm.SetUIModels(Device);
                    if (customeize.ShowDialog().Value)
                    {
                        DataType = 4;
                        SetISuperDevice(changeAlarm._CAdevice.Clone(false), FormType);
                    }
                });
            }
        }
        #endregion
        #region ExportDataToTextClickCommand
        /// <summary>
        /// 左上方的菜单，导出文本文件
        /// </summary>
        public ICommand ExportDataToTextClickCommand
        {
            get
            {
                if (_ExportDataToTextClickCommand == null)
                {
                    _ExportDataToTextClickCommand = new DelegateCommand(delegate
                    {
                        // In the compare form, the text export only writes "no actions" to the
                        // console; no file is produced.
                        if (FormType == 1 && GlobalCommon.IsCompare)
                        {
                            Console.WriteLine("no actions");
                        }
                        else
                        {

                            if (DeviceManagerExitDialog() == DialogResult.No)
                                return;
                            // WindowType chooses which global device is checked: 0 checks
                            // GlobalCommon.Device and 2 checks GlobalCommon.tempDevice. Any other
                            // value, or a null device, ends the command without a message.
                            if (GlobalCommon.WindowType == 0)
                            {
                                if (GlobalCommon.Device == null)
                                {
                                }
                                else
                                {
                                    bool isUndataRecord = true;
                                    // When IsNewDevice is true, RunStatus 0, 1, 2, 3, 7 or 9 stops
                                    // the export. Otherwise only 0 and 1 stop it. Example:
                                    // RunStatus 2 exports for a device whose IsNewDevice is false
                                    // but returns silently when it is true; RunStatus 5 exports in
                                    // both cases.
                                    if (GlobalCommon.Device.IsNewDevice)
                                    {
                                        if (GlobalCommon.Device.RunStatus == 0 || GlobalCommon.Device.RunStatus == 1 ||
                                   GlobalCommon.Device.RunStatus == 2 || GlobalCommon.Device.RunStatus == 3 ||
                                   GlobalCommon.Device.RunStatus == 9 || GlobalCommon.Device.RunStatus == 7)
                                        {
                                            isUndataRecord = false;
                                        }
                                        else
                                            isUndataRecord = true;
                                    }
                                    else
                                    {
                                        if (GlobalCommon.Device.RunStatus == 0 ||
                                        GlobalCommon.Device.RunStatus == 1)
                                            isUndataRecord = false;
                                    }
                                    if (!isUndataRecord)
                                    {
                                        return;
                                    }
                                    // The status check reads GlobalCommon.Device, but the text
                                    // file is written from this view model's Device.
                                    ExportFile("txt", Device, true);
                                }
                            }
                            else if (GlobalCommon.WindowType == 2)
                            {
                                if (GlobalCommon.tempDevice == null)
                                {
                                }
                                else
                                {
                                    // The same status rule is applied to GlobalCommon.tempDevice
                                    // for the WindowType 2 window.
                                    bool isUndataRecord = true;
                                    if (GlobalCommon.tempDevice.IsNewDevice)
                                    {
                                        if (GlobalCommon.tempDevice.RunStatus == 0 || GlobalCommon.tempDevice.RunStatus == 1 ||
                                  GlobalCommon.tempDevice.RunStatus == 2 || GlobalCommon.tempDevice.RunStatus == 3 ||
                                  GlobalCommon.tempDevice.RunStatus == 9 || GlobalCommon.tempDevice.RunStatus == 7)
                                        {
                                            isUndataRecord = false;
                                        }
                                        else
                                            isUndataRecord = true;
                                    }
                                    else
                                    {
                                        if (GlobalCommon.tempDevice.RunStatus == 0 ||
                                        GlobalCommon.tempDevice.RunStatus == 1)
                                            isUndataRecord = false;
                                    }
                                    if (!isUndataRecord)
                                    {
                                        return;
                                    }
                                    ExportFile("txt", Device, true);
                                }
                            }
                        }
                    });
                }
                return _ExportDataToTextClickCommand;
            }
        }
        #endregion

        #region ExportDataToExcelClickCommand
        /// <summary>
        /// 左上方的菜单，导出Excel按钮点击命令
        /// </summary>
        public ICommand ExportDataToExcelClickCommand
        {
            get
            {
                if (_ExportDataToExcelClickCommand == null)
                {
                    _ExportDataToExcelClickCommand = new DelegateCommand(delegate
                    {
                        // In the compare form, the Excel export writes this view model's
                        // Devicelist through ExportCompareFile. It skips both the exit dialog and
                        // the RunStatus check.
                        if (FormType == 1 && GlobalCommon.IsCompare)
                        {
                            ExportCompareFile("xls", Devicelist);
                        }
                        else
                        {

                            if (DeviceManagerExitDialog() == DialogResult.No)
                                return;
                            // Outside the compare form, the same WindowType choice and RunStatus
                            // rule as the text export apply.
                            if (GlobalCommon.WindowType == 0)
                            {
                                if (GlobalCommon.Device == null)
                                {
                                }
                                else
                                {
                                    bool isUndataRecord = true;
                                    if (GlobalCommon.Device.IsNewDevice)
                                    {
                                        if (GlobalCommon.Device.RunStatus == 0 || GlobalCommon.Device.RunStatus == 1 ||
                                   GlobalCommon.Device.RunStatus == 2 || GlobalCommon.Device.RunStatus == 3 ||
                                   GlobalCommon.Device.RunStatus == 9 || GlobalCommon.Device.RunStatus == 7)
                                        {
                                            isUndataRecord = false;
                                        }
                                        else
                                            isUndataRecord = true;
                                    }
                                    else
                                    {
                                        if (GlobalCommon.Device.RunStatus == 0 ||
                                        GlobalCommon.Device.RunStatus == 1)
                                            isUndataRecord = false;
                                    }
                                    if (!isUndataRecord)
                                    {
                                        return;
                                    }
                                    // As with the text export, the file comes from this view
                                    // model's Device after the global device passes the check.
                                    ExportFile("xls", Device, true);
                                }
                            }
                            else if (GlobalCommon.WindowType == 2)
                            {
                                if (GlobalCommon.tempDevice == null)
                                {
                                }
                                else
                                {
                                    bool isUndataRecord = true;
                                    if (GlobalCommon.tempDevice.IsNewDevice)
                                    {
                                        if (GlobalCommon.tempDevice.RunStatus == 0 || GlobalCommon.tempDevice.RunStatus == 1 ||
                                  GlobalCommon.tempDevice.RunStatus == 2 || GlobalCommon.tempDevice.RunStatus == 3 ||
                                  GlobalCommon.tempDevice.RunStatus == 9 || GlobalCommon.tempDevice.RunStatus == 7)
                                        {
                                            isUndataRecord = false;
                                        }
                                        else
                                            isUndataRecord = true;
                                    }
                                    else
                                    {
                                        if (GlobalCommon.tempDevice.RunStatus == 0 ||
                                        GlobalCommon.tempDevice.RunStatus == 1)
                                            isUndataRecord = false;
                                    }
                                    if (!isUndataRecord)
                                    {
                                        return;
                                    }
                                    // The WindowType 2 branch also writes Device, even though the
                                    // check read GlobalCommon.tempDevice.
                                    ExportFile("xls", Device, true);
                                }
                            }
                        }

                    });
                }
                return _ExportDataToExcelClickCommand;
            }
        }
        #endregion

        #region ExportDataToTPSClickCommand
        public ICommand ExportDataToTPSClickCommand
        {
            get
            {
                if (_ExportDataToTPSClickCommand == null)
                    _ExportDataToTPSClickCommand = new DelegateCommand(delegate
                    {
                        // In the compare form, the TPS export does nothing.
                        if (FormType == 1 && GlobalCommon.IsCompare)
                        {
                        }
                        else
                        {
                            // Outside the compare form, the exit dialog and then the same
                            // WindowType and RunStatus rules decide whether the export runs.
                            if (DeviceManagerExitDialog() == DialogResult.No)
                                return;
                            if (GlobalCommon.WindowType == 0)
                            {
                                if (GlobalCommon.Device == null)
                                {
                                }
                                else
                                {
                                    bool isUndataRecord = true;
                                    if (GlobalCommon.Device.IsNewDevice)
                                    {
                                        if (GlobalCommon.Device.RunStatus == 0 || GlobalCommon.Device.RunStatus == 1 ||
                                   GlobalCommon.Device.RunStatus == 2 || GlobalCommon.Device.RunStatus == 3 ||
                                   GlobalCommon.Device.RunStatus == 9 || GlobalCommon.Device.RunStatus == 7)
                                        {
                                            isUndataRecord = false;
                                        }
                                        else
                                            isUndataRecord = true;
                                    }
                                    else
                                    {
                                        if (GlobalCommon.Device.RunStatus == 0 ||
                                        GlobalCommon.Device.RunStatus == 1)
                                            isUndataRecord = false;
                                    }
                                    if (!isUndataRecord)
                                    {
                                        return;
                                    }
                                    // Unlike the text and Excel exports, the TPS export passes the
                                    // global device that was checked rather than Device.
                                    ExportFile("tps", GlobalCommon.Device, true);
                                }
                            }
                            else if (GlobalCommon.WindowType == 2)
                            {
                                if (GlobalCommon.tempDevice == null)
                                {
                                }
                                else
                                {
                                    bool isUndataRecord = true;
                                    if (GlobalCommon.tempDevice.IsNewDevice)
                                    {
                                        if (GlobalCommon.tempDevice.RunStatus == 0 || GlobalCommon.tempDevice.RunStatus == 1 ||
                                  GlobalCommon.tempDevice.RunStatus == 2 || GlobalCommon.tempDevice.RunStatus == 3 ||
                                  GlobalCommon.tempDevice.RunStatus == 9 || GlobalCommon.tempDevice.RunStatus == 7)
                                        {
                                            isUndataRecord = false;
                                        }
                                        else
                                            isUndataRecord = true;
                                    }
                                    else
                                    {
                                        if (GlobalCommon.tempDevice.RunStatus == 0 ||
                                        GlobalCommon.tempDevice.RunStatus == 1)
                                            isUndataRecord = false;
                                    }
                                    if (!isUndataRecord)
                                    {
                                        return;
                                    }
                                    // For WindowType 2, GlobalCommon.tempDevice is both checked
                                    // and exported.
                                    ExportFile("tps", GlobalCommon.tempDevice, true);
                                }
                            }
                        }
                    });
                return _ExportDataToTPSClickCommand;
            }
        }
        #endregion

        #region ExportDataToPDFClickCommand
        /// <summary>
        /// 导出PDF按钮
        /// </summary>
        public ICommand ExportDataToPDFClickCommand
        {
            get
            {
                if (_ExportDataToPDFClickCommand == null) _ExportDataToPDFClickCommand = new DelegateCommand(delegate
                {

                    // The compare PDF uses GlobalCommon.Devicelist, whereas the compare Excel
                    // export uses this view model's Devicelist.
                    if (FormType == 1 && GlobalCommon.IsCompare)
                    {
                        ExportCompareFile("pdf", GlobalCommon.Devicelist);
                    }
                    else
                    {

                        // Outside the compare form, an answer of No from DeviceManagerExitDialog
                        // cancels the PDF export before any device is checked.
                        if (DeviceManagerExitDialog() == DialogResult.No)
                            return;
                        if (GlobalCommon.WindowType == 0)
                        {
                            if (GlobalCommon.Device == null)
                            {
                            }
                            else
                            {
                                bool isUndataRecord = true;
                                if (GlobalCommon.Device.IsNewDevice)
                                {
                                    if (GlobalCommon.Device.RunStatus == 0 || GlobalCommon.Device.RunStatus == 1 ||
                               GlobalCommon.Device.RunStatus == 2 || GlobalCommon.Device.RunStatus == 3 ||
                               GlobalCommon.Device.RunStatus == 9 || GlobalCommon.Device.RunStatus == 7)
                                    {
                                        isUndataRecord = false;
                                    }
                                    else
                                        isUndataRecord = true;
                                }
                                else
                                {
                                    if (GlobalCommon.Device.RunStatus == 0 ||
                                    GlobalCommon.Device.RunStatus == 1)
                                        isUndataRecord = false;
                                }
                                if (!isUndataRecord)
                                {
                                    return;
                                }
                                // For WindowType 0, the PDF is written from GlobalCommon.Device,
                                // the same object that passed the status check.
                                ExportFile("pdf", GlobalCommon.Device, true);
                            }
                        }
                        else if (GlobalCommon.WindowType == 2)
                        {
                            if (GlobalCommon.tempDevice == null)
                            {
                            }
                            else
                            {
                                bool isUndataRecord = true;
                                if (GlobalCommon.tempDevice.IsNewDevice)
                                {
                                    if (GlobalCommon.tempDevice.RunStatus == 0 || GlobalCommon.tempDevice.RunStatus == 1 ||
                              GlobalCommon.tempDevice.RunStatus == 2 || GlobalCommon.tempDevice.RunStatus == 3 ||
                              GlobalCommon.tempDevice.RunStatus == 9 || GlobalCommon.tempDevice.RunStatus == 7)
                                    {
                                        isUndataRecord = false;
                                    }
                                    else
                                        isUndataRecord = true;
                                }
                                else
                                {
                                    if (GlobalCommon.tempDevice.RunStatus == 0 ||
                                    GlobalCommon.tempDevice.RunStatus == 1)
                                        isUndataRecord = false;
                                }
                                if (!isUndataRecord)
                                {
                                    return;
                                }
                                // For WindowType 2, the PDF is written from this view model's
                                // Device after GlobalCommon.tempDevice has passed the check.
                                ExportFile("pdf", Device, true);
                            }
                        }
                    }
                });
                return _ExportDataToPDFClickCommand;
            }
        }
        

        #endregion


    }
}
