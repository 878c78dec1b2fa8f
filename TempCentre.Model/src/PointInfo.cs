/*
 * Carries one record's readings and statistics as plain properties over private fields, with no
 * checks and no derived values, so setting one property never updates another. The statistics
 * (averages, highs, lows, MKT, trip length) are kept as strings, so their format and unit are
 * whatever the caller stored, and TempUnit is just another string beside them. The readings
 * themselves sit in Points and Ps as byte arrays that the class never interprets. As a
 * [Serializable] type, a binary formatter persists its private fields by name.
 */
using System;

namespace TempCentre.Model
{
    /// <summary>
    /// 标点信息: the recorded readings (Points, Ps) of a record and their statistics.
    /// </summary>
    [Serializable]
    public class PointInfo
    {
        /// <summary>
        /// These field names and types are the serialized shape of the record, so renaming,
        /// retyping or removing one changes what earlier serialized data maps onto.
        /// </summary>
        private string _pointinfoid;
        private string _sn;
        private string _tn;
        private string _productname;
        private string _tempunit;
        /// <summary>
        /// The statistic fields are text, not numbers, so comparing or averaging them needs
        /// parsing, and any culture-dependent format such as a decimal comma is whatever the writer
        /// used.
        /// </summary>
        private string _avgh;
        private string _avgtemp;
        private string _highestc;
        private string _highesth;
        private string _lowestc;
        private string _lowesth;
        private string _mkt;
        private string _triplength;
        private string _errorcodes;
        /// <summary>
        /// Plain int, unlike the nullable fields below, so an unset value reads 0 and cannot be
        /// told apart from a real 0.
        /// </summary>
        private int _loopnume;
        private int _ch2datapoints;
        /// <summary>
        /// Nullable times use null to mean not set, and each is independent, so nothing here
        /// enforces StartTime before EndTime or any order among them.
        /// </summary>
        private DateTime? _starttime;
        private DateTime? _endtime;
        private DateTime? _firstpoint;
        private DateTime? _configtime;
        /// <summary>
        /// Arrays are held by reference, so the getter hands out this object's own array, and
        /// changing its contents changes this record too; copy it first if the original must stay
        /// intact.
        /// </summary>
        private byte[] _points;
        private byte[] _ps;
        /// <summary>
        /// Null means no status was set, which is distinct from 0.
        /// </summary>
        private int? _msgstatus;
        private string _remark;
        /// <summary>
        /// PointInfoID
        /// </summary>
        public string PointInfoID
        {
            get { return _pointinfoid; }
            set { _pointinfoid = value; }
        }
        /// <summary>
        /// SN
        /// </summary>
        public string SN
        {
            get { return _sn; }
            set { _sn = value; }
        }
        /// <summary>
        /// TN
        /// </summary>
        public string TN
        {
            get { return _tn; }
            set { _tn = value; }
        }
        /// <summary>
        /// ProductName
        /// </summary>
        public string ProductName
        {
            get { return _productname; }
            set { _productname = value; }
        }
        /// <summary>
        /// TempUnit
        /// </summary>
        public string TempUnit
        {
            get { return _tempunit; }
            set { _tempunit = value; }
        }
        /// <summary>
        /// AVGH
        /// </summary>
        public string AVGH
        {
            get { return _avgh; }
            set { _avgh = value; }
        }
        /// <summary>
        /// AVGTemp
        /// </summary>
        public string AVGTemp
        {
            get { return _avgtemp; }
            set { _avgtemp = value; }
        }
        /// <summary>
        /// HighestC
        /// </summary>
        public string HighestC
        {
            get { return _highestc; }
            set { _highestc = value; }
        }
        /// <summary>
        /// HighestH
        /// </summary>
        public string HighestH
        {
            get { return _highesth; }
            set { _highesth = value; }
        }
        /// <summary>
        /// LowestC
        /// </summary>
        public string LowestC
        {
            get { return _lowestc; }
            set { _lowestc = value; }
        }
        /// <summary>
        /// LowestH
        /// </summary>
        public string LowestH
        {
            get { return _lowesth; }
            set { _lowesth = value; }
        }
        /// <summary>
        /// MKT
        /// </summary>
        public string MKT
        {
            get { return _mkt; }
            set { _mkt = value; }
        }
        /// <summary>
        /// TripLength
        /// </summary>
        public string TripLength
        {
            get { return _triplength; }
            set { _triplength = value; }
        }
        /// <summary>
        /// ErrorCodes
        /// </summary>
        public string ErrorCodes
        {
            get { return _errorcodes; }
            set { _errorcodes = value; }
        }
        /// <summary>
        /// LoopNume
        /// </summary>
        public int LoopNume
        {
            get { return _loopnume; }
            set { _loopnume = value; }
        }
        /// <summary>
        /// CH2DataPoints
        /// </summary>
        public int CH2DataPoints
        {
            // Not computed from Points or Ps; it only returns what was last set.
            get { return _ch2datapoints; }
            set { _ch2datapoints = value; }
        }
        /// <summary>
        /// StartTime
        /// </summary>
        public DateTime? StartTime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }
        /// <summary>
        /// EndTime
        /// </summary>
        public DateTime? EndTime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }
        /// <summary>
        /// FirstPoint
        /// </summary>
        public DateTime? FirstPoint
        {
            get { return _firstpoint; }
            set { _firstpoint = value; }
        }
        /// <summary>
        /// ConfigTime
        /// </summary>
        public DateTime? ConfigTime
        {
            get { return _configtime; }
            set { _configtime = value; }
        }
        /// <summary>
        /// Points
        /// </summary>
        public byte[] Points
        {
            get { return _points; }
            set { _points = value; }
        }
        /// <summary>
        /// Ps
        /// </summary>
        public byte[] Ps
        {
            // Kept apart from Points, with no link enforced between the two arrays' lengths or
            // contents.
            get { return _ps; }
            set { _ps = value; }
        }
        /// <summary>
        /// MsgStatus
        /// </summary>
        public int? MsgStatus
        {
            get { return _msgstatus; }
            set { _msgstatus = value; }
        }
        /// <summary>
        /// Remark
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
    }
}
