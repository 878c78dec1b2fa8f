/*
 * Passes log configuration records between the windows and the data layer, mostly by forwarding
 * each call to a private data-access object. On top of that it adds a lookup by the SN and Tn
 * pair. That lookup builds a quoted filter, runs it through GetModelList and DataTableToList, and
 * keeps the first match. All row-to-model conversion goes through the data-access row mapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TempCentre.Model;
using TempCentre.DAL;

namespace TempCentre.BLL
{
    /// <summary>
    /// 表现层（各窗口）与数据层（DAL）间的信任层，负责调用和提供窗口业务功能
    /// </summary>
    public class LogConfig
    {
        private readonly TempCentre.DAL.LogConfig dal = new TempCentre.DAL.LogConfig();
        public LogConfig()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string LogConfigID)
        {
            return dal.Exists(LogConfigID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.LogConfig model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.LogConfig model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string LogConfigID)
        {

            return dal.Delete(LogConfigID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string LogConfigIDlist)
        {
            return dal.DeleteList(LogConfigIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.LogConfig GetModel(string LogConfigID)
        {

            return dal.GetModel(LogConfigID);
        }

        /// <summary>
        ///得到一个对象实体
        /// </summary>
        public TempCentre.Model.LogConfig GetModel(string SN, string Tn)
        {
            // Each value is turned into a quoted SQL literal. Null becomes empty, and each single
            // quote is doubled so it cannot end the literal early: SN "A'B" with Tn "7" gives "
            // SN='A''B' and Tn='7'".
            var configs = GetModelList(string.Format(" SN='{0}' and Tn='{1}'", (SN ?? string.Empty).Replace("'", "''"), (Tn ?? string.Empty).Replace("'", "''")));
            // Several rows can match one SN and Tn pair; only the first in the returned order is
            // used, and no match gives null instead of an exception.
            if (configs == null || configs.Count == 0)
                return null;
            else
                return configs[0];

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
        public List<TempCentre.Model.LogConfig> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Reads the first table only and leaves the conversion to DataTableToList, so rows the
            // mapper rejects never reach the caller.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.LogConfig> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.LogConfig> modelList = new List<TempCentre.Model.LogConfig>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.LogConfig model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // A null from the mapper drops that row, while a non-null model is appended in
                    // table order.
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
            // Calls GetList on this class with an empty condition string.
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
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        #endregion  BasicMethod
    }
}
