/*
 * Business-layer front for functional software version records: each method forwards to one
 * data-layer object, and GetModelList and DataTableToList turn the first table of a query result
 * into models. Filters, ordering and page bounds reach the data layer unchanged.
 */
using System.Data;
using System.Collections.Generic;
using TempCentre.Model;

namespace TempCentre.BLL
{
    /// <summary>
    /// 功能性软件版本配置
    /// </summary>
    public class FunctionalVersion
    {
        /// <summary>
        /// One data-layer object per instance, used both for the queries and for the row
        /// conversion.
        /// </summary>
        private readonly TempCentre.DAL.FunctionalVersion dal = new TempCentre.DAL.FunctionalVersion();
        public FunctionalVersion()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string FunctionalVersionID)
        {
            // Reports the data layer's answer for this ID directly, with no caching.
            return dal.Exists(FunctionalVersionID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.FunctionalVersion model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.FunctionalVersion model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string FunctionalVersionID)
        {

            return dal.Delete(FunctionalVersionID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string FunctionalVersionIDlist)
        {
            return dal.DeleteList(FunctionalVersionIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.FunctionalVersion GetModel(string FunctionalVersionID)
        {

            return dal.GetModel(FunctionalVersionID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 将集合转换为一个配置集合的泛型
        /// </summary>
        public List<TempCentre.Model.FunctionalVersion> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only Tables[0] of the result is used.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DT转化成泛型队列
        /// </summary>
        public List<TempCentre.Model.FunctionalVersion> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.FunctionalVersion> modelList = new List<TempCentre.Model.FunctionalVersion>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.FunctionalVersion model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows the data layer maps to null are skipped; zero rows yields an empty list
                    // rather than null.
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
            // Equivalent to GetList(""); the meaning of an empty filter is set by the data layer.
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // Counts with the same filter syntax that GetList accepts.
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex are passed as given; the data layer defines how the range is
            // counted.
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }


        #endregion  BasicMethod

    }
}
