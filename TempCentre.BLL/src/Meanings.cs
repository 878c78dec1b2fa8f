/*
 * Passes meaning records between the windows and the data layer, and writes an operation-log entry
 * for each successful add, edit and delete. The log needs the user account, and for edits the old
 * description, so those methods take the current user and read the stored record first. Other
 * calls are forwarded unchanged to one private data-access object. The first table of a query
 * result is turned into models through the data-access row mapper.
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
    public class Meanings
    {
        private readonly TempCentre.DAL.Meanings dal = new TempCentre.DAL.Meanings();
        public Meanings()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string MeaningsID)
        {
            return dal.Exists(MeaningsID);
        }
        /// <summary>
        /// 是否存在相同名称的记录
        /// </summary>
        public bool IfExists(string MeaningsDesc)
        {
            // Single quotes are doubled inside the literal, so a description such as O'Neil
            // becomes Desc='O''Neil'. A null description is searched as empty.
            string strWhere = string.Format("Desc='{0}'", (MeaningsDesc ?? string.Empty).Replace("'", "''"));
            // The result is true if one or more rows carry the description, for example when a
            // duplicate name should be refused.
            if (dal.GetRecordCount(strWhere) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.Meanings model, TempCentre.Model.UserInfo currentUser, System.Data.Common.DbTransaction tran = null)
        {
            // Takes the account from the user and forwards to the overload below, passing the
            // transaction on unchanged.
            return Add(model, currentUser.Account, tran);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.Meanings model, string currentUserAccount, System.Data.Common.DbTransaction tran)
        {
            // A log entry is written only when the insert reports success, so a failed add leaves
            // no log entry and returns false.
            if (dal.Add(model, tran))
            {
                OperationLog operLog = new OperationLog();
                // The log insert receives the same transaction as the add, so when a caller passes
                // a transaction the record and its log entry are kept or undone together.
                operLog.InsertAddMeaningLog(currentUserAccount, model.Desc, tran);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.Meanings model, TempCentre.Model.UserInfo currentUser)
        {
            OperationLog operLog = new OperationLog();
            // The stored record is read before the update because afterwards only the new
            // description would remain, and the log entry needs both the old and the new text.
            var meaningInfo = dal.GetModel(model.MeaningsID);
            if (dal.Update(model))
            {
                // The log entry is written with a null transaction, outside the update, so it
                // follows only when the update has already returned true.
                operLog.InsertEditMeaningLog(currentUser.Account, meaningInfo.Desc, model.Desc, null);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string MeaningsID, string MeaningsDec, TempCentre.Model.UserInfo currentUser)
        {
            OperationLog operLog = new OperationLog();
            if (dal.Delete(MeaningsID))
            {
                // The description in the log is the one the caller passes, not one read from the
                // deleted record; no entry is written when the delete returns false.
                operLog.InsertDeleteMeaningLog(currentUser.Account, MeaningsDec, null);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string MeaningsIDlist)
        {
            return dal.DeleteList(MeaningsIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.Meanings GetModel(string MeaningsID)
        {

            return dal.GetModel(MeaningsID);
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
        public List<TempCentre.Model.Meanings> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        public List<TempCentre.Model.Meanings> GetListByUserId(string userId)
        {
            // Returns the data layer's list for the user directly, without going through
            // DataTableToList.
            return dal.GetListByUserId(userId);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.Meanings> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.Meanings> modelList = new List<TempCentre.Model.Meanings>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.Meanings model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows the mapper returns as null are skipped, so the list can hold fewer
                    // models than the table has rows.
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
            // The filter, order and index bounds are passed through as given; paging rules belong
            // to the data layer.
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        #endregion  BasicMethod
    }
}
