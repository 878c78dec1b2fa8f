/*
 * Serializable record of one report's editable options, keyed by an ID and the strings SN and TN.
 * It holds a title, comments, three inclusion flags, a logo-present flag and an Annot byte array.
 * Every property passes straight through to its field.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class ReportEditor
    {
        private string _reportid;        
        private string _sn;        
        private string _tn;        
        /// <summary>
        /// All four bools default to false, so every flag on a new instance is off until it is set.
        /// </summary>
        private bool _islogoexist;        
        private string _reporttitle;        
        private bool _iscontactinfochecked;        
        private bool _isdeviceinfochecked;        
        private bool _issummarychecked;        
        /// <summary>
        /// Free text with no length limit in this class.
        /// </summary>
        private string _comments;        
        private string _remark;        
        /// <summary>
        /// Nullable; null means unassigned, which is different from 0.
        /// </summary>
        private int? _msgstatus;        
        /// <summary>
        /// The getter returns the same array the setter received, so changing its bytes after
        /// assignment changes what this object holds; the contents are not interpreted here.
        /// </summary>
        private byte[] _annot;        
        /// <summary>
        /// ReportID
        /// </summary>		
        public string ReportID
        {
            get{ return _reportid; }
            set{ _reportid = value; }
        }        
        /// <summary>
        /// SN
        /// </summary>		
        public string SN
        {
            get{ return _sn; }
            set{ _sn = value; }
        }        
        /// <summary>
        /// TN
        /// </summary>		
        public string TN
        {
            get{ return _tn; }
            set{ _tn = value; }
        }        
        /// <summary>
        /// IsLogoExist
        /// </summary>		
        public bool IsLogoExist
        {
            get{ return _islogoexist; }
            set{ _islogoexist = value; }
        }        
        /// <summary>
        /// ReportTitle
        /// </summary>		
        public string ReportTitle
        {
            get{ return _reporttitle; }
            set{ _reporttitle = value; }
        }        
        /// <summary>
        /// IsContactInfoChecked
        /// </summary>		
        public bool IsContactInfoChecked
        {
            get{ return _iscontactinfochecked; }
            set{ _iscontactinfochecked = value; }
        }        
        /// <summary>
        /// IsDeviceInfoChecked
        /// </summary>		
        public bool IsDeviceInfoChecked
        {
            get{ return _isdeviceinfochecked; }
            set{ _isdeviceinfochecked = value; }
        }        
        /// <summary>
        /// IsSummaryChecked
        /// </summary>		
        public bool IsSummaryChecked
        {
            get{ return _issummarychecked; }
            set{ _issummarychecked = value; }
        }        
        /// <summary>
        /// Comments
        /// </summary>		
        public string Comments
        {
            get{ return _comments; }
            set{ _comments = value; }
        }        
        /// <summary>
        /// Remark
        /// </summary>		
        public string Remark
        {
            get{ return _remark; }
            set{ _remark = value; }
        }        
        /// <summary>
        /// MsgStatus
        /// </summary>		
        public int? MsgStatus
        {
            get{ return _msgstatus; }
            set{ _msgstatus = value; }
        }        
        /// <summary>
        /// Annot
        /// </summary>		
        public byte[] Annot
        {
            get{ return _annot; }
            set{ _annot = value; }
        }        
    }
}
