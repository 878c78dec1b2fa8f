/*
 * Serializable record of an ID, a description and a remark, plus a Checked flag.
 */
using System;

namespace TempCentre.Model
{
    [Serializable]
    public class Meanings
    {
        private string _meaningsid;        
        private string _desc;        
        private string _remark;        
        /// <summary>
        /// MeaningsID
        /// </summary>		
        public string MeaningsID
        {
            get{ return _meaningsid; }
            set{ _meaningsid = value; }
        }        
        /// <summary>
        /// Desc
        /// </summary>		
        public string Desc
        {
            get{ return _desc; }
            set{ _desc = value; }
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
        /// An auto-property that defaults to false; because the class is serializable, it is
        /// serialized along with the three fields above.
        /// </summary>
        public bool Checked { get; set; }
    }
}
