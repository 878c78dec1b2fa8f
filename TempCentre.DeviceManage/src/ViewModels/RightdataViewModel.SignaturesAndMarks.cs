/*
 * Turns a device's readings and stored records into the values this view model shows. It groups
 * out-of-limit readings into violation events, maps a device alarm status to localized text, and
 * switches the screen between a single-record layout and a comparison layout. It also loads
 * signatures and marks for one device by serial number and trip number. Every database filter is
 * built as a quoted string, with each value passed through EscapeSqlValue first. GetMarkList
 * matches the points flagged as marks in the readings against stored mark records, and it saves a
 * new record for each flagged point that has no match.
 */
using PDFView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Linq.Expressions;
using ElroTia;
using DordaRelCommon;
using TempCentre.Model;
using TempCentre.BLL;
using TempCentre.DeviceManage.Models;
using System.Collections.ObjectModel;

namespace TempCentre.DeviceManage.ViewModels
{
    public partial class RightdataViewModel : GraphViewModels
    {
        /// <summary>
        /// Alarm text for the view. The setter raises change notification on every assignment, even
        /// when the value is the same.
        /// </summary>
        public string AlarmInformation
        {
            get { return _AlarmInformation; }
            set
            {
                _AlarmInformation = value;
                base.RaisePropertyChanged("AlarmInformation");
            }
        }

        /// <summary>
        /// 设备摘要SetUp界面中的选项卡集合
        /// 手持与TPS有区别
        /// </summary>
        public ObservableCollection<AlarmsModel> AlarmsTabCollection
        {
            get { return _AlarmsTabCollection; }
            // Replacing the whole collection raises a notification, so bindings pick up the new
            // instance. Changes made inside the collection report through the ObservableCollection
            // itself.
            set
            {
                _AlarmsTabCollection = value;
                base.RaisePropertyChanged("AlarmsTabCollection");
            }
        }

        /// <summary>
        /// 获取违规记录
        /// </summary>
        /// <returns></returns>
        private List<ViolationEventsModel> GetViolationlist(double Alarm, string AlarmText, string Unit, string ChannelName, List<TempCentreData> Datalist)
        {
            // Splits Datalist into runs whose DataNamu values are consecutive, and returns one
            // violation event per run. Each event holds the run's first index, its first and last
            // PointTime and its point count. Fristdata holds the DataNamu of the newest point in
            // the current run, and -1 means no run has started yet. AlarmZone joins AlarmText, the
            // alarm value formatted with the profile's symbol, and Unit. ViolationTimeLength is
            // left at 0 here.
            int Fristdata = -1;
            Datalist.OrderBy(P => P.PointTime);
            List<ViolationEventsModel> TempViolationEventsModels = new List<ViolationEventsModel>();
            ViolationEventsModel tmp = null;
            int DataPoints = 1;
            // Alarm texts containing ">" or "<" use the indexed loop below. Any other text uses
            // the foreach branch, which closes the final run in a different way.
            if (AlarmText.Contains(">") || AlarmText.Contains("<"))
            {
                // The loop runs one step past the last element, to i == Count, so the last run
                // gets added. By that step Fristdata equals the last DataNamu, so the first branch
                // handles it and reads only Datalist[i - 1]. Example with DataNamu 3,4,5,9,10: the
                // loop adds a run at 3 with 3 points when it reaches 9. At i == 5 it adds the run
                // at 9 with 2 points and a stop time of element 4.
                for (int i = 0; i < Datalist.Count + 1 && Datalist.Count > 0; i++)
                {
                    if (Fristdata == -1)
                    {
                        Fristdata = Datalist[i].DataNamu.Value;
                        tmp = new ViolationEventsModel();
                        tmp.Index = Fristdata;
                        tmp.Alarm = Alarm;
                        tmp.ChannelName = ChannelName;
                        tmp.AlarmZone = AlarmText + " " + DordaRelHelper.SetSymbol(Alarm, GlobalCommon.GlobalProfile.symbol) + " " + Unit;
                        tmp.StartTime = Datalist[i].PointTime;
                        tmp.StopTime = Datalist[i].PointTime;
                        tmp.ViolationTimeLength = 0;
                        tmp.DataPoints = DataPoints;
                        // A one-element list is added right away and the loop stops. Otherwise the
                        // extra pass would index past the single element.
                        if (Datalist.Count == 1)
                        {
                            TempViolationEventsModels.Add(tmp);
                            break;
                        }
                    }
                    else
                    {
                        // Reached only when the current run has arrived at the last element's
                        // number. The run is added once its stop time is set from the previous
                        // point.
                        if (Fristdata == Datalist[Datalist.Count - 1].DataNamu)
                        {
                            if (Fristdata == Datalist[i - 1].DataNamu.Value && tmp != null)
                            {
                                tmp.StopTime = Datalist[i - 1].PointTime;
                                tmp.DataPoints = DataPoints;
                                TempViolationEventsModels.Add(tmp);
                            }
                        }
                        else if (Fristdata + 1 == Datalist[i].DataNamu)
                        {
                            // A consecutive number extends the current run. The run's counter and
                            // stop time move to this point.
                            if (tmp != null)
                            {
                                DataPoints = DataPoints + 1;
                                Fristdata = Datalist[i].DataNamu.Value;
                                tmp.StopTime = Datalist[i].PointTime;
                                tmp.DataPoints = DataPoints;
                            }
                        }
                        else
                        {
                            // A gap in numbering closes the current run, adds it, and starts a new
                            // run at this point with its count reset to 1.
                            if (tmp != null)
                            {
                                TempViolationEventsModels.Add(tmp);
                                DataPoints = 1;
                                Fristdata = Datalist[i].DataNamu.Value;
                                tmp = new ViolationEventsModel();
                                tmp.Index = Fristdata;
                                tmp.Alarm = Alarm;
                                tmp.ChannelName = ChannelName;
                                tmp.AlarmZone = AlarmText + " " + DordaRelHelper.SetSymbol(Alarm, GlobalCommon.GlobalProfile.symbol) + " " + Unit;
                                tmp.StartTime = Datalist[i].PointTime;
                                tmp.StopTime = Datalist[i].PointTime;
                                tmp.ViolationTimeLength = 0;
                                tmp.DataPoints = DataPoints;
                            }
                        }
                    }
                }
            }
            else
            {
                // The sequence grows the same way, but Fristdata is not advanced when the next
                // point is the last one. Instead, a run that ends exactly at the last element is
                // added in that branch.
                foreach (TempCentreData item in Datalist)
                {
                    if (Fristdata == -1)
                    {
                        Fristdata = item.DataNamu.Value;
                        tmp = new ViolationEventsModel();
                        tmp.Index = Fristdata;
                        tmp.Alarm = Alarm;
                        tmp.ChannelName = ChannelName;
                        tmp.AlarmZone = AlarmText + " " + DordaRelHelper.SetSymbol(Alarm, GlobalCommon.GlobalProfile.symbol) + " " + Unit;
                        tmp.StartTime = item.PointTime;
                        tmp.StopTime = item.PointTime;
                        tmp.ViolationTimeLength = 0;
                        tmp.DataPoints = DataPoints;
                        if (Datalist.Count == 1)
                            TempViolationEventsModels.Add(tmp);
                    }
                    else
                    {
                        // This holds when the last element's number directly follows Fristdata.
                        // The run is added only if this item is that next number, which completes
                        // it.
                        if (Fristdata + 1 == Datalist[Datalist.Count - 1].DataNamu)
                        {
                            if (Fristdata + 1 == item.DataNamu)
                            {
                                if (tmp != null)
                                {
                                    DataPoints = DataPoints + 1;
                                    tmp.StopTime = item.PointTime;
                                    tmp.DataPoints = DataPoints;
                                    TempViolationEventsModels.Add(tmp);
                                }
                            }
                        }
                        else
                        {
                            if (Fristdata + 1 == item.DataNamu)
                            {
                                if (tmp != null)
                                {
                                    DataPoints = DataPoints + 1;
                                    Fristdata = item.DataNamu.Value;
                                    tmp.StopTime = item.PointTime;
                                    tmp.DataPoints = DataPoints;
                                }
                            }
                            else
                            {
                                if (tmp != null)
                                {
                                    TempViolationEventsModels.Add(tmp);
                                    DataPoints = 1;
                                    Fristdata = item.DataNamu.Value;
                                    tmp = new ViolationEventsModel();
                                    tmp.Index = Fristdata;
                                    tmp.Alarm = Alarm;
                                    tmp.ChannelName = ChannelName;
                                    tmp.AlarmZone = AlarmText + " " + DordaRelHelper.SetSymbol(Alarm, GlobalCommon.GlobalProfile.symbol) + " " + Unit;
                                    tmp.StartTime = item.PointTime;
                                    tmp.StopTime = item.PointTime;
                                    tmp.ViolationTimeLength = 0;
                                    tmp.DataPoints = DataPoints;
                                }
                            }
                        }
                    }
                }
                // A run that did not end on the list's final consecutive number, or a run left
                // open after a gap, is added here. The Contains check keeps a run already added in
                // the branch above from being added twice. Example 3,4,9: the gap adds the run at
                // 3. The run at 9 is still open after the loop and gets added here.
                if (tmp != null && !TempViolationEventsModels.Contains(tmp))
                    TempViolationEventsModels.Add(tmp);
            }
            return TempViolationEventsModels;
        }

        /// <summary>
        /// 获取设备报警信息
        /// </summary>
        /// <returns></returns>
        private string GetAlarmStatus(string AlarmStatus)
        {
            // The comparison ignores case because both sides are upper-cased. "ok" and "ALARM" map
            // to the localized Summary texts, and any other value returns an empty string. A null
            // status throws at ToUpper.
            string Alarm = "";
            //报警檢查
            if (AlarmStatus.ToUpper() == "OK".ToUpper())
            {
                Alarm = ((string)DordaRelCommon.Localization.ThemResExt.GetThemeRes("Summary", "OK"));
            }
            else if (AlarmStatus.ToUpper() == "Alarm".ToUpper())
            {
                Alarm = ((string)DordaRelCommon.Localization.ThemResExt.GetThemeRes("Summary", "Alarm"));
            }
            return Alarm;
        }

        /// <summary>
        /// Resets error, comment and alarm-image state, then lays out the view. A null list gives
        /// the single-record layout: save, operate, TPS and channel areas are visible, and export
        /// and the second comparison channel are off. A non-null list gives the comparison layout.
        /// </summary>
        private void SetCompareModelValue(List<ISuperDevice> list)
        {
            this.ErrorCodes = "";
            this.ErrorCodesColor = new System.Windows.Media.SolidColorBrush();
            this.strComments = "";
            this.DataAlarmStatusImage = null;
            IsShowLimitLabelEnabled = false;
            CompareIsEnabled = false;
            // Null means no comparison is active. DataRecordName is cleared, and the comparison
            // channel selector is collapsed.
            if (list == null)
            {
                this.VisibilitySave = System.Windows.Visibility.Visible;
                this.VisibilityOperate = System.Windows.Visibility.Visible;
                this.VisibilityTPS = System.Windows.Visibility.Visible;
                this.VisibilityCH = System.Windows.Visibility.Visible;
                this.VisibilityComparisonCH = System.Windows.Visibility.Collapsed;
                this.IsEnabledExport = false;
                this.IsComparisonCH2Enabled = false;
                DataRecordName = "";
            }
            else
            {
                // The second comparison channel is enabled only if at least one device in the list
                // reports humidity.
                if (list.Count(P => P.IsHumidity) >= 1)
                    IsComparisonCH2Enabled = true;
                else
                    IsComparisonCH2Enabled = false;
                DataRecordName = ((string)DordaRelCommon.Localization.ThemResExt.GetThemeRes("Rightdata", "DataComparison")).ToString();
                // IsUiChanged is held false while the unit radio and the first comparison channel
                // are set from code, then set to true again. The list must hold at least one
                // device, because list[0] is read for its unit. Any unit other than "C" selects
                // Fahrenheit.
                IsUiChanged = false;
                if (list[0].TempUnit == "C")
                    CIsChecked = true;
                else
                    FIsChecked = true;
                IsUiChanged = true;
                this.IsEnabledExport = true;
                this.VisibilityCH = System.Windows.Visibility.Collapsed;
                this.VisibilityComparisonCH = System.Windows.Visibility.Visible;
                IsUiChanged = false;
                this.IsComparisonCH1Checked = true;
                IsUiChanged = true;
                this.VisibilitySave = System.Windows.Visibility.Collapsed;
                this.VisibilityOperate = System.Windows.Visibility.Collapsed;
                this.VisibilityTPS = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 获取签名信息
        /// </summary>
        /// <param name="Device"></param>
        private void GetDigitalSignature(ISuperDevice Device)
        {
            // The collection is cleared first, so a null device leaves it empty rather than
            // showing the previous device's signatures.
            SingaturesSource.Clear();
            if (Device != null)
            {
                TempCentre.BLL.DigitalSignature bll = new TempCentre.BLL.DigitalSignature();
                // Quotes in the serial and trip numbers are doubled so each value stays inside its
                // quoted literal in the SN/TN filter.
                List<TempCentre.Model.DigitalSignature> DigitalS = bll.GetModelList(string.Format("SN='{0}' and TN='{1}' ", EscapeSqlValue(Device.SerialNumber), EscapeSqlValue(Device.TripNumber)));
                DigitalS.ForEach(P =>
                {
                    SingaturesSource.Add(P);
                });
            }
        }

        /// <summary>
        /// 获取签名信息
        /// </summary>
        /// <param name="Device"></param>
        private void GetDigitalSignatureView(ISuperDevice Device)
        {
            // This does the same as GetDigitalSignature, but loads the view records into
            // SingaturesViewSource.
            SingaturesViewSource.Clear();
            if (Device != null)
            {
                TempCentre.BLL.DigitalSignature bll = new TempCentre.BLL.DigitalSignature();
                List<DigitalSignatureView> DigitalS = bll.GetModelViewList(string.Format("SN='{0}' and TN='{1}' ", EscapeSqlValue(Device.SerialNumber), EscapeSqlValue(Device.TripNumber)));
                DigitalS.ForEach(P =>
                {
                    SingaturesViewSource.Add(P);
                });
            }
        }

        /// <summary>
        /// Rebuilds MarkListCollection for a device. A null device, or a device with no readings,
        /// leaves the collection empty.
        /// </summary>
        private void GetMarkList(ISuperDevice Device)
        {
            MarkListCollection.Clear();

            if (Device == null)
                return;

            if (Device.tempList.Count == 0)
                return;

            // Flagged points come from the readings, and stored marks come from the database
            // filtered by serial and trip number. Each list is ordered by its own time field.
            var TempMarks = Device.tempList.Where(T => T.IsMark).ToList().OrderBy(T => T.PointTime);
            TempCentre.BLL.MarkList bll = new TempCentre.BLL.MarkList();
            var DBMarks = bll.GetModelList(string.Format("SN='{0}' and TN='{1}' ", EscapeSqlValue(Device.SerialNumber), EscapeSqlValue(Device.TripNumber))).OrderBy(T => T.MarkTime);

            // When the counts are equal, all stored marks are shown without matching their times.
            // When there are more stored marks, only those whose parsed MarkTime exactly equals a
            // flagged PointTime are kept.
            if (TempMarks.Count() == DBMarks.Count())
            {
                foreach (TempCentre.Model.MarkList item in DBMarks)
                {
                    this.MarkListCollection.Add(item);
                }
            }
            else if (DBMarks.Count() > TempMarks.Count())
            {
                foreach (TempCentre.Model.MarkList varmark in DBMarks)
                {
                    if (TempMarks.Where(T => T.PointTime == Convert.ToDateTime(varmark.MarkTime)).ToList().Count > 0)
                        this.MarkListCollection.Add(varmark);
                }
            }
            else if (DBMarks.Count() < TempMarks.Count())
            {
                // When there are fewer stored marks, the matching stored marks are added first.
                // Then each flagged point without a mark at that exact time gets a new mark.
                // Example: flagged times t1, t2, t3 and a stored mark at t2 only give the stored
                // t2 mark, then new marks numbered 2 (t1) and 3 (t3).
                foreach (var varmark in DBMarks)
                {
                    if (TempMarks.Where(T => T.PointTime == Convert.ToDateTime(varmark.MarkTime)).ToList().Count > 0)
                    {
                        this.MarkListCollection.Add(varmark);
                    }
                }
                foreach (var markList in TempMarks)
                {
                    if (this.MarkListCollection.Where(T => Convert.ToDateTime(T.MarkTime) == markList.PointTime).ToList().Count > 0)
                    {
                        continue;
                    }
                    else
                    {
                        // The new mark's name suffix and MarkNume come from the collection count
                        // at that moment. Numbers therefore follow insertion order, not time
                        // order.
                        TempCentre.Model.MarkList markListModel = new TempCentre.Model.MarkList();
                        // The "N" format writes the new Guid as 32 hex digits with no hyphens.
                        markListModel.MarkID = Guid.NewGuid().ToString("N");
                        markListModel.MarkName = ((string)DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataTrim", "Mark")) + (this.MarkListCollection.Count + 1).ToString();
                        markListModel.MarkNume = (this.MarkListCollection.Count + 1).ToString();
                        // MarkTime is stored as text in the default date-time format. Later loads
                        // match it by parsing it back with Convert.ToDateTime, so a time survives
                        // matching only if it round-trips exactly.
                        markListModel.MarkTime = markList.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat());
                        markListModel.MsgStatus = 0;
                        markListModel.SN = Device.SerialNumber;
                        markListModel.TN = Device.TripNumber;
                        markListModel.Sensor1MarkTemp = "";
                        markListModel.Sensor2MarkTemp = "";
                        markListModel.MarkUnit = "";
                        this.MarkListCollection.Add(markListModel);
                        TempCentre.BLL.MarkList bllmarklist = new TempCentre.BLL.MarkList();
                        // Each new mark is saved as soon as it is created, so the next load finds
                        // it in the database.
                        bllmarklist.Add(markListModel);
                    }
                }
            }
        }

        /// <summary>
        /// 转义查询条件中的单引号
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            // Convert.ToString gives an empty string for null. Each single quote is doubled, so
            // "A'1" becomes "A''1" and stays inside the surrounding quotes of the filter.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
