/*
 * Passes mark records between the windows and the data layer, mostly by forwarding each call to a
 * private data-access object. UpdateList is the exception: it opens its own SQLite connection and
 * transaction and compares each incoming mark with the stored one. Only marks whose name or number
 * changed are written, each together with an edit entry in the operation log. Because both writes
 * share the transaction, either every changed mark and its log entry is saved or none is.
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
    public class MarkList
    {
        private readonly TempCentre.DAL.MarkList dal = new TempCentre.DAL.MarkList();
        public MarkList()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string MarkID)
        {
            return dal.Exists(MarkID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.MarkList model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.MarkList model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool UpdateList(TempCentre.Model.UserInfo currentUser, string dataId, List<TempCentre.Model.MarkList> list)
        {
            // The connection is created here and released by the using block, so the transaction
            // below never outlives it.
            using (var conn = TempSenCommon.SQLiteHelper.CreateConn())
            {
                OperationLog operLog = new OperationLog();
                conn.Open();
                // The updates and log inserts below take this transaction, so one failure can undo
                // all of them together.
                var tr = conn.BeginTransaction();
                try
                {
                    foreach (var item in list)
                    {
                        // The stored row is read by MarkID so the old name and number can be
                        // compared. If no row is found, the property access throws, and the catch
                        // rolls back the whole batch.
                        var markInfo = dal.GetModel(item.MarkID);
                        //当修改了标识名称的时候写入log
                        if (markInfo.MarkName != item.MarkName || markInfo.MarkNume != item.MarkNume)
                        {
                            // The update and its log entry are made one after the other in the
                            // same transaction, so a change is never saved without its log entry.
                            // Unchanged marks cause neither a write nor a log entry.
                            dal.Update(item, tr);
                            operLog.InsertEditMarkLog(currentUser.Account, dataId, item.MarkNume, item.MarkName, tr);                            
                        }
                    }
                    // Commit happens only after every item has been checked. An empty list commits
                    // nothing and still returns true.
                    tr.Commit();
                    return true;
                }
                catch
                {
                    // Any exception, from a read, an update or a log insert, undoes every change
                    // already made in this batch and is reported only as false.
                    tr.Rollback();
                    return false;
                }
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string MarkID)
        {

            return dal.Delete(MarkID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string MarkIDlist)
        {
            return dal.DeleteList(MarkIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.MarkList GetModel(string MarkID)
        {

            return dal.GetModel(MarkID);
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
        public List<TempCentre.Model.MarkList> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<TempCentre.Model.MarkList> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.MarkList> modelList = new List<TempCentre.Model.MarkList>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.MarkList model;
                for (int n = 0; n < rowsCount; n++)
                {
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
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        #endregion  BasicMethod
    }
}
