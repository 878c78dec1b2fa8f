namespace TempCentre.Model
{
    /// <summary>
    /// 分页响应体
    /// </summary>
    public abstract class BasePagedResponse : BaseResponse
    {

        /// <summary>
        /// 当前分页码
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 每页数量
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 记录总数
        /// </summary>
        public int TotalItemCount { get; set; }

    }
}
