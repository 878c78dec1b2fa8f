/*
 * Wires the right-hand record list and its graphs to commands for signing, saving, clearing,
 * switching the temperature unit, toggling channels and overlays, and the list's double-click and
 * context-menu actions. Most record actions ask the DatabaseLeftViewModel returned by
 * GetLeftViewModel to load an ISuperDevice for a HistoryRecordData row. They then show it with
 * SetISuperDevice, or with SetISuperDeviceList when records are compared. Compare state lives both
 * in GlobalCommon.IsCompare/GlobalCommon.Devicelist and in this view model's IsCompare/Devicelist,
 * and commands branch on both. IsUiChanged is a shared gate: redraw handlers return early while it
 * is false, and the channel commands clear it while forcing a checkbox back on. Several device
 * changes run through uc.Dispatcher.Invoke, which blocks until the UI thread has applied them.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.Parts;
using TempCentre.Model;
using ElroTia;
using DordaRelCommon;
using DordaRelCommon.Localization;
using System.IO.Ports;
using System.Drawing;
using Image = System.Drawing.Image;
using ParamArrayAttribute = System.ParamArrayAttribute;
using Microsoft.Win32;
using Brushes = System.Windows.Media.Brushes;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using System.Windows.Interop;
namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// RightdataViewModel
    /// </summary>
    public partial class RightdataViewModel : GraphViewModels
    {

        #region Command
        /// <summary>
        /// 清除数据
        /// </summary>
        public ICommand CleanDataCommand
        {
            // Created on first access and cached in _CleanDataCommand, so every later read returns
            // the same instance; the UserControl parameter is accepted but never read.
            get
            {
                if (_CleanDataCommand == null)
                    _CleanDataCommand = new DelegateCommand<UserControl>((UserControl UC) =>
                    {
                       
                        // Clearing is delegated to the left-hand view model returned by
                        // GetLeftViewModel.
                        DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                        ViewModel.CleaSelectData();

                    });
                return _CleanDataCommand;
            }
        }
        /// <summary>
        /// 保存记录
        /// </summary>
        public ICommand SaveDataCommand
        {
            get
            {
                if (_SaveDataCommand == null)
                {
                    _SaveDataCommand = new DelegateCommand(() =>
                    {
                        // IsNewModifyData is cleared only after SavaData returns, so an exception
                        // thrown while saving leaves the unsaved-changes flag set.
                        SavaData();
                        GlobalCommon.IsNewModifyData = false;
                    });
                }
                return _SaveDataCommand;
            }
        }

        /// <summary>
        /// 电子签名
        /// </summary>
        public ICommand SignDataCommand
        {
            get
            {
                if (_SignDataCommand == null)
                {
                    _SignDataCommand = new DelegateCommand(() =>
                    {
                        // A No from DeviceManagerExitDialog cancels signing before the signing
                        // dialog is opened.
                        if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;
                        // First cap check uses only the signatures already listed: with 200 or
                        // more, the signing dialog is never shown.
                        if (SingaturesSource.Count >= 200)
                        {
                            DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("Rightdata", "SignDataNum").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                            return;
                        }

                        SignatureData Sg = new SignatureData();
                        // Only a true result from the dialog proceeds; on any other result the
                        // command does nothing.
                        if ((bool)Sg.ShowDialog())
                        {
                            SignatureDataViewModel ViewModel = Sg.DataContext as SignatureDataViewModel;
                            // Only the meanings the user ticked become signatures, one record per
                            // ticked meaning.
                            List<Meanings> MeaningList = ViewModel.MeaningsList.Where(P => P.Checked).ToList();
                            // Second cap check adds the ticked meanings and refuses the whole
                            // batch rather than storing part of it: 190 existing plus 9 ticked
                            // gives 199 and is accepted, while 190 plus 10 gives 200 and nothing
                            // is stored.
                            int totalSignCount = SingaturesSource.Count + MeaningList.Count;

                            // Collects only the signatures that Add stored, so the view rows built
                            // after the loop match what was saved.
                            List<TempCentre.Model.DigitalSignature> signatureList = new List<TempCentre.Model.DigitalSignature>();

                            if (totalSignCount >= 200)
                            {
                                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("Rightdata", "SignDataNum").ToString(), MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                                return;
                            }

                            // One BLL signature object and one log object are reused for every
                            // meaning in the batch.
                            TempCentre.BLL.DigitalSignature BllDigitalSignature = new TempCentre.BLL.DigitalSignature();
                            TempCentre.BLL.OperationLog log = new TempCentre.BLL.OperationLog();
                            foreach (Meanings Mean in MeaningList)
                            {
                                // Every signature in a batch shares the shown device's serial and
                                // trip numbers and the signing user, but gets its own ID and its
                                // own timestamps read when it is built.
                                TempCentre.Model.DigitalSignature signature = new TempCentre.Model.DigitalSignature();
                                signature.MeaningDesc = Mean.Desc;
                                signature.MsgStatus = 0;
                                // Remark holds the current time as text in the current culture's
                                // format, read separately from SignTime.
                                signature.Remark = DateTime.Now.ToString();
                                // The N format gives 32 hex digits with no hyphens.
                                signature.SignatureID = Guid.NewGuid().ToString("N");
                                signature.SignTime = DateTime.Now;
                                signature.SN = Device.SerialNumber;
                                signature.TN = Device.TripNumber;
                                signature.FullName = ViewModel.LoginUser.FullName;
                                signature.UserID = ViewModel.LoginUser.Userid;
                                signature.UserName = ViewModel.LoginUser.Account;

                                //判断是否添加成功
                                bool bol = BllDigitalSignature.Add(signature);
                                // A success message and an operation-log entry follow each stored
                                // signature, so ticking three meanings can show three messages; a
                                // failed Add shows nothing and logs nothing.
                                if (bol)
                                {
                                    DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("SignatureData", "strSignedSucceeded").ToString(), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro);
                                    // The log key joins serial and trip with an underscore, so
                                    // serial A1 and trip 7 give A1_7.
                                    log.InsertSignDataLog(ViewModel.LoginUser.Account, (signature.SN + "_" + signature.TN), Mean.Desc);
                                }
                                // The signature is added to the on-screen list only when Add
                                // succeeded.
                                if (bol)
                                {
                                    SingaturesSource.Add(signature);

                                    signatureList.Add(signature);
                                }
                            }
                            // The stored signatures are turned into view rows in one call after
                            // the loop, then appended to SingaturesViewSource, so rows already
                            // there stay.
                            var viewList = BllDigitalSignature.GetModelViewList(signatureList);
                            viewList.ForEach(P =>
                            {
                                SingaturesViewSource.Add(P);
                            });


                        }
                    });
                }
                return _SignDataCommand;
            }
        }

        /// <summary>
        /// 设置温度为摄氏度
        /// </summary>
        public ICommand rbCCheckedCommand
        {
            get
            {
                if (_rbCCheckedCommand == null)
                {
                    _rbCCheckedCommand = new DelegateCommand(() =>
                    {
                        // Returns at once while IsUiChanged is false, in both compare and
                        // single-device mode.
                        if (!IsUiChanged)
                        {
                            return;
                        }
                        if (GlobalCommon.IsCompare)
                        {

                            // In compare mode, FormType 0 or a null Devicelist leaves the graphs
                            // untouched.
                            if (FormType == 0) //是否是从图表分析的菜单中打开的
                                return;
                            if (Devicelist == null)
                                return;

                            // Runs synchronously on uc's dispatcher at Send priority, so the new
                            // list is already set when RefreshFlexHeader runs afterwards.
                            uc.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                            {
                                // Every device is cloned into a new list. Clone gets true only
                                // when TempUnit is not already "C", and the rebuilt list replaces
                                // the compared set through SetISuperDeviceList.
                                List<ISuperDevice> templist = new List<ISuperDevice>();
                                foreach (ISuperDevice device in Devicelist)
                                {
                                    if (device != null && device.TempUnit != "C")
                                    {
                                        templist.Add(device.Clone(true));
                                    }
                                    else
                                    {
                                        templist.Add(device.Clone(false));
                                    }
                                }

                                SetISuperDeviceList(templist);
                            }));
                            // The header is refreshed with the unit letter only after the device
                            // list has been swapped.
                            compareGraph.RefreshFlexHeader("C");
                        }
                        else
                        {
                            // In single-device mode nothing happens when no device is shown or it
                            // already reports "C"; otherwise a Clone(true) copy is shown through
                            // SetISuperDevice with the current FormType.
                            if (Device != null && Device.TempUnit != "C")
                            {
                                uc.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                                {
                                    SetISuperDevice(Device.Clone(true), FormType);
                                }));
                            }

                        }

                    });

                }

                return _rbCCheckedCommand;
            }
        }

        /// <summary>
        /// 设置温度为华摄氏度
        /// </summary>
        public ICommand rbFCheckedCommand
        {
            get
            {
                if (_rbFCheckedCommand == null)
                {
                    _rbFCheckedCommand = new DelegateCommand(() =>
                    {
                        //转换单位数据需要重新进入不然会引起数据紊乱
                        if (GlobalCommon.IsCompare)
                        {

                            // Unlike the Celsius command, the IsUiChanged and FormType checks here
                            // run only in compare mode; the single-device branch below runs
                            // regardless of IsUiChanged.
                            if (!IsUiChanged)
                            {
                                return;
                            }
                            if (FormType == 0) //是否是从图表分析的菜单中打开的
                                return;

                            // Mirrors the Celsius branch with "F" as the target: devices not
                            // already in "F" get Clone(true), the rest Clone(false).
                            List<ISuperDevice> templist = new List<ISuperDevice>();
                            uc.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                            {
                                foreach (ISuperDevice device in Devicelist)
                                {
                                    if (device != null && device.TempUnit != "F")
                                    {
                                        templist.Add(device.Clone(true));
                                    }
                                    else
                                    {
                                        templist.Add(device.Clone(false));
                                    }
                                }

                                SetISuperDeviceList(templist);
                            }));
                            // Runs after the synchronous Invoke, so the header refresh follows the
                            // rebuilt list.
                            compareGraph.RefreshFlexHeader("F");
                        }
                        else
                        {
                            // Only a shown device not already in "F" is replaced, using the
                            // Clone(true) copy handed to SetISuperDevice.
                            if (Device != null && Device.TempUnit != "F")
                            {
                                uc.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                                {
                                    SetISuperDevice(Device.Clone(true), FormType);
                                }));
                            }
                        }
                    });
                }
                return _rbFCheckedCommand;
            }
        }

        /// <summary>
        /// 设备一二通道数据改变
        /// </summary>
        public ICommand IsShowCHChanged
        {
            get
            {
                if (_IsShowCHChanged == null)
                {
                    // Redraws through CHChanged when a channel checkbox changes, unless
                    // IsUiChanged is false.
                    _IsShowCHChanged = new DelegateCommand(() =>
                    {
                        if (IsUiChanged)
                        {
                            CHChanged();
                        }
                    });
                }
                return _IsShowCHChanged;
            }
        }

        /// <summary>
        /// Rebuilds the overview graph. In compare mode it clears the mark list and redraws the
        /// whole Devicelist; otherwise it wraps a Clone(false) copy of Device in a one-item list.
        /// With no Device shown in single mode it does nothing. Most toggle commands below end
        /// here.
        /// </summary>
        public void CHChanged()
        {
            if (IsCompare == true)
            {
                MarkListCollection.Clear();
                SetBindOverViewGraph(Devicelist);
            }
            else
            {
                if (Device != null)
                {
                    ISuperDevice device = Device.Clone(false);
                    var li = new List<ISuperDevice>() { device };
                    SetBindOverViewGraph(li);
                }
            }

        }
        /// <summary>
        /// Same branching as CHChanged, but the single-device path binds through
        /// SetBindIsViewGraph; compare mode still redraws the overview from Devicelist.
        /// </summary>
        public void IsCHChanged()
        {
            if (IsCompare == true)
            {
                MarkListCollection.Clear();
                SetBindOverViewGraph(Devicelist);
            }
            else
            {
                if (Device != null)
                {
                    ISuperDevice device = Device.Clone(false);
                    var li = new List<ISuperDevice>() { device };
                    SetBindIsViewGraph(li);
                }
            }

        }
        /// <summary>
        /// Same shape again, using SetBindIsCHViewGraph for a single device; compare mode redraws
        /// the overview from Devicelist.
        /// </summary>
        public void IsCHQChanged()
        {
            if (IsCompare == true)
            {
                MarkListCollection.Clear();
                SetBindOverViewGraph(Devicelist);
            }
            else
            {
                if (Device != null)
                {
                    ISuperDevice device = Device.Clone(false);
                    var li = new List<ISuperDevice>() { device };
                    SetBindIsCHViewGraph(li);
                }
            }

        }
        /// <summary>
        /// Same shape, using SetBindChangeTimeGraph for a single device; it is private, so only
        /// RightdataViewModel code can call it.
        /// </summary>
        private void ChangeTime()
        {
            if (IsCompare == true)
            {
                MarkListCollection.Clear();
                SetBindOverViewGraph(Devicelist);
            }
            else
            {
                if (Device != null)
                {
                    ISuperDevice device = Device.Clone(false);
                    var li = new List<ISuperDevice>() { device };
                    SetBindChangeTimeGraph(li);
                }
            }

        }


        /// <summary>
        ///  单击显示/隐藏探头通道1联动
        /// </summary>
        public ICommand IsShowCH1Unchecked
        {

            // A new command is built on every get, unlike the cached commands above, so separate
            // reads of the property return separate instances.
            get
            {
                return new DelegateCommand(() =>
                {
                    // Keeps at least one channel shown. Unchecking CH1 while CH2 is already off
                    // turns CH1 back on with IsUiChanged cleared, so gated handlers skip that
                    // forced change, then restores the flag. No redraw follows, since the visible
                    // channels end up as they were.
                    if (!IsCH2Checked)
                    {
                        IsUiChanged = false;
                        IsCH1Checked = true;
                        IsUiChanged = true;
                    }
                    else if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }

        }
        /// <summary>
        ///  单击显示/隐藏探头通道2联动
        /// </summary>
        public ICommand IsShowCH2Unchecked
        {

            get
            {
                return new DelegateCommand(() =>
                {
                    // Same rule for CH2: if CH1 is off, CH2 is forced back on without a redraw;
                    // otherwise the graph is redrawn when IsUiChanged allows.
                    if (!IsCH1Checked)
                    {
                        IsUiChanged = false;
                        IsCH2Checked = true;
                        IsUiChanged = true;
                    }
                    else if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }

        }


        /// <summary>
        /// 比较专用的CHanged
        /// </summary>
        public ICommand CompareCHChanged
        {

            get
            {
                // Channel redraw for the compare view, gated only by IsUiChanged.
                return new DelegateCommand(() =>
                {
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 报警区间线
        /// </summary>
        public ICommand IsShowAlarmLineChanged
        {
            get
            {
                return new DelegateCommand<CheckBox>(C =>
                {
                    // These overlay toggles are ignored when FormType is 1 and global compare mode
                    // is on; otherwise they redraw through CHChanged. The CheckBox parameter is
                    // not read.
                    if (FormType == 1 && GlobalCommon.IsCompare)
                        return;
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 标签显示
        /// </summary>
        public ICommand IsShowIdealRangeChanged
        {
            get
            {
                return new DelegateCommand<CheckBox>(C =>
                {
                    // Same FormType 1 and compare-mode skip as the alarm-line toggle.
                    if (FormType == 1 && GlobalCommon.IsCompare)
                        return;
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 限制标签线显示
        /// </summary>
        public ICommand IsShowLimitLineLabelChanged
        {
            get
            {
                return new DelegateCommand<CheckBox>(C =>
                {
                    // Same FormType 1 and compare-mode skip as the alarm-line toggle.
                    if (FormType == 1 && GlobalCommon.IsCompare)
                        return;
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 高亮显示
        /// </summary>
        public ICommand IsShowMarkerChanged
        {
            get
            {
                return new DelegateCommand<CheckBox>(C =>
                {
                    // Same FormType 1 and compare-mode skip as the alarm-line toggle.
                    if (FormType == 1 && GlobalCommon.IsCompare)
                        return;
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 横坐标日期
        /// </summary>
        public ICommand DateTimeXAxisCommand
        {
            get
            {
                // The date, elapsed-time and data-point axis commands all call CHChanged the same
                // way; no axis value is passed to it.
                return new DelegateCommand(() =>
                {
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 耗时
        /// </summary>
        public ICommand ElapsedtimeXAxisCommand
        {
            get
            {
                // Identical to the date-axis command: a gated CHChanged call.
                return new DelegateCommand(() =>
                {
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 数据点
        /// </summary>
        public ICommand DatapointXAxis
        {
            get
            {
                // Identical to the other axis commands: a gated CHChanged call.
                return new DelegateCommand(() =>
                {
                    if (IsUiChanged)
                    {
                        CHChanged();
                    }
                });
            }
        }
        /// <summary>
        /// 双击打开设备
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                if (_MouseDoubleClickCommand == null)
                {
                    _MouseDoubleClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        // A No from DeviceManagerExitDialog leaves the current view and compare
                        // state as they are.
                        if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;
                        // Compare mode is left on the view model and in GlobalCommon before the
                        // selection is checked, so a double-click with nothing selected still ends
                        // compare mode.
                        if (GlobalCommon.IsCompare)
                        {
                            IsCompare = false;
                            GlobalCommon.IsCompare = false;
                            GlobalCommon.Devicelist = null;
                        }
                        // An index of -1 or an empty SelectedItems both stop here.
                        if (lv.SelectedIndex == -1)
                            return;
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;
                        HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                        DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                        // The left-hand view model loads the device for the clicked record.
                        ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                        // Rows are compared by reference, so only the clicked instance ends up
                        // flagged.
                        foreach (HistoryRecordData Device in RightRecordData)
                        {
                            Device.isSelected = false;
                            if (Device == DataMode)
                                Device.isSelected = true;
                        }
                        // Flags the chosen record even if it is not an item of RightRecordData.
                        DataMode.isSelected = true;
                        // The same items are copied into a new ObservableCollection and assigned,
                        // so RightRecordData refers to a fresh instance carrying the updated
                        // isSelected flags; the left pane is then given that same instance.
                        ObservableCollection<HistoryRecordData> list = new ObservableCollection<HistoryRecordData>();

                        foreach (HistoryRecordData Device in RightRecordData)
                        {
                            list.Add(Device);
                        }
                        RightRecordData = list;

                        // The loaded device is kept in GlobalCommon.tempDevice, while the
                        // tempdevice field is cleared.
                        GlobalCommon.tempDevice = SuperDevice;

                        tempdevice = null;
                        // On the UI thread the left pane shares the record collection and the
                        // device is shown with the current FormType; Invoke waits for both.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            ViewModel.LieftRecordData = RightRecordData;
                            SetISuperDevice(SuperDevice, FormType);
                        }));


                    });
                }
                return _MouseDoubleClickCommand;
            }
        }

        /// <summary>
        /// 鼠标右键按下执行命令
        /// </summary>
        public ICommand MouseRightButtonDownCommand { get; set; }



        /// <summary>
        /// Prepares the right-click menu. Every item is made visible first, then items are
        /// collapsed by the rules below, so each call starts from a full menu rather than from the
        /// previous state.
        /// </summary>
        private void MouseRightButtonDownCommandCommandExec(RoutedEventArgs e)
        {
            ViewDataVisibility = Visibility.Visible;
            ExportDataVisibility = Visibility.Visible;
            DeleDataVisibility = Visibility.Visible;
            ComparisonDataVisibility = Visibility.Visible;
            AddComparisonDataVisibility = Visibility.Visible;
            RemoveComparisonDataVisibility = Visibility.Visible;
            ExitComparisonDataVisibility = Visibility.Visible;
            ExportDataToTPSVisibility = Visibility.Visible;
            ExportDataToPDFVisibility = Visibility.Visible;
            ExportDataToExcelVisibility = Visibility.Visible;
            AllVisibility = Visibility.Visible;
            EditRecordNameVisibility = Visibility.Visible;

            // VisualUpwardSearch starts from the clicked element; if it yields no ListView,
            // AllCollapsed hides the whole menu.
            var lv = VisualUpwardSearch<ListView>(e.OriginalSource as DependencyObject) as ListView;
            if (lv == null)
            {
                AllCollapsed();
                return;
            }

            lv.Focus();
            // Marking the event handled stops the right-click from being routed to further
            // handlers.
            e.Handled = true;

            // Outside compare mode an empty selection gives no menu; in compare mode the menu is
            // built even with nothing selected.
            if (lv.SelectedItems.Count == 0 && GlobalCommon.IsCompare == false)
            {
                AllCollapsed();
                return;
            }

            if (GlobalCommon.IsCompare)
            {
                ViewDataVisibility = Visibility.Collapsed;
                DeleDataVisibility = Visibility.Collapsed;
                ComparisonDataVisibility = Visibility.Collapsed;
                ExportDataVisibility = Visibility.Collapsed;
                EditRecordNameVisibility = Visibility.Collapsed;
            }

            // Compare mode hides view, delete, compare, export and rename, leaving the add, remove
            // and exit compare items plus the TPS, PDF and Excel exports.
            if (GlobalCommon.IsCompare)
            {
                ViewDataVisibility = Visibility.Collapsed;
                DeleDataVisibility = Visibility.Collapsed;
                ComparisonDataVisibility = Visibility.Collapsed;
                ExportDataVisibility = Visibility.Collapsed;
                EditRecordNameVisibility = Visibility.Collapsed;
            }
            else
            {
                // With one selected record the add, remove and exit compare items are hidden. With
                // several, view and rename are hidden as well, leaving export, delete, compare and
                // the format exports.
                if (lv.SelectedItems.Count == 1)
                {
                    AddComparisonDataVisibility = Visibility.Collapsed;
                    RemoveComparisonDataVisibility = Visibility.Collapsed;
                    ExitComparisonDataVisibility = Visibility.Collapsed;
                }
                else
                {
                    ViewDataVisibility = Visibility.Collapsed;
                    RemoveComparisonDataVisibility = Visibility.Collapsed;
                    AddComparisonDataVisibility = Visibility.Collapsed;
                    ExitComparisonDataVisibility = Visibility.Collapsed;
                    EditRecordNameVisibility = Visibility.Collapsed;
                }

            }
            // Permission "4" decides deletion: with it, delete keeps whatever the rules above
            // chose; without it, delete is always hidden.
            if (GlobalCommon.ISauthority("4"))
            {
                if (DeleDataVisibility == Visibility.Visible)
                {
                    DeleDataVisibility = Visibility.Visible;
                }
                else
                {
                    DeleDataVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                DeleDataVisibility = Visibility.Collapsed;
            }


        }



        /// <summary>
        /// 查看数据
        /// </summary>
        public ICommand ViewDataClickCommand
        {
            get
            {
                if (_ViewDataClickCommand == null)
                {
                    _ViewDataClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        // No exit prompt is shown here. Global compare mode is cleared before the
                        // selection check, so even a rejected attempt drops
                        // GlobalCommon.Devicelist; the view model's own IsCompare is cleared later
                        // on the UI thread.
                        if (GlobalCommon.IsCompare)
                        {
                            GlobalCommon.IsCompare = false;
                            GlobalCommon.Devicelist = null;
                        }
                        // Exactly one record must be selected; zero or several show the
                        // ViewDataMessage text and stop.
                        if (lv.SelectedItems.Count != 1)
                        {
                            System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("DatabaseLeft", "ViewDataMessage").ToString());
                            return;
                        }
                        HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;
                        DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                        ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                        // Flags the viewed row by reference and copies the rows into a new
                        // ObservableCollection, as the double-click command does.
                        foreach (HistoryRecordData Device in RightRecordData)
                        {
                            Device.isSelected = false;
                            if (Device == DataMode)
                                Device.isSelected = true;
                        }
                        ObservableCollection<HistoryRecordData> list = new ObservableCollection<HistoryRecordData>();

                        foreach (HistoryRecordData Device in RightRecordData)
                        {
                            list.Add(Device);
                        }


                        RightRecordData = list;


                        GlobalCommon.tempDevice = SuperDevice;

                        tempdevice = null;
                        // A single synchronous UI-thread call turns compare mode off, shows the
                        // device and gives the left pane the shared record list.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            IsCompare = false;
                            SetISuperDevice(SuperDevice, FormType);
                            ViewModel.LieftRecordData = RightRecordData;
                        }));
                    });
                }
                return _ViewDataClickCommand;
            }
        }

        /// <summary>
        /// TPS导出
        /// </summary>
        public ICommand RightExportDataToTPSClickCommand
        {
            get
            {
                if (_RightExportDataToTPSClickCommand == null)
                {
                    _RightExportDataToTPSClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        // TPS export does nothing in compare mode.
                        if (GlobalCommon.IsCompare)
                        {

                        }
                        else
                        {
                            // One selected row is exported through this view model's ExportFile
                            // with its loaded device. Any other count goes to the left view
                            // model's ExportFile with the records, so a selection of zero passes
                            // an empty list.
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;

                                DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                                ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                                ExportFile("tps", SuperDevice);

                            }
                            else
                            {
                                List<HistoryRecordData> DataModeList = new List<HistoryRecordData>();
                                foreach (var o in lv.SelectedItems)
                                {
                                    // Each item is cast with as, so an item that is not a
                                    // HistoryRecordData is added as null.
                                    HistoryRecordData DataMode = o as HistoryRecordData;
                                    DataModeList.Add(DataMode);
                                }
                                DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                                ViewModel.ExportFile("tps", DataModeList);
                            }

                        }
                    });
                }
                return _RightExportDataToTPSClickCommand;
            }
        }



        /// <summary>
        /// PDF导出
        /// </summary>
        public ICommand RightExportDataToPDFClickCommand
        {
            get
            {
                if (_RightExportDataToPDFClickCommand == null)
                {
                    // Same routing as the TPS export, with the format string "pdf".
                    _RightExportDataToPDFClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;

                        if (GlobalCommon.IsCompare)
                        {

                        }
                        else
                        {
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;

                                DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                                ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                                ExportFile("pdf", SuperDevice);

                            }
                            else
                            {
                                List<HistoryRecordData> DataModeList = new List<HistoryRecordData>();
                                foreach (var o in lv.SelectedItems)
                                {
                                    HistoryRecordData DataMode = o as HistoryRecordData;
                                    DataModeList.Add(DataMode);
                                }
                                DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                                ViewModel.ExportFile("pdf", DataModeList);
                            }
                        }
                    });
                }
                return _RightExportDataToPDFClickCommand;
            }
        }

        /// <summary>
        ///Excel导出
        /// </summary>
        public ICommand RightExportDataToExcelClickCommand
        {
            get
            {
                if (_RightExportDataToExcelClickCommand == null)
                {
                    // Same routing as the TPS export, with the format string "xls".
                    _RightExportDataToExcelClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;
                        if (GlobalCommon.IsCompare)
                        {

                        }
                        else
                        {
                            if (lv.SelectedItems.Count == 1)
                            {
                                HistoryRecordData DataMode = lv.SelectedItem as HistoryRecordData;

                                DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                                ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                                ExportFile("xls", SuperDevice);

                            }
                            else
                            {
                                List<HistoryRecordData> DataModeList = new List<HistoryRecordData>();
                                foreach (var o in lv.SelectedItems)
                                {
                                    HistoryRecordData DataMode = o as HistoryRecordData;
                                    DataModeList.Add(DataMode);
                                }
                                DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                                ViewModel.ExportFile("xls", DataModeList);
                            }
                        }





                    });
                }
                return _RightExportDataToExcelClickCommand;
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public ICommand DeleDataClickCommand
        {
            get
            {
                if (_DeleDataClickCommand == null)
                {
                    _DeleDataClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        // Nothing happens without a selection. Otherwise the wait cursor is shown
                        // and stays until the end, whether or not the user confirms.
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;

                        lv.Cursor = Cursors.Wait;
                        // Deletion goes ahead only when the message box returns Yes.
                        if (System.Windows.Forms.DialogResult.Yes == DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("DatabaseLeft", "DelMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, MessageBoxButtons.YesNo))
                        {

                            TempCentre.BLL.Device bllDevice = new TempCentre.BLL.Device();


                            // Each selected record is logged under the current user before it is
                            // removed by serial and trip number; a new log object is made for each
                            // record.
                            for (int i = 0; i < lv.SelectedItems.Count; i++)
                            {
                                HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;
                                TempCentre.BLL.OperationLog log = new TempCentre.BLL.OperationLog();
                                log.InsertDeleteRecordLog(GlobalCommon.User.Account, (DataMode.SerialNum + "_" + DataMode.TripNum));
                                bllDevice.DelRecord(DataMode.SerialNum, DataMode.TripNum);
                            }




                            // After deleting, the global tempDevice is cleared and the list is
                            // reloaded from the left view model rather than edited in place.
                            GlobalCommon.tempDevice = null;

                            DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                            RightRecordData = ViewModel.GetData();
                            int count = ViewModel.GetRecordCount();

                            // The counter text is TotalCount, a slash, then the count from
                            // GetRecordCount; with TotalCount 20 and a count of 18 it reads 20/18.
                            whereRecords = TotalCount + "/" + count;
                            // Passing null clears the shown device before the left pane gets the
                            // reloaded list.
                            SetISuperDevice(null, FormType);
                            ViewModel.LieftRecordData = RightRecordData;

                        }
                        // Resetting to null returns the ListView to its default cursor on both the
                        // confirmed and the cancelled path.
                        lv.Cursor = null;
                    });
                }
                return _DeleDataClickCommand;
            }
        }
        /// <summary>
        /// 多条数据比较
        /// </summary>
        public ICommand ComparisonDataClickCommand
        {
            get
            {
                if (_ComparisonDataClickCommand == null)
                {
                    _ComparisonDataClickCommand = new DelegateCommand<ListView>((ListView lv) =>
                    {
                        // The exit prompt and the selection checks come first; only after them is
                        // global compare mode switched on and tempdevice cleared.
                        if (DeviceManagerExitDialog() == System.Windows.Forms.DialogResult.No)
                            return;
                        if (lv.SelectedIndex == -1)
                            return;
                        if (lv.SelectedItems == null || lv.SelectedItems.Count == 0)
                            return;
                        GlobalCommon.IsCompare = true;

                        tempdevice = null;

                        // Devicelist is created or emptied, so each comparison holds only the
                        // current selection and the limit below counts selected rows alone: 50 are
                        // accepted, while 51 show ExceedMessage and add nothing.
                        if (GlobalCommon.Devicelist == null)
                        {
                            GlobalCommon.Devicelist = new List<ISuperDevice>();
                        }
                        else
                        {
                            GlobalCommon.Devicelist.Clear();

                        }
                        if (GlobalCommon.Devicelist.Count + lv.SelectedItems.Count > 50)
                        {
                            DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("DatabaseLeft", "ExceedMessage").ToString(), MessageBoxIcon.Exclamation, GlobalCommon.isPro, MessageBoxButtons.OK);
                            return;
                        }
                        DatabaseLeftViewModel ViewModel = GetLeftViewModel();
                        for (int i = 0; i < lv.SelectedItems.Count; i++)
                        {
                            HistoryRecordData DataMode = lv.SelectedItems[i] as HistoryRecordData;

                            // A row whose serial and trip pair matches a device already added is
                            // skipped, so duplicates load once. A device whose TempUnit is not "C"
                            // is replaced by Clone(true) before being added.
                            if (!GlobalCommon.Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                            {
                                ISuperDevice SuperDevice = ViewModel.GetDevice(DataMode);
                                if (SuperDevice.TempUnit != "C")
                                    SuperDevice = SuperDevice.Clone(true);

                                GlobalCommon.Devicelist.Add(SuperDevice);
                            }



                        }
                        // A row is flagged isSelected when its serial and trip match any compared
                        // device; every other row is cleared.
                        foreach (HistoryRecordData Data in RightRecordData)
                        {
                            Data.isSelected = false;
                            foreach (ISuperDevice SuperDevice in GlobalCommon.Devicelist)
                            {
                                if (Data.SerialNum == SuperDevice.SerialNumber && Data.TripNum == SuperDevice.TripNumber)
                                {
                                    Data.isSelected = true;
                                }
                            }

                        }
                        // Copied into a new collection and assigned, as in the view commands, so
                        // RightRecordData refers to a fresh instance.
                        ObservableCollection<HistoryRecordData> list = new ObservableCollection<HistoryRecordData>();

                        foreach (HistoryRecordData Device in RightRecordData)
                        {
                            list.Add(Device);
                        }

                        RightRecordData = list;
                        GlobalCommon.tempDevice = null;


                        // On the UI thread compare mode is turned on, the single Device cleared,
                        // the compared list shown through SetISuperDeviceList, and the left pane
                        // given the same record list.
                        uc.Dispatcher.Invoke(new Action(() =>
                        {
                            IsCompare = true;
                            Device = null;
                            SetISuperDeviceList(GlobalCommon.Devicelist);
                            ViewModel.LieftRecordData = RightRecordData;
                        }));

                    });
                }
                return _ComparisonDataClickCommand;
            }
        }

        #endregion

     

    }
}
