/*
 * Per-user display and report preferences, serializable, tied to a user by UserID and identified
 * by UserProfileID. Most chart settings have field initializers, so a newly constructed profile
 * already has a temperature unit, curve and alarm-line colours and styles for two sensors, display
 * flags and a date-time format. Identity, logo, contact info, path, and the default language, time
 * zone and PDF date format start null. Every property just reads or writes its field, so values
 * loaded from storage replace these defaults one by one and nothing checks the strings.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class UserProfile
    {
        private string _userprofileid;
        private string _userid;
        /// <summary>
        /// The Logo getter returns the stored array itself, so changes made to the returned bytes
        /// change the profile.
        /// </summary>
        private byte[] _logo;
        private string _contactinfo;
        private Boolean _isreporttitle;
        private string _defaultpath;
        /// <summary>
        /// Nullable int, so null, 0 and other values are three distinct states rather than a simple
        /// flag.
        /// </summary>
        private int? _isglobal;
        /// <summary>
        /// Header display, alarm limits and marks start on; alarm limit labels, ideal-range fill
        /// and the data list start off.
        /// </summary>
        private Boolean _isshowheader = true;
        private string _tempunit = "C";
        /// <summary>
        /// Colours are strings of '#' plus eight hex digits. Sensor 1 and sensor 2 each have a
        /// curve colour, an alarm-line colour and an ideal-range colour, and nothing here parses or
        /// validates them.
        /// </summary>
        private string _sensor1curvergb = "#FF0000FF";
        /// <summary>
        /// The Linear values are numeric text, not ints. Curves default to "0" while the alarm
        /// lines default to "3" and "4", so the two alarm lines differ from each other and from the
        /// curves.
        /// </summary>
        private string _sensor1curvelinear = "0";
        private string _sensor2curvergb = "#FF008100";
        private string _sensor2curvelinear = "0";
        private string _sensor1alarmlinergb = "#FFFF0000";
        private string _sensor1alarmlinelinear = "3";
        private string _sensor2alarmlinergb = "#FFFF4400";
        private string _sensor2alarmlinelinear = "4";
        private string _sensor1idealrangergb = "#FF00FFFF";
        private string _sensor2idealrangergb = "#FF32CD32";
        private Boolean _isshowalarmlimit = true;
        private Boolean _IsShowAlarmLimitLabel = false;
        private Boolean _isshowmark = true;
        private Boolean _isfillidealrange = false;
        /// <summary>
        /// A .NET custom format: four-digit year, two-digit month and day, 24-hour HH, then minutes
        /// and seconds, all zero padded.
        /// </summary>
        private string _datetimeformator = "yyyy-MM-dd HH:mm:ss";
        private Boolean _isdatalist = false;
        private string _symbol = ".";
        private string _remark;
        /// <summary>
        /// These three have no initializer and stay null until assigned, unlike the chart settings
        /// above.
        /// </summary>
        private string _defaultlanguage;
        private string _defaulttimezone;
        private string _defaultPdfDateFormat;
        public UserProfile()
        { }

        public string UserProfileID
        {
            set
            {
                this._userprofileid = value;
            }
            get
            {
                return this._userprofileid;
            }
        }

        public string UserID
        {
            set
            {
                this._userid = value;
            }
            get
            {
                return this._userid;
            }
        }

        public byte[] Logo
        {
            set
            {
                this._logo = value;
            }
            get
            {
                return this._logo;
            }
        }

        public string ContactInfo
        {
            set
            {
                this._contactinfo = value;
            }
            get
            {
                return this._contactinfo;
            }
        }

        public Boolean IsReportTitle
        {
            set
            {
                this._isreporttitle = value;
            }
            get
            {
                return this._isreporttitle;
            }
        }

        public string DefaultPath
        {
            set
            {
                this._defaultpath = value;
            }
            get
            {
                return this._defaultpath;
            }
        }

        public int? IsGlobal
        {
            set
            {
                this._isglobal = value;
            }
            get
            {
                return this._isglobal;
            }
        }

        public Boolean IsShowHeader
        {
            get { return _isshowheader; }
            set { _isshowheader = value; }
        }

        public string TempUnit
        {
            get { return _tempunit; }
            set { _tempunit = value; }
        }

        public string Sensor1CurveRGB
        {
            get { return _sensor1curvergb; }
            set { _sensor1curvergb = value; }
        }

        public string Sensor1CurveLinear
        {
            get { return _sensor1curvelinear; }
            set { _sensor1curvelinear = value; }
        }

        public string Sensor2CurveRGB
        {
            get { return _sensor2curvergb; }
            set { _sensor2curvergb = value; }
        }

        public string Sensor2CurveLinear
        {
            get { return _sensor2curvelinear; }
            set { _sensor2curvelinear = value; }
        }

        public string Sensor1AlarmLineRGB
        {
            get { return _sensor1alarmlinergb; }
            set { _sensor1alarmlinergb = value; }
        }

        public string Sensor1AlarmLineLinear
        {
            get { return _sensor1alarmlinelinear; }
            set { _sensor1alarmlinelinear = value; }
        }

        public string Sensor2AlarmLineRGB
        {
            get { return _sensor2alarmlinergb; }
            set { _sensor2alarmlinergb = value; }
        }

        public string Sensor2AlarmLineLinear
        {
            get { return _sensor2alarmlinelinear; }
            set { _sensor2alarmlinelinear = value; }
        }

        public string Sensor1IdealRangeRGB
        {
            get { return _sensor1idealrangergb; }
            set { _sensor1idealrangergb = value; }
        }

        public string Sensor2IdealRangeRGB
        {
            get { return _sensor2idealrangergb; }
            set { _sensor2idealrangergb = value; }
        }

        public Boolean IsShowAlarmLimit
        {
            get { return _isshowalarmlimit; }
            set { _isshowalarmlimit = value; }
        }

        public Boolean IsShowAlarmLimitLabel
        {
            get { return _IsShowAlarmLimitLabel; }
            set { _IsShowAlarmLimitLabel = value; }
        }

        public Boolean IsShowMark
        {
            get { return _isshowmark; }
            set { _isshowmark = value; }
        }

        public Boolean IsFillIdealRange
        {
            get { return _isfillidealrange; }
            set { _isfillidealrange = value; }
        }

        public string DateTimeFormator
        {
            get { return _datetimeformator; }
            set { _datetimeformator = value; }
        }

        public Boolean IsDatalist
        {
            get { return _isdatalist; }
            set { _isdatalist = value; }
        }

        public string symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public string DefaultLanguage
        {
            get { return _defaultlanguage; }
            set { _defaultlanguage = value; }
        }

        public string DefaultTimeZone
        {
            get { return _defaulttimezone; }
            set { _defaulttimezone = value; }
        }

        /// <summary>
        /// Kept apart from DateTimeFormator and with no default, so the two format strings can hold
        /// different values.
        /// </summary>
        public string DefaultPdfDateFormat
        {
            get { return _defaultPdfDateFormat; }
            set { _defaultPdfDateFormat = value; }
        }
    }
}
