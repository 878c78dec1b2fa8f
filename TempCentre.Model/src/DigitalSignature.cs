/*
 * Holds one signature's values as a plain property bag, where each public property reads and
 * writes its own private field with no checks, so any value, including null, is stored as given.
 * Because the class is [Serializable], a binary formatter saves the private fields themselves, by
 * their names, rather than the properties.
 */
using System;

namespace TempCentre.Model
{
    /// <summary>
    /// 数字签名: one signature on a record (SN, TN); binary-serialized into .tps files.
    /// </summary>
    [Serializable]
    public class DigitalSignature
    {
        /// <summary>
        /// These field names and types are the serialized shape of a signature, so renaming,
        /// retyping or removing one changes what earlier serialized data maps onto.
        /// </summary>
        private string _signatureid;
        private string _sn;
        private string _tn;
        private string _userid;
        private string _username;
        private string _fullname;
        private string _meaningdesc;
        /// <summary>
        /// Nullable, so a signature with no time recorded keeps null rather than DateTime.MinValue,
        /// and readers must check HasValue before using the value.
        /// </summary>
        private DateTime? _signtime;
        /// <summary>
        /// Also nullable, so null means no status was set, which is distinct from 0.
        /// </summary>
        private int? _msgstatus;
        private string _remark;
        /// <summary>
        /// SignatureID
        /// </summary>
        public string SignatureID
        {
            get { return _signatureid; }
            set { _signatureid = value; }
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
        /// UserID
        /// </summary>
        public string UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        /// <summary>
        /// FullName
        /// </summary>
        public string FullName
        {
            get { return _fullname; }
            set { _fullname = value; }
        }
        /// <summary>
        /// MeaningDesc
        /// </summary>
        public string MeaningDesc
        {
            get { return _meaningdesc; }
            set { _meaningdesc = value; }
        }
        /// <summary>
        /// SignTime
        /// </summary>
        public DateTime? SignTime
        {
            get { return _signtime; }
            set { _signtime = value; }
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
