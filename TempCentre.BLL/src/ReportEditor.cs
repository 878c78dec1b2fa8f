/*
 * Stores the report header settings through the data-access ReportEditor. Both Update overloads
 * open their own connection and SQLite transaction, write the report row and an EditReportTitle
 * log row inside it, and commit. On any exception they roll back and return false. The other
 * members forward to the data layer or turn its first result table into models.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using TempSenCommon;
using TempCentre.Model;

namespace TempCentre.BLL
{
	/// <summary>
	/// 报告设置（页眉设置） 业务逻辑
	/// </summary>
	public class ReportEditor
	{
        private readonly TempCentre.DAL.ReportEditor dal = new TempCentre.DAL.ReportEditor();

		public ReportEditor()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ReportID)
		{
			return dal.Exists(ReportID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(TempCentre.Model.ReportEditor model)
		{
			return dal.Add(model);
		}


        /// <summary>
        /// 新增或更新一条数据，记录日志
        /// </summary>
        public bool Update(TempCentre.Model.UserInfo currentUser, string dataId, TempCentre.Model.ReportEditor model)
        {
            OperationLog Logbll = new OperationLog();

            // A new connection and transaction are opened here instead of taking them from a
            // caller, so the update and its log row succeed or fail as a unit.
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // A null model skips both writes, commits an empty transaction and still
                    // returns true.
                    if (model != null)
                    {
                        dal.Update(model, tran);
                        // Logs the title on every call, whether or not it changed; the overload
                        // with isEditTitle compares the titles first.
                        Logbll.InsertEditReportTitleLog(currentUser.Account, dataId, model.ReportTitle, tran);
                    }
                    tran.Commit();
                }
                catch
                {
                    // Any exception, from the update, from the log write or from a null
                    // currentUser, rolls back both writes and is reported only as false.
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 新增或更新一条数据，记录日志
        /// </summary>
        public bool Update(TempCentre.Model.UserInfo currentUser, string dataId, TempCentre.Model.ReportEditor model, bool isEditTitle)
        {
            OperationLog Logbll = new OperationLog();

            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    if (model != null)
                    {
                        // The stored report is read before the update so its title is the value
                        // from before the change. Read after the update, it would always match
                        // model, and no log row would be written.
                        TempCentre.Model.ReportEditor oldReport = dal.GetModel(model.ReportID);
                        //生成表头后用户手动修改表头,记录审计日志
                        dal.Update(model, tran);

                        // For an existing report, a row is written only when the title differs.
                        // For a new report, the caller's isEditTitle flag decides, so a first save
                        // with isEditTitle false stores the report but writes no log row.
                        if (oldReport != null)
                        {
                            if (oldReport.ReportTitle != model.ReportTitle)
                                Logbll.InsertEditReportTitleLog(currentUser.Account, dataId, model.ReportTitle, tran);

                        }
                        else
                        {
                            if (isEditTitle)
                                Logbll.InsertEditReportTitleLog(currentUser.Account, dataId, model.ReportTitle, tran);
                        }
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when model is not null and a stored report with its ReportID is found.
        /// A null model, a missing row or any exception gives false.
        /// </summary>
        public bool HasTheModel(TempCentre.Model.ReportEditor model)
        {
            bool ret = false;
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                try
                {
                    if (model != null)
                    {
                        TempCentre.Model.ReportEditor oldReport = dal.GetModel(model.ReportID);
                        if (oldReport != null)
                        {
                            ret = true;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            return ret;
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ReportID)
		{
			
			return dal.Delete(ReportID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string ReportIDlist )
		{
			return dal.DeleteList(ReportIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public TempCentre.Model.ReportEditor GetModel(string ReportID)
		{
			
			return dal.GetModel(ReportID);
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.ReportEditor GetModel(string SN,string Tn)
        {
            // Uses the same quote doubling as PointInfo.GetModel(SN, Tn). A null SN or Tn is
            // treated as an empty string, and the first match, or null, is returned.
            List<TempCentre.Model.ReportEditor> data
                =  this.GetModelList(string.Format("SN='{0}' and TN='{1}'", (SN ?? string.Empty).Replace("'", "''"), (Tn ?? string.Empty).Replace("'", "''")));
            if (data == null || data.Count == 0)
                return null;

            return data[0]; 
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
		public List<TempCentre.Model.ReportEditor> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the DataSet is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TempCentre.Model.ReportEditor> DataTableToList(DataTable dt)
		{
			List<TempCentre.Model.ReportEditor> modelList = new List<TempCentre.Model.ReportEditor>();
			int rowsCount = dt.Rows.Count; 
            if (rowsCount > 0)
			{
				TempCentre.Model.ReportEditor model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows mapped to null are skipped, and an empty table gives an empty list,
					// never null.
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
		/// 获得所有数据列表-微软方法
		/// </summary>
		public DataSet GetAllList()
		{
			// Passes an empty filter string to GetList.
			return GetList("");
		}

		/// <summary>
		/// 获得记录总数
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
			return dal.GetListByPage(strWhere,orderby,startIndex,endIndex);
		}
		#endregion  BasicMethod
	}
}
