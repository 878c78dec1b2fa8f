/*
 * Holds one signature entry's values and formats them as text. The properties are plain
 * pass-throughs to private fields. The two ToString methods both build text in the shape
 * name(name)_meaning_time. They differ in which name goes outside the parentheses and in how the
 * time is written.
 */
using System;
using System.Globalization;
namespace TempCentre.Model
{
    public class DigitalSignatureView
    {
        private string _signatureid;
        private string _sn;
        private string _tn;
        private string _userid;
        private string _username;
        private string _fullname;
        private string _meaningdesc;
        /// <summary>
        /// Nullable, but both ToString overloads read .Value, so SignTime must be set first; when
        /// it is null they throw InvalidOperationException.
        /// </summary>
        private DateTime? _signtime;
        private int? _msgstatus;
        private string _remark;
        /// <summary>
        /// Image is a string and not bytes; the class does not interpret its content.
        /// </summary>
        private string _Image;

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

        public string Image
        {
            get
            {
                return _Image;
            }
            set
            {
                _Image = value;
            }
        }

        public override string ToString()
        {
            // The placeholders run out of argument order: {3} is MeaningDesc and {2} is the time.
            // So UserName "u1" and FullName "User One" give "u1(User One)_<meaning>_<time>", with
            // the time in the current culture's format.
            return string.Format("{0}({1})_{3}_{2}", UserName, FullName, SignTime.Value.ToString(), MeaningDesc);
        }

        public string ToString(string format)
        {
            // Swaps the names compared with ToString(): FullName comes first and UserName goes in
            // the parentheses. The time uses the given format with InvariantCulture, so the output
            // does not change with the machine's culture.
            return string.Format("{1}({0})_{3}_{2}", UserName, FullName, SignTime.Value.ToString(format,System.Globalization.CultureInfo.InvariantCulture ), MeaningDesc);
        }




    }
}
