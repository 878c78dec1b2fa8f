/*
 * Holds one logger record as a plain mutable object. Every property reads and writes its own
 * private backing field with no validation, conversion or change notification, so a value that is
 * set is returned unchanged and no property depends on another. Because the class is marked
 * [Serializable], serializers that work on fields rather than properties can copy it whole.
 */
using System;

namespace TempCentre.Model
{
    /// <summary>
    /// 设备信息: one stored record's logger identity and state, keyed by SerialNum and TripNum.
    /// </summary>
    [Serializable]
    public class Device
    {
        /// <summary>
        /// Field-based serialization stores these backing fields, so renaming or retyping one
        /// changes the serialized shape even when the public property names stay the same.
        /// </summary>
        private string _id;
        private string _serialnum;
        private string _tripnum;
        private string _recordname;
        private string _descs;
        /// <summary>
        /// The nullable numeric fields start as null, so a Device built without setting them
        /// reports null rather than 0, and callers must check HasValue before treating them as
        /// numbers.
        /// </summary>
        private int? _deviceid;
        private string _firmwareversion;
        private string _loggerreader;
        private string _model;
        private string _productname;
        private int? _alarmmode;
        private int? _ch2alarmmode;
        /// <summary>
        /// Battery and Memory are decimal? and keep fractional values exactly as given; no range is
        /// enforced, so any value, including a negative one, is stored as it is.
        /// </summary>
        private decimal? _battery;
        private decimal? _memory;
        private int? _stopreason;
        private int? _msgstatus;
        private string _remark;
        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            // The caller supplies ID; this class never generates or checks it, so two Device
            // objects may share an ID or have none.
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// SerialNum
        /// </summary>
        public string SerialNum
        {
            get { return _serialnum; }
            set { _serialnum = value; }
        }
        /// <summary>
        /// TripNum
        /// </summary>
        public string TripNum
        {
            get { return _tripnum; }
            set { _tripnum = value; }
        }
        /// <summary>
        /// RecordName
        /// </summary>
        public string RecordName
        {
            get { return _recordname; }
            set { _recordname = value; }
        }
        /// <summary>
        /// DESCS
        /// </summary>
        public string DESCS
        {
            get { return _descs; }
            set { _descs = value; }
        }
        /// <summary>
        /// DeviceID
        /// </summary>
        public int? DeviceID
        {
            get { return _deviceid; }
            set { _deviceid = value; }
        }
        /// <summary>
        /// FirmwareVersion
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareversion; }
            set { _firmwareversion = value; }
        }
        /// <summary>
        /// LoggerReader
        /// </summary>
        public string LoggerReader
        {
            get { return _loggerreader; }
            set { _loggerreader = value; }
        }
        /// <summary>
        /// Model
        /// </summary>
        public string Model
        {
            get { return _model; }
            set { _model = value; }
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
        /// AlarmMode
        /// </summary>
        public int? AlarmMode
        {
            get { return _alarmmode; }
            set { _alarmmode = value; }
        }
        /// <summary>
        /// CH2AlarmMode
        /// </summary>
        public int? CH2AlarmMode
        {
            get { return _ch2alarmmode; }
            set { _ch2alarmmode = value; }
        }
        /// <summary>
        /// Battery
        /// </summary>
        public decimal? Battery
        {
            get { return _battery; }
            set { _battery = value; }
        }
        /// <summary>
        /// Memory
        /// </summary>
        public decimal? Memory
        {
            get { return _memory; }
            set { _memory = value; }
        }
        /// <summary>
        /// StopReason
        /// </summary>
        public int? StopReason
        {
            get { return _stopreason; }
            set { _stopreason = value; }
        }
        /// <summary>
        /// MsgStatus
        /// </summary>
        public int? MsgStatus
        {
            // Like the other int? codes here, MsgStatus is stored as a raw number; the class
            // defines no allowed values, so any meaning is decided outside it.
            get { return _msgstatus; }
            set { _msgstatus = value; }
        }
        /// <summary>
        /// Remark
        /// </summary>
        public string Remark
        {
            // Remark, like the other strings, may be null or empty, and nothing here trims it or
            // limits its length.
            get { return _remark; }
            set { _remark = value; }
        }
    }
}
