/*
 * Passes local configuration records between the windows and the data layer by forwarding each
 * call to one private data-access object and returning its result unchanged. The only logic of its
 * own turns query results into model lists: GetModelList runs the filtered query and hands the
 * first table of the result to DataTableToList, which converts rows one at a time through the
 * data-access row mapper. There is no state apart from the data-access object, so calls need no
 * particular order.
 */
using System.Collections.Generic;
using System.Data;
using TempCentre.Model;
using TempCentre.DAL;

namespace TempCentre.BLL
{
    /// <summary>
    /// 表现层（各窗口）与数据层（DAL）间的信任层，负责调用和提供窗口业务功能
    /// </summary>
    public class LocalConfig
    {
        /// <summary>
        /// Created once for each instance and used by every method, so each business object works
        /// through its own data-access object.
        /// </summary>
        private readonly TempCentre.DAL.LocalConfig dal = new TempCentre.DAL.LocalConfig();
        public LocalConfig()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string LocalConfigID)
        {
            return dal.Exists(LocalConfigID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.LocalConfig model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.LocalConfig model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string LocalConfigID)
        {

            return dal.Delete(LocalConfigID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string LocalConfigIDlist)
        {
            return dal.DeleteList(LocalConfigIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.LocalConfig GetModel(string LocalConfigID)
        {

            return dal.GetModel(LocalConfigID);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.LocalConfig> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the returned data set is read, so a query result with no
            // tables would fail here rather than give an empty list.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.LocalConfig> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.LocalConfig> modelList = new List<TempCentre.Model.LocalConfig>();
            int rowsCount = dt.Rows.Count;
            // With zero rows the loop is skipped and an empty list, not null, is returned, so
            // callers can iterate without a null check.
            if (rowsCount > 0)
            {
                TempCentre.Model.LocalConfig model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows the mapper returns as null are skipped, so the list can be shorter than
                    // the row count: for example, 5 rows with one unmappable row give 4 models.
                    model = dal.DataRowToModel(dt.Rows[n]);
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
            // Calls GetList on this class with an empty condition string instead of calling the
            // data layer directly.
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // The where clause, sort order and start and end indexes are passed through unchecked,
            // so the data layer alone sets how the page bounds are read.
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        #endregion  BasicMethod
    }
}
