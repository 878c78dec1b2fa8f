/*
 * Abstract request base that carries paging inputs, starting at page 1 with 10 items per page. Its
 * setters silently ignore out-of-range values, so the previous value stays in place.
 */
namespace TempCentre.Model
{
    /// <summary>
    /// 基本分页请求实体
    /// </summary>
    public abstract class BasePagedRequest : BaseRequest
    {
        private int _PageIndex = 1;
        private int _PageSize = 10;

        /// <summary>
        /// 当前分页码，默认为 1
        /// </summary>
        public int PageIndex
        {
            get { return _PageIndex; }
            set
            {
                var pageIndex = value;
                // Page numbers start at 1, so setting 0 or -3 is ignored and PageIndex keeps its
                // old value, which is 1 by default.
                if (pageIndex > 0) {
                    _PageIndex = pageIndex;
                }
            }
        }

        /// <summary>
        /// 每页数量，默认为 10
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set
            {
                var pageSize = value;
                // Zero is accepted here, unlike PageIndex; only negative sizes are dropped.
                if (pageSize >= 0) {
                    _PageSize = pageSize;
                }
            }
        }
    }
}
