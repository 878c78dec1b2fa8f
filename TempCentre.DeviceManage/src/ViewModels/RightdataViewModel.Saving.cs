/*
 * Saves the logger record shown in this view model to the database, and decides whether leaving
 * the view should first ask to save. SaveNewData checks whether a row with the same serial and
 * trip number already exists. If so, a dialog lets the user add a renamed copy, update the row or
 * overlap it, and each choice builds the device, alarm, log-config, report, point and mark data
 * through the Generate helpers before making one BLL save call. After each save, an operation-log
 * entry picked by DataType is written, and AfterSave reports the outcome and clears IsSave and
 * DataType. The exit dialogs rely on beforeSave returning -1 when no prompt is needed, which
 * includes right after a successful save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TempCentre.Model;
using TempCentre.BLL;
using DordaRelCommon;
using ElroTia;
using System.Windows;
using TempCentre.DeviceManage.Page;
using ZedGraph;
using TempCentre.DeviceManage.Parts;
using DordaRelCommon.Localization;
using OxyPlot;
using OxyPlot.Series;
using TempCentre.DeviceManage.Models;
using System.Data;
using System.Globalization;
using C1.WPF.FlexGrid;
using System.Drawing.Drawing2D;
using System.Linq;
using ReportEditor = TempCentre.Model.ReportEditor;
using DigitalSignature = TempCentre.Model.DigitalSignature;
using MarkList = TempCentre.Model.MarkList;

namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        #region 保存

        /// <summary>
        /// Returns true when a save succeeded, or when the dialog returned a choice other than the
        /// three handled ones. Returns false for a null Tag, a dismissed dialog or a failed BLL
        /// save. oldTripNumber is captured first because the SaveNew branch rewrites
        /// Tag.TripNumber, while marks and signatures must still be read from the existing trip.
        /// </summary>
        private bool SaveNewData(ISuperDevice Tag)
        {
            bool IsOk = false;
            if (Tag != null)
            {
                TempCentre.BLL.Device bll = new TempCentre.BLL.Device();
                string oldTripNumber = Tag.TripNumber;

                // An existing row for this serial and trip number brings up the choice dialog;
                // otherwise the record is added directly in the else branch.
                if (bll.Exists(Tag.SerialNumber, Tag.TripNumber))
                {
                    TempCentreMessageBox msgBox = new TempCentreMessageBox(Tag);
                    // ShowDialog returns a nullable bool and only a true result continues, so a
                    // dismissed dialog leaves IsOk false and nothing is written.
                    if (msgBox.ShowDialog().Value)
                    {
                        DordaRelCommon.TempCentreMessageBoxType ResultInt = msgBox.TempCentreMessageResult;
                        List<MarkList> Marklist = null;
                        List<TempCentre.Model.DigitalSignature> Signaturelist = null;
                        if (ResultInt == DordaRelCommon.TempCentreMessageBoxType.SaveNew)
                        {
                            int RenameCount = 0;
                            // When IsNewModifyData is false, the record name is resolved against
                            // the old trip number before the rename below. When it is true, the
                            // same lookup is done after the rename, against the new trip number.
                            if (!GlobalCommon.IsNewModifyData)
                                Tag.RecordName = bll.GetDeviceRecordName(Tag.SerialNumber, Tag.TripNumber, Tag.RecordName);

                            // The new trip number keeps everything before the first "_X" or "("
                            // and appends a counter from the BLL. Example: "A12_X2" with
                            // GetDeviceInfoNumber returning 3 becomes "A12_X3"; "T05(1)" with
                            // GetDeviceRenameNumber returning 2 becomes "T05(2)", and plain "T05"
                            // becomes "T05(2)".
                            if (Tag.TripNumber.IndexOf("_X") > -1)
                            {
                                // OldTripNumber is kept because the trim and reset log entries
                                // record both the old and the new serial_trip names.
                                Tag.OldTripNumber = Tag.TripNumber;
                                RenameCount = bll.GetDeviceInfoNumber(Tag.SerialNumber, Tag.TripNumber);
                                Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("_X")) + "_X" + RenameCount;
                            }
                            else
                            {
                                Tag.OldTripNumber = Tag.TripNumber;
                                RenameCount = bll.GetDeviceRenameNumber(Tag.SerialNumber, Tag.TripNumber);
                                if (Tag.TripNumber.IndexOf("(") > -1)
                                {
                                    Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("(")) + "(" + RenameCount + ")";
                                }
                                else
                                {
                                    Tag.TripNumber = Tag.TripNumber + "(" + RenameCount + ")";
                                }
                            }

                            // Marks are read under the old trip number, then each copy gets a
                            // fresh MarkID and the new trip number, so they are stored as rows of
                            // the renamed record instead of reusing the originals' IDs.
                            Marklist = GenerateMarkList(Tag, oldTripNumber);
                            Marklist.ForEach(P =>
                            {
                                P.MarkID = Guid.NewGuid().ToString("N");
                                P.TN = Tag.TripNumber;
                            });

                            // Signatures are copied the same way: read under the old trip, then
                            // given new SignatureIDs and the new trip number.
                            Signaturelist = GenerateDigitalSignature(Tag.SerialNumber, oldTripNumber);
                            Signaturelist.ForEach(P =>
                            {
                                P.SignatureID = Guid.NewGuid().ToString("N");
                                P.TN = Tag.TripNumber;
                            });
                            if (GlobalCommon.IsNewModifyData)//如果是修改数据重命名，添加数据库数据
                                Tag.RecordName = bll.GetDeviceRecordName(Tag.SerialNumber, Tag.TripNumber, Tag.RecordName);

                            // The Generate helpers look up stored rows by the now-renamed trip
                            // number, so whatever they find or create is keyed to the new trip.
                            // Passing true makes the device row take Tag.RecordName.
                            IsOk = bll.SaveAddRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), Signaturelist, GenerateLogConfigObject(Tag), report.GetData((ISuperDevice)Tag), GeneratePointInfo(Tag), Marklist);
                            if (IsOk)
                            {
                                // The log kind follows DataType: 1 writes a trim entry and 4 a
                                // reset-alarm-settings entry, both with the old and new
                                // serial_trip names. Any other value writes a plain save entry
                                // with the current name only.
                                TempCentre.BLL.OperationLog bl = new TempCentre.BLL.OperationLog();
                                if (DataType == 1)
                                {
                                    bl.InsertTrimDataLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                                else if (DataType == 4)
                                {
                                    bl.InsertResetAlarmSettingsLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                                else
                                {
                                    bl.InsertSaveRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }

                            }
                            // AfterSave runs whether or not the save worked, so the user always
                            // sees either the success or the failure message.
                            AfterSave(IsOk, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                        else if (ResultInt == DordaRelCommon.TempCentreMessageBoxType.Updata)
                        {
                            // Update keeps the trip number, sends no signature list and calls
                            // report.GetData with false. GenerateDevice with false keeps the
                            // stored record name, or uses serial_trip when none is stored.
                            Marklist = GenerateMarkList(Tag, oldTripNumber);
                            IsOk = bll.SaveUpdateRecord(GenerateDevice(Tag, false), GenerateAlarmConfig(Tag), null, GenerateLogConfigObject(Tag), report.GetData((ISuperDevice)Tag, false), GeneratePointInfo(Tag), Marklist);
                            if (IsOk)
                            {
                                TempCentre.BLL.OperationLog bl = new TempCentre.BLL.OperationLog();
                                if (DataType == 1)
                                {
                                    bl.InsertTrimDataLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                                else if (DataType == 4)
                                {
                                    bl.InsertResetAlarmSettingsLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                                else
                                {
                                    bl.InsertSaveRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                            }
                            AfterSave(IsOk, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                        else if (ResultInt == DordaRelCommon.TempCentreMessageBoxType.Overlap)
                        {
                            // Overlap keeps the trip number and passes the existing marks and
                            // signatures without new IDs. Passing true makes the device row take
                            // Tag.RecordName.
                            Marklist = GenerateMarkList(Tag, oldTripNumber);
                            Signaturelist = GenerateDigitalSignature(Tag.SerialNumber, oldTripNumber);
                            IsOk = bll.SavaOverlapRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), Signaturelist, GenerateLogConfigObject(Tag), report.GetData((ISuperDevice)Tag, false), GeneratePointInfo(Tag), Marklist);
                            if (IsOk)
                            {
                                TempCentre.BLL.OperationLog bl = new TempCentre.BLL.OperationLog();
                                if (DataType == 1)
                                {
                                    bl.InsertTrimDataLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                                else if (DataType == 4)
                                {
                                    bl.InsertResetAlarmSettingsLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                                else
                                {
                                    bl.InsertSaveRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                                }
                            }
                            AfterSave(IsOk, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                        else
                        {
                            // Any other dialog result counts as success, with no save and no
                            // message.
                            IsOk = true;
                        }
                    }
                }
                else
                { 
                    // No row exists yet, so the record name is resolved and the record is added
                    // with its marks and without a signature list.
                    List<MarkList> Marklist = GenerateMarkList(Tag, oldTripNumber);
                    Tag.RecordName = bll.GetDeviceRecordName(Tag.SerialNumber, Tag.TripNumber, Tag.RecordName);
                    IsOk = bll.SaveAddRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), null, GenerateLogConfigObject(Tag), report.GetData((ISuperDevice)Tag),  GeneratePointInfo(Tag), Marklist);
                    if (IsOk)
                    {
                        TempCentre.BLL.OperationLog bl = new TempCentre.BLL.OperationLog();
                        if (DataType == 1)
                        {
                            bl.InsertTrimDataLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                        else if (DataType == 4)
                        {
                            bl.InsertResetAlarmSettingsLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                        else
                        {
                            bl.InsertSaveRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                        }
                    }
                    AfterSave(IsOk, Tag.SerialNumber + "_" + Tag.TripNumber);
                }
            }
            // The flag is cleared on every path, including a null Tag or a dismissed dialog, so it
            // affects only one save attempt.
            GlobalCommon.IsNewModifyData = false;
            return IsOk;
        }

        /// <summary>
        /// Always stores the record as a renamed copy, without asking and without checking whether
        /// the serial and trip number already exist. The rename, the copying of marks and
        /// signatures and the logging follow the SaveNew branch of SaveNewData. However, the device
        /// row is built with isUpdata false, so its record name is the stored one, or serial_trip
        /// for a new row, rather than Tag.RecordName. IsNewModifyData is neither read nor reset
        /// here.
        /// </summary>
        private bool SaveNewForDeletedData(ISuperDevice Tag)
        {
            bool IsOk = false;
            if (Tag != null)
            {
                TempCentre.BLL.Device bll = new TempCentre.BLL.Device();
                string oldTripNumber = Tag.TripNumber;

                List<MarkList> Marklist = null;
                List<TempCentre.Model.DigitalSignature> Signaturelist = null;

                int RenameCount = 0;
                // Same suffix rule as SaveNewData: the counter from the BLL replaces anything
                // after the first "_X" or "(", or a "(n)" suffix is appended.
                if (Tag.TripNumber.IndexOf("_X") > -1)
                {
                    Tag.OldTripNumber = Tag.TripNumber;
                    RenameCount = bll.GetDeviceInfoNumber(Tag.SerialNumber, Tag.TripNumber);
                    Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("_X")) + "_X" + RenameCount;
                }
                else
                {
                    Tag.OldTripNumber = Tag.TripNumber;
                    RenameCount = bll.GetDeviceRenameNumber(Tag.SerialNumber, Tag.TripNumber);
                    if (Tag.TripNumber.IndexOf("(") > -1)
                    {
                        Tag.TripNumber = Tag.TripNumber.Substring(0, Tag.TripNumber.IndexOf("(")) + "(" + RenameCount + ")";
                    }
                    else
                    {
                        Tag.TripNumber = Tag.TripNumber + "(" + RenameCount + ")";
                    }
                }

                // oldTripNumber was captured before the rename, so marks and signatures come from
                // the source trip and are re-keyed to the new one with fresh IDs.
                Marklist = GenerateMarkList(Tag, oldTripNumber);
                Marklist.ForEach(P =>
                {
                    P.MarkID = Guid.NewGuid().ToString("N");
                    P.TN = Tag.TripNumber;
                });

                Signaturelist = GenerateDigitalSignature(Tag.SerialNumber, oldTripNumber);
                Signaturelist.ForEach(P =>
                {
                    P.SignatureID = Guid.NewGuid().ToString("N");
                    P.TN = Tag.TripNumber;
                });

                IsOk = bll.SaveAddRecord(GenerateDevice(Tag, false), GenerateAlarmConfig(Tag), Signaturelist, GenerateLogConfigObject(Tag), report.GetData((ISuperDevice)Tag), GeneratePointInfo(Tag), Marklist);
                if (IsOk)
                {
                    TempCentre.BLL.OperationLog bl = new TempCentre.BLL.OperationLog();
                    if (DataType == 1)
                    {
                        bl.InsertTrimDataLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                    else if (DataType == 4)
                    {
                        bl.InsertResetAlarmSettingsLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                    else
                    {
                        bl.InsertSaveRecordLog(GlobalCommon.User.Account, Tag.SerialNumber + "_" + Tag.TripNumber);
                    }
                }
                AfterSave(IsOk, Tag.SerialNumber + "_" + Tag.TripNumber);
            }
            return IsOk;
        }
        /// <summary>
        /// Handles the outcome like AfterSave, but without reloading through GetChangData and with
        /// an Asterisk icon on success. Setting IsSave to -1 makes beforeSave return -1, so a later
        /// exit does not ask to save again. DataRecordName is refreshed from Device.RecordName.
        /// </summary>
        bool AfterChangeSave(bool is0k, string RecordID)
        {
            if (is0k)
            {
                Device.IsSave = -1;
                DataType = 0;
                DataRecordName = Device.RecordName;
                // The SaveOK resource is a format string whose placeholder receives RecordID, the
                // serial_trip name.
                DordaRelCommon.Utils.ShowMessageBox(String.Format(ThemResExt.GetThemeRes("Rightdata", "SaveOK").ToString(), RecordID), System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                DataType = 0;
                VisibilityTrimData = Visibility.Visible;
                VisibilityCancelTrimData = Visibility.Collapsed;
            }
            else
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("Rightdata", "SaveFailed").ToString(), System.Windows.Forms.MessageBoxIcon.Hand, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
            }
            return is0k;
        }
        /// <summary>
        /// Called after every save attempt in this file. On success it clears the pending-save
        /// state (IsSave -1, DataType 0), shows the saved name, reloads through GetChangData(true)
        /// and restores the trim buttons. On failure it only shows the failure message and leaves
        /// that state as it was, so the exit prompt still appears.
        /// </summary>
        bool AfterSave(bool is0k, string RecordID)
        {
            if (is0k)
            {
                Device.IsSave = -1;
                DataType = 0;
                DataRecordName = Device.RecordName;
                DordaRelCommon.Utils.ShowMessageBox(String.Format(ThemResExt.GetThemeRes("Rightdata", "SaveOK").ToString(), RecordID), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                DataType = 0;
                GetChangData(true);
                VisibilityTrimData = Visibility.Visible;
                VisibilityCancelTrimData = Visibility.Collapsed;
            }
            else
            {
                DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("Rightdata", "SaveFailed").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
            }
            return is0k;
        }

        /// <summary>
        /// 退出管理界面的处理
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult DeviceManagerExitDialog()
        {
            // OK lets the caller leave and No asks it to stay. Window types 1 and 3, and any type
            // other than 0 or 2, return OK without a prompt.
            System.Windows.Forms.DialogResult yn = System.Windows.Forms.DialogResult.OK;
            if (GlobalCommon.WindowType == 3 || GlobalCommon.WindowType == 1) return System.Windows.Forms.DialogResult.OK;

            if ((GlobalCommon.WindowType == 0 || GlobalCommon.WindowType == 2))
            {
                if (GlobalCommon.WindowType == 2) //窗口类型为比对数据下时
                {
                    // In window type 2 an active comparison skips the prompt.
                    if (IsCompare == true) return System.Windows.Forms.DialogResult.OK;
                }
                // beforeSave returns -1 when there is no device or its status means no prompt is
                // offered; then the default OK is returned.
                if (beforeSave() != -1)
                {
                    System.Windows.Forms.DialogResult savedialog = System.Windows.Forms.DialogResult.No;
                    // The question depends on DataType: 1 asks about the trimmed data of this
                    // serial_trip, 4 uses the alarm reset message and anything else uses the
                    // general save question.
                    if (DataType == 1)
                    {
                        //是否保存此次剔除过的数据？
                        savedialog = DordaRelCommon.Utils.ShowMessageBox(String.Format(ThemResExt.GetThemeRes("Rightdata", "TrimMessg").ToString(),
                                                                           Device.SerialNumber + "_" + Device.TripNumber), System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                           GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    }
                    else if (DataType == 4)
                    {
                        savedialog = DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("ChangeAlarms", "ResetMessg").ToString(),
                            System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    }
                    else
                    {
                        savedialog = DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "beforeSave").ToString(),
                            System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    }
                    // Yes or OK saves and allows leaving only if SavaData succeeds, No leaves
                    // without saving and Cancel blocks leaving. For example, a failed save returns
                    // No, so the view stays open.
                    if (savedialog == System.Windows.Forms.DialogResult.OK || savedialog == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (SavaData())
                            yn = System.Windows.Forms.DialogResult.OK;
                        else
                            yn = System.Windows.Forms.DialogResult.No;
                    }
                    else if (savedialog == System.Windows.Forms.DialogResult.No)
                    {
                        yn = System.Windows.Forms.DialogResult.OK;
                    } else if (savedialog == System.Windows.Forms.DialogResult.Cancel)
                    {
                        yn = System.Windows.Forms.DialogResult.No;
                    }
                }
            }
            return yn;
        }

        /// <summary>
        /// 退出窗口时提示是否保存剔除的数据
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult DeviceManagerExitDialog(bool trimFlag)
        {
            // Shows the same prompts as the parameterless overload; only the mapping of the answer
            // below differs.
            System.Windows.Forms.DialogResult yn = System.Windows.Forms.DialogResult.OK;
            if (GlobalCommon.WindowType == 3 || GlobalCommon.WindowType == 1) return System.Windows.Forms.DialogResult.OK;

            if ((GlobalCommon.WindowType == 0 || GlobalCommon.WindowType == 2))
            {
                if (GlobalCommon.WindowType == 2) //窗口类型为比对数据下时
                {
                    if (IsCompare == true) return System.Windows.Forms.DialogResult.OK;
                }
                if (beforeSave() != -1)
                {
                    System.Windows.Forms.DialogResult savedialog = System.Windows.Forms.DialogResult.No;
                    if (DataType == 1)
                    {
                        //是否保存此次剔除过的数据？
                        savedialog = DordaRelCommon.Utils.ShowMessageBox(String.Format(ThemResExt.GetThemeRes("Rightdata", "TrimMessg").ToString(),
                                                                          Device.SerialNumber + "_" + Device.TripNumber), System.Windows.Forms.MessageBoxIcon.Asterisk,
                                                                          GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    }
                    else if (DataType == 4)
                    {
                        savedialog = DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("ChangeAlarms", "ResetMessg").ToString(),
                            System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    }
                    else
                    {
                        savedialog = DordaRelCommon.Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "beforeSave").ToString(),
                            System.Windows.Forms.MessageBoxIcon.Asterisk, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    }
                    if (savedialog == System.Windows.Forms.DialogResult.OK || savedialog == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (SavaData())
                            yn = System.Windows.Forms.DialogResult.OK;
                        else
                            yn = System.Windows.Forms.DialogResult.No;
                    }
                    else
                        yn = savedialog;
                }
            }

            return yn;
        }
        /// <summary>
        /// Returns -1 when no save prompt is needed, otherwise Device.IsSave. For a new device, -1
        /// results when RunStatus is waiting to start, running, paused, pulled out, mission
        /// complete or force stopped. For any other device, only waiting to start and running give
        /// -1.
        /// </summary>
        public int beforeSave()
        {
            if (Device == null)
                return -1;
            if (Device.IsNewDevice)
            {
                // The negated chain of inequalities is true exactly when RunStatus equals one of
                // the five listed values, and the or adds force stop as a sixth.
                if (!(Device.RunStatus != (int)RunStatus.IsWaitToStart &&
                    Device.RunStatus != (int)RunStatus.IsRunning &&
                    Device.RunStatus != (int)RunStatus.IsPaused &&
                    Device.RunStatus != (int)RunStatus.IsPulledOut &&
                    Device.RunStatus != (int)RunStatus.IsMissionComplete) ||
                    Device.RunStatus == (int)RunStatus.IsForceStop)
                    return -1;
            }
            else
            {
                if ((Device.RunStatus == (int)RunStatus.IsWaitToStart || Device.RunStatus == (int)RunStatus.IsRunning))
                    return -1;
            }
            return Device.IsSave;
            }
        /// <summary>
        /// Packs the current device, its report editor and list copies of the mark and signature
        /// collections. ToList takes snapshots, so later changes to the collections do not reach
        /// the returned object. Editor stays unset when Device is null, while the lists are still
        /// copied.
        /// </summary>
        public DeviceModificationMode GetAllData()
        {
            DeviceModificationMode AllData = new DeviceModificationMode();
            AllData.Tag = Device;
            if (Device != null)
                AllData.Editor = report.GetData(Device);
            AllData.Marklist = MarkListCollection.ToList();
            AllData.DigitalSignatureList = DigitalSignatureCollection.ToList();
            return AllData;
        }
        /// <summary>
        /// GetData and GetCompareData only delegate to the report object and change no state of
        /// this view model.
        /// </summary>
        public ReportEditor GetData(ISuperDevice Tag)
        {
            return report.GetData(Tag);
        }
        public ReportEditor GetCompareData(List<ISuperDevice> Devicelist)
        {
            return report.GetCompareData(Devicelist);
        }
        #endregion
        /// <summary>
        /// Loads a record handed over from elsewhere. It sets DataType to 2 and empties both
        /// collections before refilling them, so nothing from the previous record remains. It then
        /// stores the editor, binds the device, passes everything to the report and redraws the
        /// overview graph. A null Marklist is skipped, but Signaturelist is iterated without a
        /// check, so it must not be null.
        /// </summary>
        public void SetData(ISuperDevice Tag, List<DigitalSignature> Signaturelist, List<MarkList> Marklist, ReportEditor editor)
        {
            DataType = 2;
            DigitalSignatureCollection.Clear(); //报表电子签名集合ObservableCollection初始化，数据清空处理
            MarkListCollection.Clear();//报表标记集合ObservableCollection初始化，数据清空处理

            this.editor = editor; //deviceviewmodel中报表编辑界面的对象editor赋值中转过来的数据

            SetISuperDevice(Tag, 2);

            if (Marklist != null)
                Marklist.ForEach(P =>
                {
                    MarkListCollection.Add(P);
                });
            Signaturelist.ForEach(P =>
            {
                DigitalSignatureCollection.Add(P);
            });
            if (report != null)
            {
                // The report receives the same editor and signature list as the collections, plus
                // this view model.
                report.SetData(Tag, editor, Signaturelist, this);
            }

            // The graph is given a copy made by Clone(false) rather than Tag itself. Without a
            // Tag, the graph is bound to null with the marks only.
            ISuperDevice deviceclone = null;
            if (Tag != null)
            {
                deviceclone = Tag.Clone(false);
                SetBindOverViewGraph(new List<ISuperDevice>() { deviceclone }, Marklist, 1);
            }
            else
            {
                SetBindOverViewGraph(null, Marklist, 1);
            }
        }

        /// <summary>
        /// Reuses the stored device row for this serial and trip number when one exists, keeping
        /// its ID and record name. Otherwise it starts a new row with a fresh ID in the
        /// 32-hex-digit "N" Guid format. Example: with no stored row for serial "S1" and trip "7",
        /// isUpdata false gives RecordName "S1_7", while isUpdata true always gives Tag.RecordName.
        /// </summary>
        private static TempCentre.Model.Device GenerateDevice(ISuperDevice Tag, bool isUpdata)
        {
            TempCentre.BLL.Device bll = new TempCentre.BLL.Device();
            TempCentre.Model.Device model = bll.GetModel(Tag.SerialNumber, Tag.TripNumber);
            if (model == null)
                model = new TempCentre.Model.Device();
            model.AlarmMode = Tag.CH1AlarmMode;
            model.Battery = Convert.ToDecimal(Tag.Battery);
            model.CH2AlarmMode = Tag.CH2AlarmMode;
            model.DESCS = Tag.Description;
            model.DeviceID = Tag.DeviceID;
            model.FirmwareVersion = Tag.FirmwareVersion;
            if (model.ID == null || model.ID == "")
                model.ID = Guid.NewGuid().ToString("N");
            model.LoggerReader = Tag.LoggerRead;
            // Memory holds the data point count of channel 1, converted to decimal.
            model.Memory = (decimal)Tag.CH1DataPoints;
            model.Model = Tag.Model;
            model.MsgStatus = 0;
            model.ProductName = Tag.ProductName;
            if (model.RecordName == null || model.RecordName == "")
                model.RecordName = Tag.SerialNumber + "_" + Tag.TripNumber;
            if (isUpdata)
                model.RecordName = Tag.RecordName;
            // Remark is stamped with the current local time in the default format and invariant
            // culture, so it is rewritten on every save.
            model.Remark = DateTime.Now.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            model.SerialNum = Tag.SerialNumber;
            model.StopReason = Tag.StopReason;
            model.TripNum = Tag.TripNumber;
            return model;
        }

        /// <summary>
        /// Unlike GenerateDevice, it never reads the database: each call yields a new ID and takes
        /// the record name directly from Tag.
        /// </summary>
        private static TempCentre.Model.Device GenerateImportDevice(ISuperDevice Tag)
        {
            TempCentre.Model.Device model = new TempCentre.Model.Device();
            model.AlarmMode = Tag.CH1AlarmMode;
            model.Battery = Convert.ToDecimal(Tag.Battery);
            model.CH2AlarmMode = Tag.CH2AlarmMode;
            model.DESCS = Tag.Description;
            model.DeviceID = Tag.DeviceID;
            model.FirmwareVersion = Tag.FirmwareVersion;
            model.ID = Guid.NewGuid().ToString("N");
            model.LoggerReader = Tag.LoggerRead;
            model.Memory = (decimal)Tag.CH1DataPoints;
            model.Model = Tag.Model;
            model.MsgStatus = 0;
            model.ProductName = Tag.ProductName;
            model.RecordName = Tag.RecordName;
            model.Remark = DateTime.Now.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            model.SerialNum = Tag.SerialNumber;
            model.StopReason = Tag.StopReason;
            model.TripNum = Tag.TripNumber;
            return model;
        }

        /// <summary>
        /// Follows the GenerateDevice pattern for the point summary. It reuses the stored row for
        /// the serial and trip, keeps its PointInfoID, overwrites each statistic and takes the raw
        /// Points and Ps from Tag.points. Remark here uses UTC, unlike the local time on the device
        /// row.
        /// </summary>
        private static TempCentre.Model.PointInfo GeneratePointInfo(ISuperDevice Tag)
        {
            TempCentre.BLL.PointInfo bll = new TempCentre.BLL.PointInfo();
            TempCentre.Model.PointInfo model = bll.GetModel(Tag.SerialNumber, Tag.TripNumber);
            if (model == null)
                model = new TempCentre.Model.PointInfo();
            model.AVGH = Tag.AverageH;
            model.AVGTemp = Tag.AverageC;
            model.EndTime = Tag.LoggingEnd;
            model.ErrorCodes = Tag.ErrorCodes;
            model.FirstPoint = Tag.LoggingStart;
            model.HighestC = Tag.HighestC;
            model.HighestH = Tag.HighestH;
            model.LowestC = Tag.LowestC;
            model.LowestH = Tag.LowestH;
            model.MKT = Tag.MKT;
            model.LoopNume = Tag.Loop;
            model.CH2DataPoints = Tag.CH2DataPoints;
            model.ConfigTime = Tag.ConfigureTime;
            model.MsgStatus = 0;
            if (model.PointInfoID == null || model.PointInfoID == "")
                model.PointInfoID = Guid.NewGuid().ToString("N");
            model.Points = Tag.points.Points;
            model.ProductName = Tag.DeviceName;
            model.Ps = Tag.points.Ps;
            model.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            model.SN = Tag.SerialNumber;
            model.StartTime = Tag.LoggingStart;
            model.TempUnit = Tag.TempUnit;
            model.TN = Tag.TripNumber;
            model.TripLength = Tag.TripLength;
            return model;
        }

        /// <summary>
        /// Import variant: it always builds a new row with a new PointInfoID and does no lookup.
        /// </summary>
        private static TempCentre.Model.PointInfo GenerateImportPointInfo(ISuperDevice Tag)
        {
            TempCentre.Model.PointInfo model = new TempCentre.Model.PointInfo();
            model.AVGH = Tag.AverageH;
            model.AVGTemp = Tag.AverageC;
            model.EndTime = Tag.LoggingEnd;
            model.ErrorCodes = Tag.ErrorCodes;
            model.FirstPoint = Tag.LoggingStart;
            model.HighestC = Tag.HighestC;
            model.HighestH = Tag.HighestH;
            model.LowestC = Tag.LowestC;
            model.LowestH = Tag.LowestH;
            model.MKT = Tag.MKT;
            model.LoopNume = Tag.Loop;
            model.CH2DataPoints = Tag.CH2DataPoints;
            model.ConfigTime = Tag.ConfigureTime;
            model.MsgStatus = 0;
            model.PointInfoID = Guid.NewGuid().ToString("N");
            model.Points = Tag.points.Points;
            model.ProductName = Tag.DeviceName;
            model.Ps = Tag.points.Ps;
            model.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            model.SN = Tag.SerialNumber;
            model.StartTime = Tag.LoggingStart;
            model.TempUnit = Tag.TempUnit;
            model.TN = Tag.TripNumber;
            model.TripLength = Tag.TripLength;
            return model;
        }

        /// <summary>
        /// Reuses the stored log configuration for the serial and trip, keeping its LogConfigID,
        /// and refreshes the settings from Tag.
        /// </summary>
        private static TempCentre.Model.LogConfig GenerateLogConfigObject(ISuperDevice Tag)
        {
            TempCentre.BLL.LogConfig bll = new TempCentre.BLL.LogConfig();
            TempCentre.Model.LogConfig model = bll.GetModel(Tag.SerialNumber, Tag.TripNumber);
            if (model == null)
                model = new TempCentre.Model.LogConfig();
            if (model.LogConfigID == null || model.LogConfigID == "")
                model.LogConfigID = Guid.NewGuid().ToString("N");
            model.LogInterval = Tag.LogInterval;
            model.ProductName = Tag.ProductName;
            model.SN = Tag.SerialNumber;
            model.TN = Tag.TripNumber;
            model.StartMode = Tag.StartModel;
            // A null LogStartDelay falls back to StartConditionTime, formatted with the default
            // date-time format in invariant culture.
            if (Tag.LogStartDelay != null)
            {
                model.StartDelay = Tag.LogStartDelay;
            }
            else
            {
                model.StartDelay = Tag.StartConditionTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            }
            model.LogCycle = Tag.LogCycle;
            // Run status and run mode are stored as their string forms, and Language is converted
            // to an int.
            model.CurrentState = Tag.RunStatus.ToString();
            model.Language = Convert.ToInt32(Tag.Language);
            model.LoggingMode = Tag.RunMode.ToString();
            model.MsgStatus = 0;
            model.OverTemperature = Tag.OverTemperature;
            model.PDFReportTitle = Tag.PDFReportTitle;
            // ProductName was set from Tag.ProductName above; this assignment replaces it, so
            // DeviceName is the value that gets saved.
            model.ProductName = Tag.DeviceName;
            model.StartConditionTemp = GetStartConditionTemp(Tag.StartConditionTemp);
            model.UnderTemperature = Tag.UnderTemperature;
            model.StopButton = Tag.DisableButtonStop;
            model.RepeatStartFlag = Tag.RepeatStartFlag;
            // AccessKeyOn is 1 only for a non-blank ciphertext that does not contain the run of
            // sixteen F characters; a null, empty or whitespace ciphertext gives 0.
            if (!string.IsNullOrWhiteSpace(Tag.Ciphertext) && !Tag.Ciphertext.Contains("FFFFFFFFFFFFFFFF"))
                model.AccessKeyOn = 1;
            else
                model.AccessKeyOn = 0;
            model.Remark = DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
            return model;
        }

    }
}
