/*
 * Cuts a logger record down to a chosen span and rebuilds its summary on a cloned device.
 * OnLoadedCommand must run first: it copies the readings into local time, numbers them into
 * several dictionaries, and fills the date bounds, point bounds and checkpoint lists. One of four
 * mode commands then picks how the span is given: dates, reading numbers, named marks, or a range
 * slider over a small graph that RangeSliderLoaded wires up. TrimCommand turns the active mode
 * into either a time window or a pair of position keys and filters the readings. It then
 * recomputes extremes, averages, MKT, alarm totals and humidity figures, renames the trip, and
 * closes the window with a true result when more than two readings remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Input;
using System.Windows;
using TempCentre.DeviceManage.Models;
using ElroTia;
using TempCentre.BLL;
using System.Data;
using TempCentre.DeviceManage.GraphHelper;
using OxyPlot;
using DordaRelCommon.Localization;
using DordaRelCommon;
using Xceed.Wpf.Toolkit;
using OxyPlot.Axes;
using System.Windows.Controls;
namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// Dialog state for the trim. Positions are 1-based throughout. dicPointList and DicTrimPoint
    /// number only the readings that are not marks, while DicOriginalPoint and the values in
    /// DicMarkPoint number every entry, marks included, in time order.
    /// </summary>
    public class DataTrimViewModels : NotificationObject
    {
        private double _sliderMin=0;
        public double SliderMin
        {
            get { return _sliderMin; }
            set { _sliderMin = value; RaisePropertyChanged("SliderMin"); }
        }
        private double _sliderMax=28800;
        public double SliderMax
        {
            get { return _sliderMax; }
            set { _sliderMax = value; RaisePropertyChanged("SliderMax"); }
        }
        private double _sliderLower;
        public double SliderLower
        {
            get { return _sliderLower; }
            set { _sliderLower = value; RaisePropertyChanged("SliderLower"); }
        }
        private double _sliderHigher;
        public double SliderHigher
        {
            get { return _sliderHigher; }
            set { _sliderHigher = value; RaisePropertyChanged("SliderHigher"); }
        }
        private double _left;
        public double LEFT
        {
            get { return _left; }
            set { _left = value; RaisePropertyChanged("LEFT"); }
        }
        private double _right;
        public double RIGHT
        {
            get { return _right; }
            set { _right = value; RaisePropertyChanged("RIGHT"); }
        }
        /// <summary>
        /// The initializer writes the field directly, so the clamp in the setter only takes effect
        /// once OnLoadedCommand assigns the property.
        /// </summary>
        private DateTime _StartDatetime = DateTime.Now.AddDays(-30);
        public DateTime StartDatetime
        { 
            get { return _StartDatetime; }
            // Clamps into [MinDate, ManDate]. Until OnLoadedCommand fills those bounds both are
            // default(DateTime), so any value set earlier collapses to DateTime.MinValue. Example:
            // with readings from 08:00 to 20:00, setting 06:00 stores 08:00 and setting 22:00
            // stores 20:00.
            set {
                if (value < MinDate) value = MinDate;
                if (value >ManDate) value = ManDate;
                _StartDatetime = value;
                RaisePropertyChanged("StartDatetime"); }
        }
        private DateTime _EndDatetime= DateTime.Now;
        public DateTime EndDatetime
        {
            get { return _EndDatetime; }
            // Same clamp as StartDatetime. The order of start and end is not checked here;
            // TrimCommand rejects a start at or after the end.
            set { 
                if(value<MinDate)value=MinDate;
                if(value>ManDate)value=ManDate;
                _EndDatetime = value;
                RaisePropertyChanged("EndDatetime"); }
        }
        private bool _TrimbyDatatimeIsChecked=true;
        public bool TrimbyDatatimeIsChecked
        {
            get { return _TrimbyDatatimeIsChecked; }
            set { _TrimbyDatatimeIsChecked = value; RaisePropertyChanged("TrimbyDatatimeIsChecked"); }
        }
        /// <summary>
        /// The four IsEnabled flags, not the IsChecked ones, decide which branch TrimCommand runs.
        /// The mode commands keep exactly one of them true, and this one starts true, so dates are
        /// the default mode.
        /// </summary>
        private bool _TrimbyDatatimeIsEnabled=true;
        public bool TrimbyDatatimeIsEnabled
        {
            get { return _TrimbyDatatimeIsEnabled; }
            set { _TrimbyDatatimeIsEnabled = value; RaisePropertyChanged("TrimbyDatatimeIsEnabled"); }
        }
        private bool _TrimByPointsIsChecked=false;
        public bool TrimByPointsIsChecked
        {
            get { return _TrimByPointsIsChecked; }
            set { _TrimByPointsIsChecked = value; RaisePropertyChanged("TrimByPointsIsChecked"); }
        }
        private bool _TrimByPointsIsEnabled=false;
        public bool TrimByPointsIsEnabled
        {
            get { return _TrimByPointsIsEnabled; }
            set { _TrimByPointsIsEnabled = value; RaisePropertyChanged("TrimByPointsIsEnabled"); }
        }
        private int _StartPoint = 1;
        public int StartPoint
        {
            get { return _StartPoint; }
            // Clamps to 1 through DicTrimPoint.Count, the number of non-mark readings; the upper
            // clamp is skipped while that dictionary is empty. Example: with 120 readings, 0
            // becomes 1 and 500 becomes 120.
            set {
                if (value < 1) value = 1;
                if (DicTrimPoint != null && DicTrimPoint.Count != 0)
                if (value > DicTrimPoint.Count) value = DicTrimPoint.Count;
                // This lookup needs dicPointList to be filled, which OnLoadedCommand does before
                // it assigns StartPoint. The date is a local-time copy, and TrimCommand converts
                // it back with ToUniversalTime.
                StartPointDate = GetdateTimeByPoint(value);
                _StartPoint = value;
                RaisePropertyChanged("StartPoint"); }
        }
        private int _EndPoint = 1;
        public int EndPoint
        {
            get { return _EndPoint; }
            // Same rules as StartPoint. OnLoadedCommand sets it to the last non-mark reading, so
            // the default span covers the whole record.
            set {
                if (value < 1) value = 1;
               if(DicTrimPoint!=null&& DicTrimPoint.Count!=0)
                if (value > DicTrimPoint.Count) value = DicTrimPoint.Count;
                EndPointDate = GetdateTimeByPoint(value);
                _EndPoint = value;
                RaisePropertyChanged("EndPoint"); }
        }
        private bool _TrimByCheckpointsIsChecked=false;
        public bool TrimByCheckpointsIsChecked
        {
            get { return _TrimByCheckpointsIsChecked; }
            set { _TrimByCheckpointsIsChecked = value; RaisePropertyChanged("TrimByCheckpointsIsChecked"); }
        }
        private bool _TrimByCheckpointsIsEnabled=false;
        public bool TrimByCheckpointsIsEnabled
        {
            get { return _TrimByCheckpointsIsEnabled; }
            set { _TrimByCheckpointsIsEnabled = value; RaisePropertyChanged("TrimByCheckpointsIsEnabled"); }
        }
        private bool _TrimOnGraphIsChecked=false;
        public bool TrimOnGraphIsChecked
        {
            get { return _TrimOnGraphIsChecked; }
            set { _TrimOnGraphIsChecked = value; RaisePropertyChanged("TrimOnGraphIsChecked"); }
        }
        private bool _TrimOnGraphIsEnabled=false;
        public bool TrimOnGraphIsEnabled
        {
            get { return _TrimOnGraphIsEnabled; }
            set { _TrimOnGraphIsEnabled = value; RaisePropertyChanged("TrimOnGraphIsEnabled"); }
        }
        /// <summary>
        /// Two 1-based keys into DicOriginalPoint, start then end, used when the trim is done by
        /// position rather than by time.
        /// </summary>
        List<int> TrimPoint = new List<int>();
        /// <summary>
        /// Local-time copies of the non-mark readings, numbered 1 to n in time order; used to show
        /// a date for a reading number.
        /// </summary>
        Dictionary<int, PointKeyValue> dicPointList = new Dictionary<int, PointKeyValue>();
        /// <summary>
        /// The device's own non-mark readings numbered 1 to n; only its Count is read, as the upper
        /// bound for StartPoint and EndPoint.
        /// </summary>
        Dictionary<int, PointKeyValue> DicTrimPoint = new Dictionary<int, PointKeyValue>();
        /// <summary>
        /// Every entry of the device's sorted temperature list, marks included, keyed by 1-based
        /// position. TrimCommand filters this to build the result.
        /// </summary>
        Dictionary<int, PointKeyValue> DicOriginalPoint = new Dictionary<int, PointKeyValue>();
        /// <summary>
        /// Humidity entries keyed by their own position in the sorted RHList, filled only for
        /// humidity devices.
        /// </summary>
        Dictionary<int, PointRHKeyValue> DicOriginalRHPoint = new Dictionary<int, PointRHKeyValue>();
        /// <summary>
        /// Checkpoint name to 1-based position among all entries. The start entry maps to 1, each
        /// mark to its own position, and the end entry to the total count, so every value is a key
        /// into DicOriginalPoint.
        /// </summary>
        Dictionary<string, int> DicMarkPoint = new Dictionary<string, int>();
        double NumberPoints = 0;
        /// <summary>
        /// Output of TrimCommand: cleared at the start of each run and handed to
        /// TrimDevice.tempList.
        /// </summary>
        List<PointKeyValue> TrimPointKeyValueList = new List<PointKeyValue>();
        List<PointRHKeyValue> TrimPointRHKeyValueList = new List<PointRHKeyValue>();
        /// <summary>
        /// Static, so every instance of this view model shares the same list; InitCheckPoints
        /// clears it before filling it.
        /// </summary>
        private static List<TimeZoneComBoxSource> _StartCheckpointsItemsSource = new List<TimeZoneComBoxSource>();
        public List<TimeZoneComBoxSource> StartCheckpointsItemsSource
        {
            get { return _StartCheckpointsItemsSource; }
            set { _StartCheckpointsItemsSource = value; RaisePropertyChanged("StartCheckpointsItemsSource"); }
        }
        private TimeZoneComBoxSource _StartCheckpointsSelectedValue;
        /// <summary>
        /// TrimCommand reads the Key of this object to find the start position in DicMarkPoint, so
        /// it must be non-null when trimming by checkpoints.
        /// </summary>
        public TimeZoneComBoxSource StartCheckpointsSelectedValue
        {
            get { return _StartCheckpointsSelectedValue; }
            set {
                _StartCheckpointsSelectedValue = value;
                RaisePropertyChanged("StartCheckpointsSelectedValue");
            }
        }
        private TimeZoneComBoxSource _StartCheckpointsSelectedItem = null;
        /// <summary>
        /// InitCheckPoints sets this to the first start entry; TrimCommand reads
        /// StartCheckpointsSelectedValue instead.
        /// </summary>
        public TimeZoneComBoxSource StartCheckpointsSelectedItem
        {
            get { return _StartCheckpointsSelectedItem; }
            set { _StartCheckpointsSelectedItem = value; RaisePropertyChanged("StartCheckpointsSelectedItem"); }
        }
        /// <summary>
        /// Static like the start list and shared the same way; InitCheckPoints clears it before
        /// filling it.
        /// </summary>
        private static List<TimeZoneComBoxSource> _EndCheckpointsItemsSource = new List<TimeZoneComBoxSource>();
        public List<TimeZoneComBoxSource> EndCheckpointsItemsSource
        {
            get { return _EndCheckpointsItemsSource; }
            set { _EndCheckpointsItemsSource = value; RaisePropertyChanged("EndCheckpointsItemsSource"); }
        }
        private TimeZoneComBoxSource _EndCheckpointsSelectedValue;
        public TimeZoneComBoxSource EndCheckpointsSelectedValue
        {
            get { return _EndCheckpointsSelectedValue; }
            set {
                _EndCheckpointsSelectedValue = value;
                RaisePropertyChanged("EndCheckpointsSelectedValue"); 
            }
        }
        private TimeZoneComBoxSource _EndCheckpointsSelectedItem=null;
        public TimeZoneComBoxSource EndCheckpointsSelectedItem
        {
            get { return _EndCheckpointsSelectedItem; }
            set { _EndCheckpointsSelectedItem = value; RaisePropertyChanged("EndCheckpointsSelectedItem"); }
        }
        /// <summary>
        /// The record to trim, which must be set before OnLoadedCommand or RangeSliderLoaded run.
        /// OnLoadedCommand sorts its tempList and RHList in place, while TrimCommand writes its
        /// results to a clone.
        /// </summary>
        public ISuperDevice DataTrimDevice;
        /// <summary>
        /// Local-time copy of DataTrimDevice.tempList, sorted by time. Its Count is the position of
        /// the end checkpoint.
        /// </summary>
        private List<PointKeyValue> PointKeyValueList;

        private string _StrTrimbyDatatime;
        /// <summary>
        /// Each label is looked up lazily in the DataTrim theme resources on first read and then
        /// cached. Assigning a value replaces the cached text and notifies the view.
        /// </summary>
        public string StrTrimbyDatatime { get { if (_StrTrimbyDatatime == null) _StrTrimbyDatatime = ThemResExt.GetThemeRes("DataTrim", "StrTrimbyDatatime").ToString(); return _StrTrimbyDatatime; } set { _StrTrimbyDatatime = value; RaisePropertyChanged("StrTrimbyDatatime"); } }    
        private string _StrStart;    
        public string StrStart { get { if (_StrStart == null) _StrStart = ThemResExt.GetThemeRes("DataTrim", "StrStart").ToString(); return _StrStart; } set { _StrStart = value; RaisePropertyChanged("StrStart"); } }    
        private string _StrEnd;    
        public string StrEnd { get { if (_StrEnd == null) _StrEnd = ThemResExt.GetThemeRes("DataTrim", "StrEnd").ToString(); return _StrEnd; } set { _StrEnd = value; RaisePropertyChanged("StrEnd"); } }    
        private string _StrTrimByPoints;
        public string StrTrimByPoints { get { if (_StrTrimByPoints == null) _StrTrimByPoints = ThemResExt.GetThemeRes("DataTrim", "StrTrimByPoints").ToString(); return _StrTrimByPoints; } set { _StrTrimByPoints = value; RaisePropertyChanged("StrTrimByPoints"); } }    
        private string _StrTrimByCheckpoints;
        public string StrTrimByCheckpoints { get { if (_StrTrimByCheckpoints == null) _StrTrimByCheckpoints = ThemResExt.GetThemeRes("DataTrim", "StrTrimByCheckpoints").ToString(); return _StrTrimByCheckpoints; } set { _StrTrimByCheckpoints = value; RaisePropertyChanged("StrTrimByCheckpoints"); } }    
        private string _StrTrimOnGraph;
        public string StrTrimOnGraph { get { if (_StrTrimOnGraph == null) _StrTrimOnGraph = ThemResExt.GetThemeRes("DataTrim", "StrTrimOnGraph").ToString(); return _StrTrimOnGraph; } set { _StrTrimOnGraph = value; RaisePropertyChanged("StrTrimOnGraph"); } }    
        private string _StrTrim;    
        public string StrTrim { get { if (_StrTrim == null) _StrTrim = ThemResExt.GetThemeRes("DataTrim", "StrTrim").ToString(); return _StrTrim; } set { _StrTrim = value; RaisePropertyChanged("StrTrim"); } }    
        private string _StrCancel;    
        public string StrCancel { get { if (_StrCancel == null) _StrCancel = ThemResExt.GetThemeRes("DataTrim", "StrCancel").ToString(); return _StrCancel; } set { _StrCancel = value; RaisePropertyChanged("StrCancel"); } }    
        private string _strTrimData;
        public string strTrimData { get { if (_strTrimData == null) _strTrimData = ThemResExt.GetThemeRes("DataTrim", "StrTrimData").ToString(); return _strTrimData; } set { _strTrimData = value; RaisePropertyChanged("strTrimData"); } }    
       
        private DateTime MinTime, MaxTime;
        /// <summary>
        /// Small graph built by RangeSliderLoaded for the graph trim mode.
        /// </summary>
        private PlotModel _graphModel;
        public PlotModel GraphModel
        {
            get { return _graphModel; }
            set { _graphModel = value; RaisePropertyChanged("GraphModel"); }
        }
        private string _lowerTime;
        /// <summary>
        /// Text over the lower slider thumb, padded with a space on each side.
        /// </summary>
        public string LowerTime
        {
            get { return _lowerTime; }
            set { _lowerTime = value; RaisePropertyChanged("LowerTime"); }
        }
        private string _higherTime;
        public string HigherTime
        {
            get { return _higherTime; }
            set { _higherTime = value; RaisePropertyChanged("HigherTime"); }
        }

        private ICommand _OnLoadedCommand;
        public ICommand OnLoadedCommand
        {
            get
            {
                if (_OnLoadedCommand == null)
                {
                    // Takes the dialog window so the work can run on its dispatcher.
                    _OnLoadedCommand = new DelegateCommand<Window>((W) =>
                    {
                        // Invoke at Send priority runs the body synchronously on the window's
                        // thread before the command returns.
                        W.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send,
                           new Action(() =>
                           {
                                // Times are shifted with ToLocalTime so the dates shown to the
                                // user and the date bounds are local. The device's own list keeps
                                // its original times.
                                PointKeyValueList= GetTempPointsLocalTime(DataTrimDevice.tempList);
                                var bllM = new MarkList();
                                // Loads the stored marks for this serial and trip. SqlQuote
                                // doubles any quotes before the values go into the filter string,
                                // and GetMarkName later looks names up in this list.
                                mlist = bllM.GetModelList(string.Format(" SN='{0}' and TN='{1}'", SqlQuote(DataTrimDevice.SerialNumber), SqlQuote(DataTrimDevice.TripNumber)));
                                var TempModel = new PointKeyValue();
                                // With no readings nothing below runs, so the dictionaries, bounds
                                // and checkpoint lists stay empty.
                                if (PointKeyValueList != null && PointKeyValueList.Count != 0)
                                {
                                    // ManDate and MinDate must be set before the two date
                                    // properties, because those setters clamp to these bounds.
                                    ManDate = PointKeyValueList.Max(T => T.PointTime);
                                    MinDate = PointKeyValueList.Min(T => T.PointTime);
                                    EndDatetime = ManDate;
                                    StartDatetime = MinDate;
                                    // Both this copy and the device list are sorted by PointTime,
                                    // so position z refers to the same reading in both. This is
                                    // what lets DicMarkPoint values serve as keys into
                                    // DicOriginalPoint.
                                    var PointSorter = new Reverser<PointKeyValue>(TempModel.GetType(), "PointTime", ReverserInfo.Direction.Positive);
                                    PointKeyValueList.Sort(PointSorter);
                                    // z counts every entry, r counts non-mark readings only, and m
                                    // numbers the marks. Example: entries R, R, M, R give
                                    // dicPointList keys 1, 2 and 3 for the readings, and the mark
                                    // maps to position 3.
                                    int z = 1;
                                    int r = 1;
                                    int m = 1;
                                    string MKName = "";
                                    
                                    // DicMarkPoint is keyed by name, so a stored name already in
                                    // use gets a numbered name instead. A mark named like "End"
                                    // throws on Add, because "End" is added last. Running the
                                    // load command twice also throws, because these dictionaries
                                    // are never cleared.
                                    DicMarkPoint.Add(ThemResExt.GetThemeRes("DataTrim", "Start").ToString(), 1);
                                    foreach (PointKeyValue p in PointKeyValueList)
                                    {
                                        if (p.IsMark == false)
                                        {
                                            dicPointList.Add(r, p);
                                            r++;
                                        }
                                        if (p.IsMark == true)
                                        {
                                            // A stored name is used when one matches the mark's
                                            // time. Otherwise, or when the name is already taken,
                                            // the mark gets the localized mark word plus m.
                                            // Example: a second mark with no stored name gets that
                                            // word followed by 2.
                                            MKName = GetMarkName(p.PointTime);
                                            if (MKName== null || DicMarkPoint.ContainsKey(MKName))
                                                MKName = ThemResExt.GetThemeRes("DataTrim", "Mark").ToString() + m;
                                            DicMarkPoint.Add(MKName, z);
                                            m++;
                                        }
                                        z++;
                                    }
                                    // The counters restart to number the device's own list the
                                    // same way.
                                    z = 1;
                                    r = 1;
                                    // lstP is the device's list itself, so this sort reorders
                                    // DataTrimDevice.tempList in place.
                                    var lstP = DataTrimDevice.tempList;
                                    lstP.Sort(PointSorter);
                                    // Unlike PointKeyValueList, these dictionaries hold the
                                    // device's own objects with unshifted times, which TrimCommand
                                    // compares against UTC bounds.
                                    foreach (PointKeyValue p in lstP)
                                    {
                                        if (p.IsMark == false)
                                        {
                                            DicTrimPoint.Add(r, p);
                                            r++;
                                        }
                                        DicOriginalPoint.Add(z, p);
                                        z++;
                                    }
                                    // Humidity entries are numbered by their own position in
                                    // RHList, which is sorted by time in the same way.
                                    if (DataTrimDevice.IsHumidity)
                                    {
                                        var PointRHSorter = new Reverser<PointRHKeyValue>(new PointRHKeyValue().GetType(), "PointTime", ReverserInfo.Direction.Positive);
                                        var lstH = DataTrimDevice.RHList;
                                        lstH.Sort(PointRHSorter);
                                        z = 1;
                                        foreach (var p in lstH)
                                        {
                                            DicOriginalRHPoint.Add(z, p);
                                            z++;
                                        }
                                    }
                                    
                                    // The end checkpoint is the last position among all entries,
                                    // marks included.
                                    DicMarkPoint.Add(ThemResExt.GetThemeRes("DataTrim", "End").ToString(), PointKeyValueList.Count);
                                    // Setting the point range through the properties also fills
                                    // StartPointDate and EndPointDate. This has to follow the
                                    // dictionary loops, because both setters read DicTrimPoint and
                                    // dicPointList.
                                    StartPoint = 1;
                                    EndPoint = DicTrimPoint.Count;
                                    // Fills both checkpoint combo lists from DicMarkPoint, which
                                    // is complete only at this point.
                                    InitCheckPoints();

                                }
                           }));
                    });
                }
                return _OnLoadedCommand;
            }
        }
        /// <summary>
        /// Doubles each single quote so the value fits inside the quoted literals of the filter
        /// string, e.g. a'b becomes a''b. Null stays null and prints as nothing in string.Format.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Finds the stored mark whose time equals this reading's time once shifted back with
        /// ToUniversalTime, which undoes the ToLocalTime applied when the copy was made. The loop
        /// does not stop early, so when several stored marks share that time the last one wins.
        /// Null means there is no list or no match.
        /// </summary>
        private string GetMarkName(DateTime time)
        {
            string MarkName=null;
            if (mlist == null || mlist.Count == 0) return null;
            mlist.ForEach(p => {
              if (time.ToUniversalTime() == Convert .ToDateTime ( p.MarkTime))
                {
                    MarkName=p.MarkName;
                }
            });
            return MarkName;
        }
        
        private ICommand _TrimCommand;
        public ICommand TrimCommand
        {
            get
            {
                if (_TrimCommand == null)
                {
                    _TrimCommand = new DelegateCommand<Window>((W) =>
                    {
                        // All results below are written to the object returned by
                        // DataTrimDevice.Clone(false), not to DataTrimDevice itself.
                        TrimDevice = DataTrimDevice.Clone(false);
                        // Clearing these lists lets the command run again after a rejected span
                        // without leftover keys or readings.
                        TrimPoint.Clear();
                        if (TrimPointKeyValueList != null) TrimPointKeyValueList.Clear();
                        if (TrimPointRHKeyValueList != null) TrimPointRHKeyValueList.Clear();
                        // When Istrim is true, TempTimeList holds a start and end time window.
                        // When it is false, TrimPoint holds a start and end pair of
                        // DicOriginalPoint keys.
                        bool Istrim = false;
                        // Whether the record has marks decides how a date span is applied below.
                        int MarkCount = TrimDevice.tempList.Where(T => T.IsMark == true).ToList().Count;
                        List<DateTime> TempTimeList = new List<DateTime>();
                        if (TrimbyDatatimeIsEnabled == true)
                        {
                            // Equal or reversed dates are rejected with a message, and the window
                            // stays open.
                            if (StartDatetime >= EndDatetime)
                            {
                                Utils.ShowMessageBox(ThemResExt.GetThemeRes("DataTrim", "TrimbyDatatimeMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                                return;
                            }
                            // The date span is first turned into reading positions counted from
                            // the earliest reading. Example with a 60 s interval and a start 150 s
                            // after MinDate: the remainder is 30, and Convert.ToInt32 rounds
                            // 150/60 = 2.5 to the even value 2. num1Int/60 adds 0, so position 3
                            // is stored.
                            DateTime tempDateTime = MinDate;
                            TimeSpan TimeLeft = StartDatetime.ToUniversalTime() - tempDateTime.ToUniversalTime();
                            // LogInterval must be a positive number of seconds, because every
                            // division and remainder below uses it.
                            int IntLogInterVal=Convert.ToInt32(DataTrimDevice.LogInterval);
                            int num1Int=Convert.ToInt32(TimeLeft.TotalSeconds % IntLogInterVal);
                            int TotalSecond = Convert.ToInt32(TimeLeft.TotalSeconds / IntLogInterVal);
                            TotalSecond += num1Int / IntLogInterVal;
                            TrimPoint.Add(TotalSecond + 1);
                            DateTime MinDateTime = ManDate;
                            // The end position is derived the same way from the seconds between
                            // MinDate and EndDatetime.
                            TimeSpan TimeRITE = EndDatetime.ToUniversalTime() - tempDateTime.ToUniversalTime();
                            int temp1 = Convert.ToInt32(TimeRITE.TotalSeconds % IntLogInterVal);
                            int temp2 = Convert.ToInt32(TimeRITE.TotalSeconds / IntLogInterVal);
                            temp2 += num1Int / IntLogInterVal;
                            TrimPoint.Add(temp2 + 1);
                            // With marks present, these positions are not used and a time window
                            // is built instead. DicOriginalPoint keys count marks too, so they
                            // would no longer line up with a count of readings.
                            if (MarkCount > 0)
                            {
                                
                                    // The start bound snaps to the nearest reading. Example with a
                                    // 60 s interval: a remainder of 40 s keeps StartDatetime, so
                                    // the next reading 20 s later is the first one kept. A
                                    // remainder of 20 s moves the bound 59 s earlier, so the
                                    // reading 20 s before is kept.
                                    if (num1Int * 2 > IntLogInterVal)
                                    {
                                        // Bounds are converted with ToUniversalTime to match the
                                        // unshifted times in DicOriginalPoint.
                                        TempTimeList.Add(StartDatetime.ToUniversalTime());
                                    }
                                    else
                                    {
                                        TempTimeList.Add(StartDatetime.AddSeconds(-IntLogInterVal + 1).ToUniversalTime());
                                    }
                                    // The end bound snaps to the nearest reading in the other
                                    // direction. With 60 s, a remainder of 30 adds a full interval
                                    // so the reading 30 s later is kept, while a remainder of 10
                                    // keeps EndDatetime and so the reading 10 s before.
                                    if (temp1 * 2 >= IntLogInterVal)
                                    {
                                        TempTimeList.Add(EndDatetime.AddSeconds(IntLogInterVal).ToUniversalTime());
                                    }
                                    else
                                    {
                                        TempTimeList.Add(EndDatetime.ToUniversalTime());
                                    }
                                    Istrim = true;
                                
                            }
                        }
                        // Reading numbers are applied as a time window built from the dates looked
                        // up by the StartPoint and EndPoint setters, converted back from local
                        // time.
                        if (TrimByPointsIsEnabled == true)
                        {
                            TempTimeList.Add(Convert.ToDateTime(StartPointDate).ToUniversalTime());
                            TempTimeList.Add(Convert.ToDateTime(EndPointDate).ToUniversalTime());
                            Istrim = true;
                           
                            // Equal or reversed reading numbers are rejected with a message, and
                            // the window stays open.
                            if (TempTimeList[0] >= TempTimeList[1])
                            {
                                Utils.ShowMessageBox(ThemResExt.GetThemeRes("DataTrim", "TrimByPointsMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                                return;
                            }
                        }
                        // Checkpoint names are matched back to their positions in DicMarkPoint,
                        // start first and then end, giving a pair of DicOriginalPoint keys.
                        // Example with 300 entries: starting at a mark at position 40 and ending
                        // at the end entry keeps keys 40 through 300.
                        if (TrimByCheckpointsIsEnabled == true)
                        {
                            foreach (KeyValuePair<string, int> item in DicMarkPoint)
                            {
                                // The combo entry's Key is cast to string and compared with each
                                // name; a name that matches nothing adds no entry to TrimPoint.
                                if ((string)StartCheckpointsSelectedValue.Key == item.Key)
                                {
                                    TrimPoint.Add(Convert.ToInt32(item.Value));
                                }
                            }
                            foreach (KeyValuePair<string, int> item in DicMarkPoint)
                            {
                                if ((string)EndCheckpointsSelectedValue.Key == item.Key)
                                {
                                    TrimPoint.Add(Convert.ToInt32(item.Value));
                                }
                            }
                            // These positions already count marks, so they are used as keys
                            // directly rather than turned into a time window.
                            Istrim = false;
                            if (TrimPoint[0] >= TrimPoint[1])
                            {
                                Utils.ShowMessageBox(ThemResExt.GetThemeRes("DataTrim", "TrimByCheckpointsMessage").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro, System.Windows.Forms.MessageBoxButtons.OK);
                                return;
                            }
                        }
                        if (TrimOnGraphIsEnabled == true)
                        {
                            // The slider mode uses the two local times last set by the thumbs,
                            // converted to UTC.
                            TempTimeList.Add(Convert.ToDateTime(StartGraphDate).ToUniversalTime());
                            TempTimeList.Add(Convert.ToDateTime(EndGraphDate).ToUniversalTime());
                            Istrim = true;
                           
                        }

                        // Both bounds are inclusive in either mode, and marks inside the span are
                        // kept along with the readings.
                        foreach (var key in DicOriginalPoint)
                        {
                            if (Istrim)
                            {
                                // Time mode keeps the entries whose stored time lies between the
                                // two bounds.
                                if (key.Value.PointTime >= TempTimeList[0] && key.Value.PointTime <= TempTimeList[1])
                                {
                                    TrimPointKeyValueList.Add(key.Value);
                                }
                            }
                            else
                            {
                                // Key mode compares positions; for example, TrimPoint values 3 and
                                // 10 keep entries 3 through 10.
                                if (key.Key >= TrimPoint[0] && key.Key <= TrimPoint[1])
                                {
                                    TrimPointKeyValueList.Add(key.Value);
                                }
                            }
                        }
                        // Counts the kept marks so that CH1DataPoints reports readings only.
                        int MarkCount1 = TrimPointKeyValueList.Where(T => T.IsMark == true).ToList().Count;
                        // Both calls sort TrimPointKeyValueList, and the second sorts it Negative,
                        // so the list stays in that order until it is sorted again below.
                        TrimDevice.LoggingStart = GetMinTime(TrimPointKeyValueList, true);
                        TrimDevice.LoggingEnd = GetMinTime(TrimPointKeyValueList, false);
                        // Extremes, average and MKT use readings only, so marks are left out of
                        // templst.
                        List<PointKeyValue> templst = new List<PointKeyValue>();
                        foreach (PointKeyValue p in TrimPointKeyValueList)
                        {
                            if (!p.IsMark) templst.Add(p);
                        }
                        TrimDevice.HighestC = MaxMinTemperatureData(templst, true, TrimDevice.TempUnit);
                        TrimDevice.LowestC = MaxMinTemperatureData(templst, false, TrimDevice.TempUnit);
                        TrimDevice.CH1DataPoints = TrimPointKeyValueList.Count - MarkCount1;
                        // Two or fewer readings are rejected with a message. The window stays
                        // open, and no trip number, points record or alarm fields are set.
                        if (TrimDevice.CH1DataPoints <= 2)
                        {
                            System.Windows.MessageBox.Show(ThemResExt.GetThemeRes("DataTrim", "TrimData").ToString());
                        }
                        else
                        {
                            // The average is rounded to one decimal; for example, 4.0, 5.0 and 5.5
                            // average 4.8333, which gives the text 4.8.
                            TrimDevice.AverageC = Math.Round(templst.Select(p => p.PointTemp).Average(), 1).ToString("#0.0");
                            // CalcMKT gets temperatures scaled by 100 and truncated toward zero by
                            // the int cast, e.g. 12.5 becomes 1250 and -1.239 becomes -123.
                            TrimDevice.MKT = Common.CalcMKT(templst.Select(p => (int)(p.PointTemp * 100)).ToList());
                            var PointSorter = new Reverser<PointKeyValue>(new PointKeyValue().GetType(), "PointTime", ReverserInfo.Direction.Positive);
                            // Restores the Positive time order after GetMinTime left the list
                            // sorted the other way.
                            TrimPointKeyValueList.Sort(PointSorter);
                            TrimDevice.tempList = TrimPointKeyValueList;
                            TimeSpan timeSpan = TrimDevice.LoggingEnd - TrimDevice.LoggingStart;
                            TrimDevice.TripLength = GetTimeSpanFormat(timeSpan);
                            Device bllD = new Device();
                            // GetDeviceInfoNumber supplies the suffix number for the new trip, and
                            // the old number is kept in OldTripNumber.
                            int count = bllD.GetDeviceInfoNumber(TrimDevice.SerialNumber, TrimDevice.TripNumber);
                            TrimDevice.OldTripNumber = TrimDevice.TripNumber;
                            // Any existing _X suffix or bracketed part is replaced, so trims of
                            // trims do not stack suffixes. Examples with count 2: T01_X1 becomes
                            // T01_X2, T01(3) becomes T01_X2, and T01 becomes T01_X2.
                            if (TrimDevice.TripNumber.IndexOf("_X") != -1)
                            {
                                TrimDevice.TripNumber = TrimDevice.TripNumber.Substring(0, TrimDevice.TripNumber.IndexOf("_X")) + "_X" + count;

                            }
                            else
                            {
                                if (TrimDevice.TripNumber.IndexOf("(") > -1)
                                {
                                    TrimDevice.TripNumber = TrimDevice.TripNumber.Substring(0, TrimDevice.TripNumber.IndexOf("(")) + "_X" + count;
                                }
                                else
                                {
                                    TrimDevice.TripNumber = TrimDevice.TripNumber + "_X" + count;
                                }
                            }
                            GlobalCommon.IsNewModifyData = true;
                            // TripNumber now always contains _X, so the substring is the suffix;
                            // for example, RecordName Box becomes Box_X2.
                            int IndexNext = TrimDevice.TripNumber.IndexOf("_X");
                            TrimDevice.RecordName = TrimDevice.RecordName + TrimDevice.TripNumber.Substring(IndexNext);
                            // The points record is updated field by field and assigned back. Ps
                            // holds the serialized trimmed temperature list, marks included.
                            var p1 = TrimDevice.points;
                            p1.AVGTemp = TrimDevice.AverageC;
                            p1.TN = TrimDevice.TripNumber;
                            p1.StartTime = TrimDevice.LoggingStart;
                            p1.EndTime = TrimDevice.LoggingEnd;
                            p1.FirstPoint = TrimDevice.LoggingStart;
                            p1.HighestC = TrimDevice.HighestC;
                            p1.LowestC = TrimDevice.LowestC;
                            p1.MKT = TrimDevice.MKT;
                            p1.TripLength = GetTimeSpanFormat(timeSpan);
                            p1.Ps = PointKeyValue.SerializePointKeyValue(TrimPointKeyValueList);
                            TrimDevice.points = p1;
                            // Alarm figures are recomputed over the kept entries for the active
                            // channel-1 alarm mode. Limits that are null or empty are skipped, so
                            // their fields keep the values they have on the clone.
                            if (TrimDevice.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                            {
                                if (!string.IsNullOrEmpty(TrimDevice.AlarmHighTemperatureLimit))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    // The delay is a formatted string here and is turned into
                                    // seconds by GetLongSeconds.
                                    TrimDevice.HighTemperatureAlarmTotalTimeAbove = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.AlarmHighTemperatureLimit), GetLongSeconds(TrimDevice.AlarmHighTemperatureDelay), TrimDevice.HighTemperatureAlarmType, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.HighTemperatureAlarmEvents = tempfrequenc;
                                    if (tempdateTimeTemp.HasValue)
                                        TrimDevice.HighTemperatureAlarmFirstTrigged = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                    else TrimDevice.HighTemperatureAlarmFirstTrigged = "";

                                    // Status follows the first-trigger text: an empty string means
                                    // no trigger survived the checks in AlarmTimeCalc.
                                    TrimDevice.AlarmHighTemperatureStatus = (TrimDevice.HighTemperatureAlarmFirstTrigged == "") ? "OK" : "Alarm";

                                }


                                if (!string.IsNullOrEmpty(TrimDevice.AlarmLowTemperatureLimit))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    TrimDevice.LowTemperatureAlarmTotalTimeBelow = AlarmTimeCalc(TrimPointKeyValueList, false, Convert.ToDouble(TrimDevice.AlarmLowTemperatureLimit), GetLongSeconds(TrimDevice.AlarmLowTemperatureDelay), TrimDevice.LowTemperatureAlarmType, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.LowTemperatureAlarmEvents = tempfrequenc;
                                    if (tempdateTimeTemp.HasValue)
                                        TrimDevice.LowTemperatureAlarmFirstTrigged = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                    else TrimDevice.LowTemperatureAlarmFirstTrigged = "";

                                    TrimDevice.AlarmLowTemperatureStatus = (TrimDevice.LowTemperatureAlarmFirstTrigged == "") ? "OK" : "Alarm";

                                }
                            }
                            else if (TrimDevice.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple)
                            {
                                // In Multiple mode, A1 to A3 are checked as upper limits and A4
                                // and A5 as lower limits. Each has its own delay, already in
                                // seconds, and its own alarm type.
                                if (!string.IsNullOrEmpty(TrimDevice.A1))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    TrimDevice.AlarmTotalTimeA1 = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.A1), TrimDevice.AlarmDelayA1, TrimDevice.AlarmTypeA1, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.AlarmNumA1 = tempfrequenc; if (tempdateTimeTemp.HasValue) TrimDevice.AlarmA1First = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); else TrimDevice.AlarmA1First = "";
                                    TrimDevice.AlarmA1Status = (TrimDevice.AlarmA1First == "") ? "OK" : "Alarm";
                                }
                                if (!string.IsNullOrEmpty(TrimDevice.A2))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    TrimDevice.AlarmTotalTimeA2 = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.A2), TrimDevice.AlarmDelayA2, TrimDevice.AlarmTypeA2, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.AlarmNumA2 = tempfrequenc; if (tempdateTimeTemp.HasValue) TrimDevice.AlarmA2First = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); else TrimDevice.AlarmA2First = "";
                                    TrimDevice.AlarmA2Status = (TrimDevice.AlarmA2First == "") ? "OK" : "Alarm";
                                }
                                if (!string.IsNullOrEmpty(TrimDevice.A3))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    TrimDevice.AlarmTotalTimeA3 = AlarmTimeCalc(TrimPointKeyValueList, true, Convert.ToDouble(TrimDevice.A3), TrimDevice.AlarmDelayA3, TrimDevice.AlarmTypeA3, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.AlarmNumA3 = tempfrequenc; if (tempdateTimeTemp.HasValue) TrimDevice.AlarmA3First = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); else TrimDevice.AlarmA3First = "";
                                    TrimDevice.AlarmA3Status = (TrimDevice.AlarmA3First == "") ? "OK" : "Alarm";
                                }
                                if (!string.IsNullOrEmpty(TrimDevice.A4))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    TrimDevice.AlarmTotalTimeA4 = AlarmTimeCalc(TrimPointKeyValueList, false, Convert.ToDouble(TrimDevice.A4), TrimDevice.AlarmDelayA4, TrimDevice.AlarmTypeA4, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.AlarmNumA4 = tempfrequenc; if (tempdateTimeTemp.HasValue) TrimDevice.AlarmA4First = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); else TrimDevice.AlarmA4First = "";
                                    TrimDevice.AlarmA4Status = (TrimDevice.AlarmA4First == "") ? "OK" : "Alarm";
                                }
                                if (!string.IsNullOrEmpty(TrimDevice.A5))
                                {
                                    int tempfrequenc;
                                    DateTime? tempdateTimeTemp;
                                    TrimDevice.AlarmTotalTimeA5 = AlarmTimeCalc(TrimPointKeyValueList, false, Convert.ToDouble(TrimDevice.A5), TrimDevice.AlarmDelayA5, TrimDevice.AlarmTypeA5, out tempfrequenc, out tempdateTimeTemp);
                                    TrimDevice.AlarmNumA5 = tempfrequenc; if (tempdateTimeTemp.HasValue) TrimDevice.AlarmA5First = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); else TrimDevice.AlarmA5First = "";
                                    TrimDevice.AlarmA5Status = (TrimDevice.AlarmA5First == "") ? "OK" : "Alarm";
                                }
                            }
                            if (TrimDevice.IsHumidity)
                            {
                                // Humidity entries are filtered with the same time window or key
                                // pair as the temperatures.
                                foreach (var key in DicOriginalRHPoint)
                                {
                                    if (Istrim)
                                    {
                                        if (key.Value.PointTime >= TempTimeList[0] && key.Value.PointTime <= TempTimeList[1])
                                        {
                                            TrimPointRHKeyValueList.Add(key.Value);
                                        }
                                    }
                                    else
                                    {
                                        if (key.Key >= TrimPoint[0] && key.Key <= TrimPoint[1])
                                        {
                                            TrimPointRHKeyValueList.Add(key.Value);
                                        }
                                    }
                                }
                                PointRHKeyValue TempPointRHKeyValue = new PointRHKeyValue();
                                var PointRHReverser = new Reverser<PointRHKeyValue>(TempPointRHKeyValue.GetType(), "PointTime", ReverserInfo.Direction.Positive);
                                TrimPointRHKeyValueList.Sort(PointRHReverser);
                                TrimDevice.RHList = TrimPointRHKeyValueList;
                                // Points receives the serialized humidity list, alongside Ps for
                                // temperatures.
                                TrimDevice.points.Points = PointRHKeyValue.SerializePointKeyValue(TrimPointRHKeyValueList);
                                TrimDevice.HighestH = MaxMinRHData(TrimPointRHKeyValueList,true);
                                TrimDevice.LowestH = MaxMinRHData(TrimPointRHKeyValueList, false);
                                // Rounded to one decimal but formatted with the default ToString,
                                // so 55.0 shows as 55. Average throws on an empty list.
                                TrimDevice.AverageH = Math.Round(TrimPointRHKeyValueList.Select(p => p.PointRH).Average(), 1).ToString();
                                if (TrimDevice.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                                {
                                    if (!string.IsNullOrEmpty(TrimDevice.AlarmHighHumidityLimit))
                                    {
                                        int tempfrequenc;
                                        DateTime? tempdateTimeTemp;
                                        TrimDevice.HighHumidityAlarmTotalTimeAbove = AlarmRHTimeCalc(TrimPointRHKeyValueList, true, Convert.ToDouble(TrimDevice.AlarmHighHumidityLimit), GetLongSeconds(TrimDevice.AlarmHighHumidityDelay), TrimDevice.HighHumidityAlarmType, out tempfrequenc, out tempdateTimeTemp);
                                        TrimDevice.HighHumidityAlarmEvents = tempfrequenc;
                                        if (tempdateTimeTemp.HasValue)
                                            TrimDevice.HighHumidityAlarmFirstTrigged = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                        else TrimDevice.HighHumidityAlarmFirstTrigged = "";

                                        TrimDevice.AlarmHighHumidityStatus = (TrimDevice.HighHumidityAlarmFirstTrigged == "") ? "OK" : "Alarm";

                                    }


                                    if (!string.IsNullOrEmpty(TrimDevice.AlarmLowHumidityLimit))
                                    {
                                        int tempfrequenc;
                                        DateTime? tempdateTimeTemp;
                                        TrimDevice.LowHumidityAlarmTotalTimeBelow = AlarmRHTimeCalc(TrimPointRHKeyValueList, false, Convert.ToDouble(TrimDevice.AlarmLowHumidityLimit), GetLongSeconds(TrimDevice.AlarmLowHumidityDelay), TrimDevice.LowHumidityAlarmType, out tempfrequenc, out tempdateTimeTemp);
                                        TrimDevice.LowHumidityAlarmEvents = tempfrequenc;
                                        if (tempdateTimeTemp.HasValue)
                                            TrimDevice.LowHumidityAlarmFirstTrigged = tempdateTimeTemp.Value.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                                        else TrimDevice.LowHumidityAlarmFirstTrigged = "";

                                        TrimDevice.AlarmLowHumidityStatus = (TrimDevice.LowHumidityAlarmFirstTrigged == "") ? "OK" : "Alarm";

                                    }
                                }
                            }
                            // IsSave is reset to 0 on the copy. Setting DialogResult to true
                            // before Close reports success to the code that opened the dialog.
                            TrimDevice.IsSave = 0;
                            W.DialogResult = true;
                            W.Close();
                        }
                    });
                }
                return _TrimCommand;
            }
        }
        private ICommand _CancelTrimCommand;
        public ICommand CancelTrimCommand
        {
            get
            {
                if (_CancelTrimCommand == null)
                {
                    _CancelTrimCommand = new DelegateCommand<Window>((W) =>
                    {
                        // A false result reports that nothing was trimmed. TrimDevice is not reset
                        // here.
                        W.DialogResult = false;
                        W.Close();
                    });
                }
                return _CancelTrimCommand;
            }
        }
        private ICommand _TrimOnGraphCommand;
        public ICommand TrimOnGraphCommand
        {
            get
            {
                if (_TrimOnGraphCommand == null)
                {
                    // Each mode command sets exactly one of the four IsEnabled flags, which keeps
                    // TrimCommand to a single branch. If two were enabled, later branches would
                    // append a second pair that the filter never reads.
                    _TrimOnGraphCommand = new DelegateCommand(() =>
                    {
                        TrimOnGraphIsEnabled = true;
                        TrimbyDatatimeIsEnabled = false;
                        TrimByCheckpointsIsEnabled = false;
                        TrimByPointsIsEnabled = false;
                    });
                }
                return _TrimOnGraphCommand;
            }
        }
        private ICommand _TrimByCheckpointsCommand;
        public ICommand TrimByCheckpointsCommand
        {
            get
            {
                if (_TrimByCheckpointsCommand == null)
                {
                    // Selects checkpoint mode, which relies on InitCheckPoints having filled both
                    // combo lists.
                    _TrimByCheckpointsCommand = new DelegateCommand(() =>
                    {
                        TrimOnGraphIsEnabled = false;
                        TrimbyDatatimeIsEnabled = false;
                        TrimByCheckpointsIsEnabled = true;
                        TrimByPointsIsEnabled = false;
                    });
                }
                return _TrimByCheckpointsCommand;
            }
        }
        private ICommand _TrimByPointsCommand;
        public ICommand TrimByPointsCommand
        {
            get
            {
                if (_TrimByPointsCommand == null)
                {
                    // Selects reading-number mode, whose bounds are the dates looked up by the
                    // StartPoint and EndPoint setters.
                    _TrimByPointsCommand = new DelegateCommand(() =>
                    {
                        TrimOnGraphIsEnabled = false;
                        TrimbyDatatimeIsEnabled = false;
                        TrimByCheckpointsIsEnabled = false;
                        TrimByPointsIsEnabled = true;
                    });
                }
                return _TrimByPointsCommand;
            }
        }
        private ICommand _TrimbyDatatimeCommand;
        public ICommand TrimbyDatatimeCommand
        {
            get
            {
                if (_TrimbyDatatimeCommand == null)
                {
                    // Selects date mode, the state the dialog starts in.
                    _TrimbyDatatimeCommand = new DelegateCommand(() =>
                    {
                        TrimOnGraphIsEnabled = false;
                        TrimbyDatatimeIsEnabled = true;
                        TrimByCheckpointsIsEnabled = false;
                        TrimByPointsIsEnabled = false;
                    });
                }
                return _TrimbyDatatimeCommand;
            }
        }
        public ICommand RangeSliderLoaded
        {
            get
            {
                // A new command is built on every read. When the slider loads, it draws the small
                // graph of the device and maps the slider onto the graph's time range as OxyPlot
                // axis numbers, so thumb values convert straight back to times.
                return new DelegateCommand<RangeSlider>(RSlider =>
                    {
                        Graph graph = new Graph();
                        graph.XAxisType = XAxis.XAxisType.Date;
                        XYRange range = graph.Calculate(int.MinValue, int.MinValue, new ISuperDevice[] { DataTrimDevice });
                        graph.IsShowHumidity = true;
                        graph.IsShowTemperature = true;
                        GraphModel = graph.InitSamllGraph(range, new ISuperDevice[] { DataTrimDevice });

                        var begin = GetMum(range.MinTime);
                        var end = GetMum(range.MaxTime);
                        // Both thumbs start at the ends, and StartGraphDate and EndGraphDate start
                        // at the full range, so trimming on the graph without moving a thumb keeps
                        // everything.
                        RSlider.Minimum = begin;
                        RSlider.Maximum = end;
                        RSlider.LowerValue = begin;
                        RSlider.HigherValue =  end;
                        LowerTime = " " + range.MinTime.ToLocalTime().ToString(GlobalCommon.GetCurrentUserProfile().DateTimeFormator) + " ";
                        StartGraphDate = range.MinTime.ToLocalTime();
                        HigherTime = " " + range.MaxTime.ToLocalTime().ToString(GlobalCommon.GetCurrentUserProfile().DateTimeFormator) + " ";
                        EndGraphDate = range.MaxTime.ToLocalTime();
                        // LEFT and RIGHT position the two time labels; they follow the last drag
                        // position captured by MouseMove.
                        LEFT = 0; RIGHT =650;
                        // The three handlers share point through the closure, so the value-changed
                        // handlers see the position recorded during the drag.
                        Point point = new Point();
                        RSlider.LowerValueChanged += new RoutedEventHandler((sender, e) =>
                        {
                            // The label offset is the drag X minus 50, held between -20 and 650
                            // near the edges; for example, X 300 gives 250 and X 10 gives -20.
                            if (point.X < 28) LEFT = -20;
                            else if (point.X > 702) LEFT = 650;
                            else LEFT = point.X - 50;
                            LowerTime = " " +ToDateTime(RSlider.LowerValue,range) + " ";
                            StartGraphDate = GetDateTime(RSlider.LowerValue, range);
                            e.Handled = true;
                        });
                        RSlider.HigherValueChanged += new RoutedEventHandler((sender, e) =>
                        {
                            // RIGHT is left alone until a drag has recorded a position. After that
                            // it is X minus 60, bounded the same way; for example, X 300 gives
                            // 240.
                            if (point.X != 0)
                            {
                                if (point.X > 707) RIGHT = 650;
                                else if (point.X < 37) RIGHT = -20;
                                else RIGHT = point.X - 60;
                            }
                            HigherTime = " " +  ToDateTime(RSlider.HigherValue,range) + " ";
                            EndGraphDate = GetDateTime(RSlider.HigherValue, range);
                            e.Handled = true;
                        });
                        RSlider.MouseMove += new System.Windows.Input.MouseEventHandler((sender, e) =>
                        {
                            // Only drags with the left button update point, so plain hovering
                            // leaves the last drag position.
                            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) point = e.GetPosition(RSlider);
                            e.Handled = true;
                        });
                    });
            }
        }
        private DateTime _StartCheckpointsDate;
        private DateTime _EndCheckpointsDate;
        private DateTime _StartGraphDate;
        private DateTime _EndGraphDate;
        private DateTime _StartPointDate;
        private DateTime _EndPointDate;
        /// <summary>
        /// Latest and earliest reading times in local time, set by OnLoadedCommand. They bound the
        /// date properties and anchor the date-to-position arithmetic.
        /// </summary>
        private DateTime ManDate;
        private DateTime MinDate;
        /// <summary>
        /// Local time of the reading chosen by StartPoint; TrimCommand converts it to UTC.
        /// </summary>
        private DateTime StartPointDate
        {
            get { return _StartPointDate; }
            set { _StartPointDate = value; RaisePropertyChanged("StartPointDate"); }
        }
        private DateTime EndPointDate
        {
            get { return _EndPointDate; }
            set { _EndPointDate = value; RaisePropertyChanged("EndPointDate"); }
        }
         private DateTime StartCheckpointsDate
        {
            get { return _StartCheckpointsDate; }
            set { _StartCheckpointsDate = value; RaisePropertyChanged("StartCheckpointsDate"); }
        }
         private DateTime EndCheckpointsDate
        {
            get { return _EndCheckpointsDate; }
            set { _EndCheckpointsDate = value; RaisePropertyChanged("EndCheckpointsDate"); }
        }
         /// <summary>
         /// Local time under the lower slider thumb, and EndGraphDate under the upper one.
         /// </summary>
         private DateTime StartGraphDate
         {
             get { return _StartGraphDate; }
             set { _StartGraphDate = value; RaisePropertyChanged("StartGraphDate"); }
         }
         private DateTime EndGraphDate
         {
             get { return _EndGraphDate; }
             set { _EndGraphDate=value; RaisePropertyChanged("EndGraphDate"); }

         }
        /// <summary>
        /// Turns a time into the number the OxyPlot date axis uses, so it can serve as the slider
        /// minimum and maximum.
        /// </summary>
        public double GetMum(DateTime date)
        {
            return DateTimeAxis.ToDouble(date);
        }

        /// <summary>
        /// Inverse of GetMum, then shifted to local time.
        /// </summary>
        private DateTime GetDateTime(double value, XYRange range)
        {
            return DateTimeAxis.ToDateTime(value).ToLocalTime();
        }

        /// <summary>
        /// Same conversion, formatted with the current user's date-time format for the thumb
        /// labels.
        /// </summary>
        private string ToDateTime(double value, XYRange range)
        {
            return DateTimeAxis.ToDateTime(value).ToLocalTime().ToString(GlobalCommon.GetCurrentUserProfile().DateTimeFormator);
        }
        /// <summary>
        /// Result of the last TrimCommand run: a clone of DataTrimDevice with the trimmed readings
        /// and the recomputed summary.
        /// </summary>
        public ISuperDevice TrimDevice;
        /// <summary>
        /// Makes a single pass over the humidity entries, skipping marks. The first reading seeds
        /// the value, and later ones replace it only when strictly higher or lower, so ties keep
        /// the earliest in list order. Returns the value with a percent sign, then " @" and the
        /// invariant-format time, or an empty string when there are no readings.
        /// </summary>
        private string MaxMinRHData(List<PointRHKeyValue> tempList, bool isMax)
        {
            string data = "";
            double Rh = 0;
            int count = 0;
            foreach (PointRHKeyValue temp in tempList)
            {
                if (temp.IsMark) continue;
                if (isMax)
                {
                    if (count == 0)
                    { Rh = temp.PointRH; data = temp.PointRH.ToString("0.0") + "%" + " @" + temp.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); }

                    else
                    {
                        if (Rh < temp.PointRH)
                        { Rh = temp.PointRH; data = temp.PointRH.ToString("0.0") + "%" + " @" + temp.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); }

                    }
                }
                else
                {
                    if (count == 0)
                    { Rh = temp.PointRH; data = temp.PointRH.ToString("0.0") + "%" + " @" + temp.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); }

                    else
                    {
                        if (Rh > temp.PointRH)
                        { Rh = temp.PointRH; data = temp.PointRH.ToString("0.0") + "%" + " @" + temp.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); }

                    }
                }
                count++;
            }
            return data;
        }
        /// <summary>
        /// Same scan for temperatures, with the degree sign and unit between the value and the
        /// time.
        /// </summary>
        private string MaxMinTempData(List<PointKeyValue> tempList, bool isMax, string TempUnit)
        {
            string data = "";
            double temp = 0;
            int count = 0;
            foreach (PointKeyValue p in tempList)
            {
                if (p.IsMark) continue;
                if (isMax)
                {
                    if (count == 0)
                    { temp = p.PointTemp; data = p.PointTemp.ToString("0.0") + "°" + TempUnit + "@" + p.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); }
                    else
                    {
                        if (temp < p.PointTemp)
                        {
                            temp = p.PointTemp;
                            data = p.PointTemp.ToString("0.0") + "°" + TempUnit + "@" + p.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }
                else
                {
                    if (count == 0)
                    { temp = p.PointTemp; data = p.PointTemp.ToString("0.0") + "°" + TempUnit + "@" + p.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture); }
                    else
                    {
                        if (temp > p.PointTemp)
                        {
                            temp = p.PointTemp;
                            data = p.PointTemp.ToString("0.0") + "°" + TempUnit + "@" + p.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }
                count++;
            }
            return data;
        }
        /// <summary>
        /// Filters out marks, asks MaxOne or MinOne for the extreme entry, then takes the earliest
        /// reading with that temperature. Where is lazy, so when the extreme comes back null, the
        /// null check skips First and the lambda never reads the null; the result is then an empty
        /// string.
        /// </summary>
        private string MaxMinTempCData(List<PointKeyValue> templst, bool isMax, string TempUnit)
        {
            string data = "";
            List<PointKeyValue> tempList = new List<PointKeyValue>();
            foreach (PointKeyValue p in templst)
            {
                if (!p.IsMark) tempList.Add(p);
            }
            if (isMax)
            {
                var maxP = tempList.MaxOne((c, d) => c.PointTemp < d.PointTemp);
                var pTemp = tempList.Where(T => T.PointTemp == maxP.PointTemp).OrderBy(T => T.PointTime);
                var tempData = maxP == null ? "" : pTemp.First().PointTemp.ToString("#0.0") + "°" + TempUnit + "@" + pTemp.First().PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                data = tempData;
                
            }
            else
            {
                var minP = tempList.MinOne((c, d) => c.PointTemp > d.PointTemp);
                var pTemp = tempList.Where(T => T.PointTemp.ToString() == minP.PointTemp.ToString()).OrderBy(T => T.PointTime);
                var tempData = minP == null ? "" : pTemp.First().PointTemp.ToString("#0.0") + "°" + TempUnit + "@" + pTemp.First().PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                 data = tempData;
            }
            return data;
        }
        /// <summary>
        /// Same as MaxMinTempCData without the mark filter; TrimCommand passes a list that has no
        /// marks. Ties go to the earliest time, so 8.2 at 10:00 and again at 10:30 reports 10:00.
        /// </summary>
        private string MaxMinTemperatureData(List<PointKeyValue> tempList, bool isMax, string TempUnit)
        {
            string data = "";
            if (isMax)
            {
                var maxP = tempList.MaxOne((c, d) => c.PointTemp < d.PointTemp);
                var pTemp = tempList.Where(T => T.PointTemp == maxP.PointTemp).OrderBy(T => T.PointTime);
                var tempData = maxP == null ? "" : pTemp.First().PointTemp.ToString("#0.0") + "°" + TempUnit + "@" + pTemp.First().PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                data = tempData;

            }
            else
            {
                var minP = tempList.MinOne((c, d) => c.PointTemp > d.PointTemp);
                var pTemp = tempList.Where(T => T.PointTemp.ToString() == minP.PointTemp.ToString()).OrderBy(T => T.PointTime);
                var tempData = minP == null ? "" : pTemp.First().PointTemp.ToString("#0.0") + "°" + TempUnit + "@" + pTemp.First().PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), System.Globalization.CultureInfo.InvariantCulture);
                data = tempData;
            }
            return data;
        }
        /// <summary>
        /// Returns the time of reading number Point from the local copies, and numbers past the end
        /// fall back to the last reading. It needs dicPointList filled, which OnLoadedCommand does
        /// before the setters call this.
        /// </summary>
        private DateTime GetdateTimeByPoint(int Point)
        {
            DateTime Dtime;
            int IntPoint = Convert.ToInt32(Point);
            if (IntPoint <= dicPointList.Count)
            {
                PointKeyValue pointKey = dicPointList[IntPoint];
                Dtime = pointKey.PointTime;
            }
            else
            {
                PointKeyValue pointKey = dicPointList[dicPointList.Count];
                Dtime = pointKey.PointTime;
            }
            return Dtime;
        }
        /// <summary>
        /// Turns a formatted delay string into whole seconds via DordaRelHelper.
        /// </summary>
        private int GetLongSeconds(string AlarmDelay)
        {
            int LongSeconds = 0;

            LongSeconds = Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(AlarmDelay));

            return LongSeconds;
        }
        /// <summary>
        /// Humidity version of AlarmTimeCalc. It reads PointRH and sorts the list it is given, so
        /// the caller's list is reordered in place.
        /// </summary>
        public string AlarmRHTimeCalc(List<PointRHKeyValue> point, bool IsHighest, double Alarm, int AlarmDelay, string AlarmType, out int Frequency, out DateTime? firstTime)
        {
            string totalAlarm = "";
            bool IsAlarm = false, isalarmed = false;
            int frequency = 0;
            long longAlarmDelay = Convert.ToInt64(AlarmDelay);
            var PointSorter = new Reverser<PointRHKeyValue>(new PointRHKeyValue().GetType(), "PointTime", ReverserInfo.Direction.Positive);
            point.Sort(PointSorter);
            int intervals = 0;
            DateTime? trigger1, firstTrigger;
            trigger1 = null;
            // The first and last entries, marks included, bound where a trigger time may fall; an
            // empty list throws here.
            var lastPoint = new DateTime?(point[point.Count - 1].PointTime);
            var FiristPoint = new DateTime?(point[0].PointTime);
            // The logging interval is taken as the gap between the first two non-mark entries, so
            // 10:00 and 10:05 give 300. With a single reading it stays 0.
            foreach (PointRHKeyValue p in point)
            {
                if (!p.IsMark && trigger1.HasValue)
                {
                    intervals = Convert.ToInt32((p.PointTime - trigger1.Value).TotalSeconds);
                    break;
                }
                if (!p.IsMark)
                {
                    trigger1 = new DateTime?(p.PointTime);
                }
            }
            DateTime? hDateTime = null;
            firstTrigger = null;
            long hightSecond = 0;
            long totalPointNum = 1;

            long totalDelay = 0;
            long tempHightSecond = 0;
            int deleteNumber = 0;
            // Walks the non-mark entries once. firstTrigger holds the time of the previous
            // reading, in or out of band, so each in-band reading adds the gap back to it.
            foreach (PointRHKeyValue p in point)
            {
                if (p.IsMark) continue;
                if (IsHighest)
                {
                    // At or above the limit counts as in band.
                    if (p.PointRH >= Alarm)
                    {
                        // Only the very first reading of the pass, when already in band, seeds the
                        // three sums with one interval instead of a gap.
                        if (!firstTrigger.HasValue)
                        {
                            firstTrigger = new DateTime?(p.PointTime);
                            hightSecond = intervals;
                            totalDelay = intervals;
                            tempHightSecond = intervals;
                        }
                        else
                        {
                            TimeSpan timeLeft = p.PointTime - firstTrigger.Value;
                            hightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            totalDelay += Convert.ToInt64(timeLeft.TotalSeconds);
                            tempHightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            firstTrigger = new DateTime?(p.PointTime);
                        }
                        // frequency counts entries into the band, so a run of in-band readings is
                        // one event.
                        if (!isalarmed)
                            frequency++;
                        isalarmed = true;
                        // Single measures the current run (totalDelay, reset on leaving the band),
                        // and any other type uses the running total over all runs
                        // (tempHightSecond). When the chosen sum first reaches the delay, the
                        // trigger is that reading plus one interval, or the reading itself for
                        // Single with zero delay.
                        if (AlarmType == "Single")
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= totalDelay)
                                {
                                    if (AlarmDelay > 0) hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    else hDateTime = new DateTime?(p.PointTime);
                                    IsAlarm = true;
                                }
                            }
                        }
                        else
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= tempHightSecond)
                                {
                                    hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    IsAlarm = true;
                                }

                            }
                        }
                    }
                    else
                    {
                        // Leaving the band after a run longer than one interval takes one interval
                        // off the totals. A run of n readings then counts n-1 gaps, while a
                        // one-reading run keeps its single interval.
                        if (totalDelay > intervals && hightSecond > 0)
                        {
                            hightSecond -= intervals;
                            tempHightSecond -= intervals;
                            deleteNumber++;
                        }
                        totalDelay = 0;
                        firstTrigger = new DateTime?(p.PointTime);
                        isalarmed = false;
                    }
                }
                else
                {
                    // Low side: at or below the limit is in band, and the steps mirror the high
                    // side.
                    if (p.PointRH <= Alarm)
                    {
                        if (!firstTrigger.HasValue)
                        {
                            firstTrigger = new DateTime?(p.PointTime);
                            hightSecond = intervals;
                            totalDelay = intervals;
                            tempHightSecond = intervals;
                        }
                        else
                        {
                            TimeSpan timeLeft = p.PointTime - firstTrigger.Value;
                            hightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            totalDelay += Convert.ToInt64(timeLeft.TotalSeconds);
                            tempHightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            firstTrigger = new DateTime?(p.PointTime);
                        }
                        if (!isalarmed)
                            frequency++;
                        isalarmed = true;
                        if (AlarmType == "Single")
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= totalDelay)
                                {
                                    if (AlarmDelay > 0) hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    else hDateTime = new DateTime?(p.PointTime);
                                    IsAlarm = true;
                                }
                            }
                        }
                        else
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= tempHightSecond)
                                {
                                    hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    IsAlarm = true;
                                }

                            }
                        }
                    }
                    else
                    {
                        if (totalDelay > intervals && hightSecond > 0)
                        {
                            hightSecond -= intervals;
                            tempHightSecond -= intervals;
                            deleteNumber++;
                        }
                        totalDelay = 0;
                        firstTrigger = new DateTime?(p.PointTime);
                        isalarmed = false;
                    }
                }

                totalPointNum++;
            }
            // A run still open at the end gets the same one-interval cut, and the trigger is
            // dropped if the total then falls short of the delay.
            if (frequency >= 1 && totalDelay > 0)
            {
                hightSecond -= intervals;
                if (hightSecond < AlarmDelay)
                    hDateTime = default(DateTime?);
            }
            // A trigger pushed past the last entry by the added interval is dropped.
            if (hDateTime.HasValue)
                if (hDateTime.Value < FiristPoint.Value || hDateTime.Value > lastPoint.Value)
                    hDateTime = default(DateTime?);
            var delNum = deleteNumber;
            // A single event whose total came to zero is reported as one interval.
            if (hightSecond == 0 && frequency == 1)
                hightSecond = intervals;
            // Seconds become ticks, 10,000,000 per second, for the TimeSpan.
            TimeSpan timeSpan = new TimeSpan(hightSecond * 10000000);
            firstTime = hDateTime;
            Frequency = frequency;
            totalAlarm = GetTimeSpanFormat(timeSpan);
            return totalAlarm;

        }
        /// <summary>
        /// Totals the time that temperature readings spend at or beyond a limit, counts entries
        /// into that band, and finds when the alarm fires, with the same steps as AlarmRHTimeCalc.
        /// Example with a 300 s interval, high limit 8 and readings 7, 9, 9, 7: the two 9s add 300
        /// each and leaving the band removes 300, so the result is 5m with one event. With a 600 s
        /// Single delay, the trigger is the second 9 plus 300 s, which is the last reading.
        /// </summary>
        public string AlarmTimeCalc(List<PointKeyValue> point, bool IsHighest, double Alarm, int AlarmDelay, string AlarmType, out int Frequency, out DateTime? firstTime)
        {
            string totalAlarm = "";
            bool IsAlarm = false, isalarmed = false;
            int frequency = 0;
            long longAlarmDelay = Convert.ToInt64(AlarmDelay);
            var PointSorter = new Reverser<PointKeyValue>(new PointKeyValue().GetType(), "PointTime", ReverserInfo.Direction.Positive);
            // Sorting and the first and last bounds use TrimPointKeyValueList; TrimCommand passes
            // that same list as point.
            TrimPointKeyValueList.Sort(PointSorter);
            int intervals = 0;
            DateTime? trigger1, firstTrigger;
            trigger1 = null;
            var lastPoint = new DateTime?(TrimPointKeyValueList[TrimPointKeyValueList.Count - 1].PointTime);
            var FiristPoint = new DateTime?(TrimPointKeyValueList[0].PointTime);
            foreach (PointKeyValue p in point)
            {
                if (!p.IsMark && trigger1.HasValue)
                {
                    intervals = Convert.ToInt32((p.PointTime - trigger1.Value).TotalSeconds);
                    break;
                }
                if (!p.IsMark)
                {
                    trigger1 = new DateTime?(p.PointTime);
                }
            }
            DateTime? hDateTime = null;
            firstTrigger = null;
            long hightSecond = 0;
            long totalPointNum = 1;
            
            long totalDelay = 0;
            long tempHightSecond = 0;
            int deleteNumber = 0;
            foreach (PointKeyValue p in point)
            {
               if (p.IsMark) continue;
                if (IsHighest)
                {
                    // High side: at or above the limit counts toward the total.
                    if (p.PointTemp >= Alarm)
                    {
                        if (!firstTrigger.HasValue)
                        {
                            firstTrigger = new DateTime?(p.PointTime);
                            hightSecond = intervals;
                            totalDelay = intervals;
                            tempHightSecond = intervals;
                        }
                        else
                        {
                            TimeSpan timeLeft = p.PointTime - firstTrigger.Value;
                            hightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            totalDelay += Convert.ToInt64(timeLeft.TotalSeconds);
                            tempHightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            firstTrigger = new DateTime?(p.PointTime);
                        }
                        if (!isalarmed)
                            frequency++;
                        isalarmed = true;
                        if (AlarmType == "Single")
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= totalDelay)
                                {
                                    if (AlarmDelay > 0) hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    else hDateTime = new DateTime?(p.PointTime);
                                    IsAlarm = true;
                                }
                            }
                        }
                        else
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= tempHightSecond)
                                {
                                    hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    IsAlarm = true;
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        // Same one-interval cut on leaving the band as in AlarmRHTimeCalc.
                        if (totalDelay > intervals && hightSecond > 0)
                        {
                            hightSecond -= intervals;
                            tempHightSecond -= intervals;
                            deleteNumber++;
                        }
                        totalDelay = 0;
                        firstTrigger = new DateTime?(p.PointTime);
                        isalarmed = false;
                    }
                }
                else
                {
                    if (p.PointTemp <= Alarm)
                    {
                        if (!firstTrigger.HasValue)
                        {
                            firstTrigger = new DateTime?(p.PointTime);
                            hightSecond = intervals;
                            totalDelay = intervals;
                            tempHightSecond = intervals;
                        }
                        else
                        {
                            TimeSpan timeLeft = p.PointTime - firstTrigger.Value;
                            hightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            totalDelay += Convert.ToInt64(timeLeft.TotalSeconds);
                            tempHightSecond += Convert.ToInt64(timeLeft.TotalSeconds);
                            firstTrigger = new DateTime?(p.PointTime);
                        }
                        if (!isalarmed)
                            frequency++;
                        isalarmed = true;
                        if (AlarmType == "Single")
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= totalDelay)
                                {
                                    if (AlarmDelay > 0) hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    else hDateTime = new DateTime?(p.PointTime);
                                    IsAlarm = true;
                                }
                            }
                        }
                        else
                        {
                            if (!IsAlarm)
                            {
                                if (AlarmDelay <= tempHightSecond)
                                {
                                    hDateTime = new DateTime?(p.PointTime.AddSeconds(intervals));
                                    IsAlarm = true;
                                }

                            }
                        }
                    }
                    else
                    {
                        if (totalDelay > intervals && hightSecond > 0)
                        {
                            hightSecond -= intervals;
                            tempHightSecond -= intervals;
                            deleteNumber++;
                        }
                        totalDelay = 0;
                        firstTrigger = new DateTime?(p.PointTime);
                        isalarmed = false;
                    }
                }

                totalPointNum++;
            }
            if (frequency >= 1 && totalDelay > 0)
            {
                hightSecond -= intervals;
                if (hightSecond < AlarmDelay)
                    hDateTime = default(DateTime?);
            }
            if (hDateTime.HasValue)
                if (hDateTime.Value < FiristPoint.Value || hDateTime.Value > lastPoint.Value)
                    hDateTime = default(DateTime?);
            var delNum = deleteNumber;
            if (hightSecond == 0 && frequency == 1)
                hightSecond = intervals;
            TimeSpan timeSpan = new TimeSpan(hightSecond * 10000000);
            firstTime = hDateTime;
            Frequency = frequency;
            totalAlarm = GetTimeSpanFormat(timeSpan);
            return totalAlarm;
        }
        /// <summary>
        /// Builds compact text from whole days, hours, minutes and seconds, skipping zero parts.
        /// Examples: 90061 s gives 1d1h1m1s, 3600 s gives 1h, and zero gives 0s.
        /// </summary>
        private string GetTimeSpanFormat(TimeSpan timeSpan)
        {
            string result = "";
            if (timeSpan.Days != 0)
            {
                result = timeSpan.Days + "d";
            }
            if (timeSpan.Hours != 0)
            {
                result = result + timeSpan.Hours + "h";
            }
            if (timeSpan.Minutes != 0)
            {
                result = result + timeSpan.Minutes + "m";
            }
            if (timeSpan.Seconds != 0)
            {
                result = result + timeSpan.Seconds + "s";
            }
            if (timeSpan.TotalSeconds == 0)
            {
                result = "0s";
            }
            return result;
        }
        /// <summary>
        /// Stored marks for the loaded serial and trip, read by GetMarkName.
        /// </summary>
        public List<TempCentre.Model.MarkList> mlist = new List<TempCentre.Model.MarkList>();
        /// <summary>
        /// Returns the earliest reading time when isMin is true and the latest otherwise, ignoring
        /// marks. It sorts TrimPointKeyValueList, Positive for the first and Negative for the last,
        /// then reads list, which is that same list when called from TrimCommand. With no readings,
        /// default(DateTime) comes back.
        /// </summary>
        private DateTime GetMinTime(List<PointKeyValue> list, bool isMin)
        {
            DateTime pointTime = default(DateTime);

            PointKeyValue pModel = new PointKeyValue();
            ReverserInfo.Direction d1 = ReverserInfo.Direction.Positive;
            if (!isMin) d1 = ReverserInfo.Direction.Negative;
            Reverser<PointKeyValue> PointSorter = new Reverser<PointKeyValue>(pModel.GetType(), "PointTime", d1);
            TrimPointKeyValueList.Sort(PointSorter);
            foreach (PointKeyValue p in list)
            {
                if (!p.IsMark)
                {
                    pointTime = p.PointTime;
                    break;
                }

            }
            return pointTime;

        }
        /// <summary>
        /// Start choices leave out entries at the last position and end choices leave out entries
        /// at position 1, so a span cannot start at the end or finish at the start. Selecting the
        /// first start and the last end choice gives the whole record by default.
        /// </summary>
        public void InitCheckPoints()
        {
            StartCheckpointsItemsSource.Clear();
            foreach (KeyValuePair<string, int> pk in DicMarkPoint)
            {
                if (pk.Value == PointKeyValueList.Count) continue;
                StartCheckpointsItemsSource.Add(new TimeZoneComBoxSource(pk.Key, pk.Value.ToString()));
            }
            StartCheckpointsSelectedItem = StartCheckpointsItemsSource[0];
            EndCheckpointsItemsSource.Clear();
            foreach (KeyValuePair<string, int> pk in DicMarkPoint)
            {
                if (pk.Value == 1) continue;
                EndCheckpointsItemsSource.Add(new TimeZoneComBoxSource(pk.Key, pk.Value.ToString()));
            }
            EndCheckpointsSelectedItem = EndCheckpointsItemsSource[EndCheckpointsItemsSource.Count - 1];
        }
         /// <summary>
         /// Copies each reading with PointTime shifted by ToLocalTime, keeping the temperature and
         /// the mark flag; no other fields are copied. An empty input is returned as the same list
         /// object.
         /// </summary>
         private static List<PointKeyValue> GetTempPointsLocalTime(List<PointKeyValue> TempList)
         {
             if (TempList.Count == 0) return TempList;
             List<PointKeyValue> list = new List<PointKeyValue>();
             TempList.ForEach(p =>
             {
                 PointKeyValue temp = new PointKeyValue { PointTemp = p.PointTemp, IsMark = p.IsMark, PointTime = p.PointTime.ToLocalTime() };
                 list.Add(temp);
             });
             return list;
         }
         /// <summary>
         /// Humidity version: copies PointRH, the mark flag and the shifted time, and returns an
         /// empty input as the same list.
         /// </summary>
         private static List<PointRHKeyValue> GetRHPointsLocalTime(List<PointRHKeyValue> TempList)
         {
             if (TempList.Count == 0) return TempList;
             List<PointRHKeyValue> list = new List<PointRHKeyValue>();
             TempList.ForEach(p =>
             {
                 PointRHKeyValue temp = new PointRHKeyValue { PointRH = p.PointRH, IsMark = p.IsMark, PointTime = p.PointTime.ToLocalTime() };
                 list.Add(temp);
             });
             return list;
         }
         
    }
}
