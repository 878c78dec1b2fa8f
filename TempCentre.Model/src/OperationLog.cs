/*
 * Serializable record of one logged action, declared alongside paged search request and response
 * types. LogType is an int whose documented values are 0 and 1, and LogTypeImage derives an image
 * path from it. SearchPagedListRequest adds date, text and type filters to the paging defaults of
 * BasePagedRequest. SearchPagedListResponse carries a sequence of OperationLog items along with
 * the paging counts.
 */
using System;
namespace TempCentre.Model
{
    [Serializable]
    public class OperationLog
    {
        private string _operationlogid;
        private DateTime _operatetime;
        private string _action;
        private string _username;
        private string _fullname;
        private string _detail;
        private int _logtype;

        /// <summary>
        /// 0:system 1:device
        /// </summary>
        public int LogType
        {
            get
            {
                return _logtype;
            }
            set
            {
                _logtype = value;
            }
        }

        /// <summary>
        /// OperationLogID
        /// </summary>		
        public string OperationLogID
        {
            get { return _operationlogid; }
            set { _operationlogid = value; }
        }
        /// <summary>
        /// OperateTime
        /// </summary>		
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        /// <summary>
        /// Action
        /// </summary>		
        public string Action
        {
            get { return _action; }
            set { _action = value; }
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
        /// Detail
        /// </summary>		
        public string Detail
        {
            get { return _detail; }
            set { _detail = value; }
        }

        public string LogTypeImage
        {
            get
            {
                // Only 0 maps to the system image; 1 and any other value, such as 5, get the
                // Analysis image.
                return _logtype == 0 ? "/images/system.png" : "/images/Analysis.png";
            }
        }
    }
    public class SearchPagedListResponse : BasePagedResponse
    {
        /// <summary>
        /// Holds whatever sequence is assigned, which may be lazily evaluated and is enumerated
        /// only when read.
        /// </summary>
        public System.Collections.Generic.IEnumerable<OperationLog> PagedList { get; set; }
    }

    public class SearchPagedListRequest : BasePagedRequest
    {
        /// <summary>
        /// Non-nullable, so an unset date is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Action { get; set; }

        public string FullName { get; set; }

        public string UserName { get; set; }
        public string Detail { get; set; }
        /// <summary>
        /// A public field and not a property, pre-filled with an empty list so callers can Add type
        /// codes without creating the list first.
        /// </summary>
        public System.Collections.Generic.List<int> LogTypeList = new System.Collections.Generic.List<int>();
    }
}
