/*
 * Reads history record rows and keeps a per-instance cache for paged viewing. The two-argument
 * GetModelListByPage loads the rows matching a filter, keeps those whose CreateTime lies within
 * the condition's start and end, newest first, and remembers a copy of the condition and the
 * filter. The paged overload reuses that cache while the same condition and filter come back, and
 * reloads otherwise. GetStartEndDate gives default bounds for a date-range picker.
 */
using System;
using System.Data;
using System.Collections.Generic;
using TempCentre.Model;
using System.Linq;

namespace TempCentre.BLL
{
	/// <summary>
	/// 历史记录数据
	/// </summary>
	public class HistoryRecordData
	{
		/// <summary>
		/// Data-layer object shared by the queries and by the row conversion.
		/// </summary>
		private readonly TempCentre.DAL.HistoryRecordData dal=new TempCentre.DAL.HistoryRecordData();

		/// <summary>
		/// 获得数据列表，通过sql语句 作为条件！
		/// </summary>
		public DataSet GetList(string strWhere) => dal.GetList(strWhere);


        /// <summary>
        /// 将集合转换为一个历史记录集合的泛型
        /// </summary>
        public List<TempCentre.Model.HistoryRecordData> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is converted.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将集合转换为一个历史记录集合的泛型
        /// </summary>
        public List<TempCentre.Model.HistoryRecordData> GetModelListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // Same paged query as GetListByPage, returned as models instead of a DataSet.
            DataSet ds = GetListByPage(strWhere, orderby, startIndex, endIndex);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DT转化成泛型队列
        /// </summary>
        public List<TempCentre.Model.HistoryRecordData> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.HistoryRecordData> modelList = new List<TempCentre.Model.HistoryRecordData>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.HistoryRecordData model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Null rows are skipped, so an empty or unmappable table gives an empty list.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere) => dal.GetRecordCount(strWhere);

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex) => dal.GetListByPage(strWhere,orderby, startIndex, endIndex);


        /// <summary>
        /// 从历史记录中计算出结束，和开始时间 用于时间框架的默认！
        /// </summary>
        /// <returns></returns>
        public List<DateTime> GetStartEndDate()
        {
            List<DateTime> timeRes = new List<DateTime>();
            // The always-true condition " 1=1 " selects every history row.
            DataSet ds = GetList(" 1=1 ");
            // CreateTime is parsed with Convert.ToDateTime, so an unparsable value throws; after
            // sorting newest first, the last element is the oldest record.
            List<TempCentre.Model.HistoryRecordData> dataRes = DataTableToList(ds.Tables[0]).OrderByDescending((p) => Convert.ToDateTime(p.CreateTime)).ToList();
            // Element 0 of the result is the end and element 1 is the start. Three or more rows
            // give oldest CreateTime to today 23:59:59; two or fewer give a range from 30 days
            // before now to today 23:59:59.
            if (dataRes.Count > 2)
            {
                timeRes.Add(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59));
                timeRes.Add(Convert.ToDateTime(dataRes[dataRes.Count - 1].CreateTime));
            }
            else
            {
                timeRes.Add(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59));
                // The start keeps the current time of day, not midnight.
                timeRes.Add(DateTime.Now.AddDays(-30));
            }
            return timeRes;
        }

        /// <summary>
        /// 当前查看历史记录的条件
        /// </summary>
        public HistoryRecordDataCondition CurrentCondition { get; set; }
        /// <summary>
        /// 当前缓存的数据
        /// </summary>
        private List<TempCentre.Model.HistoryRecordData> m_CurrentHistoryData = new List<TempCentre.Model.HistoryRecordData>();
        /// <summary>
        /// 获取查看历史记录的数据信息
        /// </summary>
        /// <param name="strwhere"></param>
        /// <param name="Condition"></param>
        /// <param name="page"></param>
        /// <param name="PageSize"></param>
        /// <param name="TotalCount"></param>
        /// <returns></returns>
        public List<TempCentre.Model.HistoryRecordData> GetModelListByPage(string strwhere, HistoryRecordDataCondition Condition, int page, int PageSize, out int TotalCount)
        {
            // page counts from 1: page 2 with PageSize 20 skips 20 cached rows and takes up to 20
            // more, and a page past the end gives an empty list. TotalCount is always the size of
            // the whole cache.
            List<TempCentre.Model.HistoryRecordData> resListData = null;
            //如果Condition 与 缓存数据的条件不同则需要去读取
            if (Condition == null && strwhere == "")
            {
                resListData = new List<TempCentre.Model.HistoryRecordData>();
            }
            // Condition is compared with == against CurrentCondition, which holds a Copy() of the
            // last condition, so a cache hit depends on how HistoryRecordDataCondition defines ==.
            // Two nulls with the same filter also count as a hit.
            if (Condition == CurrentCondition && strwhere == temwhere)
            {
                resListData = m_CurrentHistoryData.Skip((page - 1) * PageSize).Take(PageSize).ToList();
            }
            else
            {
                // The return value is not needed because this call refills m_CurrentHistoryData.
                // With a null Condition the cache is left as it was, so the old rows are the ones
                // paged.
                GetModelListByPage(strwhere, Condition);
                resListData = m_CurrentHistoryData.Skip((page - 1) * PageSize).Take(PageSize).ToList();
            }
            TotalCount = m_CurrentHistoryData.Count;
            return resListData;
        }
        /// <summary>
        /// The filter that produced the cache; it starts empty, so a first call with "" and a null
        /// condition pages the empty initial cache and reports TotalCount 0.
        /// </summary>
        private string temwhere = "";
        /// <summary>
        /// 获取查看历史记录的数据信息
        /// </summary>
        /// <param name="strwhere"></param>
        /// <param name="Condition"></param>
        public List<TempCentre.Model.HistoryRecordData> GetModelListByPage(string strwhere, HistoryRecordDataCondition Condition)
        {
            // The whole filtered result is loaded and sorted before the date range is applied in
            // memory.
            DataSet ds = GetList(strwhere);
            List<TempCentre.Model.HistoryRecordData>  dalres = DataTableToList(ds.Tables[0]).OrderByDescending((p) => Convert.ToDateTime(p.CreateTime)).ToList();
            // The cache is replaced by the fresh rows whenever a condition is given; with a null
            // condition the old cache is returned unchanged.
            if (Condition != null)
            {
                // Both bounds are inclusive: a CreateTime equal to Start or End is kept.
                IEnumerable<TempCentre.Model.HistoryRecordData> temres = dalres.Where((p) => Convert.ToDateTime(p.CreateTime) >= Condition.Start && Convert.ToDateTime(p.CreateTime) <= Condition.End);
                m_CurrentHistoryData.Clear();
                m_CurrentHistoryData = temres.ToList().OrderByDescending((p) => Convert.ToDateTime(p.CreateTime)).ToList();
                // A copy of the caller's object is stored as the cache key, together with the
                // filter below.
                CurrentCondition = Condition.Copy();
                temwhere = strwhere;
               

            }
            // The cache list itself is returned, not a copy, so changes a caller makes to it
            // affect later paging.
            return m_CurrentHistoryData;
        }
	}


}
