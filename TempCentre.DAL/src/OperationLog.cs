/*
 * Reads and writes rows of the OperationLog table in a SQLite database through SQLiteHelper,
 * converting between DataRow objects and TempCentre.Model.OperationLog. Times are written as UTC
 * and read back by appending " GMT" before parsing, so every writer and DataRowToModel must keep
 * that agreement. Single-row writes report success as "at least one row affected", and both insert
 * paths treat a blank user name as success without writing anything. The two searches build one
 * WHERE fragment and use it for both a paged select and a count query sent as one batch. They read
 * rows from the first result table and the total from the second. AddList runs Add on a
 * transaction the caller supplies; nothing here commits or rolls it back.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.SQLite;
using TempSenCommon;
using TempCentre.Model;
namespace TempCentre.DAL
{
    /// <summary>
    /// 日志表数据访问
    /// </summary>
    public class OperationLog
    {
        public OperationLog()
        { }
        #region
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string OperationLogID)
        {
            // Counts rows with this ID, with the ID bound as a parameter; SQLiteHelper.Exists
            // turns the count into the boolean result.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from OperationLog");
            sbSql.Append(" where OperationLogID=@OperationLogID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@OperationLogID", DbType.String)			};
            parameters[0].Value = OperationLogID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量入库-日志
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool AddList(List<TempCentre.Model.OperationLog> list, SQLiteTransaction tran)
        {
            // A null or empty list counts as success, so callers need not check before calling.
            if (list == null || list.Count == 0)
                return true;
            for (int i = 0; i < list.Count; i++)
            {
                // Stops at the first row Add reports as not inserted and returns false. Rows
                // inserted before it remain in the caller's transaction, so the caller decides
                // whether to roll back. Rows with a blank UserName return true from Add and do not
                // stop the loop.
                if (!Add(list[i], tran))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Add(TempCentre.Model.OperationLog model, SQLiteTransaction tran)
        {
            // A null, empty or whitespace-only UserName skips the insert but still returns true,
            // so batch callers carry on past such rows.
            if (string.IsNullOrWhiteSpace(model.UserName))
            {
                return true;
            }
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into OperationLog(");
            sbSql.Append("OperationLogID,OperateTime,Action,UserName,FullName,Detail,LogType)");
            sbSql.Append(" values (");
            sbSql.Append("@OperationLogID,@OperateTime,@Action,@UserName,@FullName,@Detail,@LogType)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@OperationLogID", DbType.String),
					new SQLiteParameter("@OperateTime", DbType.DateTime),
					new SQLiteParameter("@Action", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@Detail", DbType.String),
					new SQLiteParameter("@LogType", DbType.Int32,4)};
            parameters[0].Value = model.OperationLogID;
            // Stored as UTC so DataRowToModel can parse it back with a " GMT" suffix. For example,
            // 14:00 local on a UTC+8 machine is saved as 06:00 and read back as 14:00.
            parameters[1].Value = model.OperateTime.ToUniversalTime();
            parameters[2].Value = model.Action;
            parameters[3].Value = model.UserName;
            parameters[4].Value = model.FullName;
            parameters[5].Value = model.Detail;
            parameters[6].Value = model.LogType;

            // Runs on the given transaction, so this insert commits or rolls back together with
            // the caller's other work.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            // One inserted row gives true; zero rows gives false.
            if (rows > 0)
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
        public bool Add(TempCentre.Model.OperationLog model)
        {
            //如果用户名为空，则不添加日志
            if (string.IsNullOrWhiteSpace(model.UserName))
            {
                return true;
            }
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into OperationLog(");
            sbSql.Append("OperationLogID,OperateTime,Action,UserName,FullName,Detail,LogType)");
            sbSql.Append(" values (");
            sbSql.Append("@OperationLogID,@OperateTime,@Action,@UserName,@FullName,@Detail,@LogType)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@OperationLogID", DbType.String),
					new SQLiteParameter("@OperateTime", DbType.DateTime),
					new SQLiteParameter("@Action", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@Detail", DbType.String),
					new SQLiteParameter("@LogType", DbType.Int32,4)};
            parameters[0].Value = model.OperationLogID;
            parameters[1].Value = model.OperateTime.ToUniversalTime();
            parameters[2].Value = model.Action;
            parameters[3].Value = model.UserName;
            parameters[4].Value = model.FullName;
            parameters[5].Value = model.Detail;
            parameters[6].Value = model.LogType;

            // Same insert as the transactional overload, but it runs without a transaction, so it
            // takes effect on its own.
            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.OperationLog model)
        {
            // Overwrites every column except the key, matched on OperationLogID. It returns false
            // when no row has that ID.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update OperationLog set ");
            sbSql.Append("OperateTime=@OperateTime,");
            sbSql.Append("Action=@Action,");
            sbSql.Append("UserName=@UserName,");
            sbSql.Append("FullName=@FullName,");
            sbSql.Append("Detail=@Detail,");
            sbSql.Append("LogType=@LogType");
            sbSql.Append(" where OperationLogID=@OperationLogID ");
            // The ID parameter is last here, so the index assignments below differ from those in
            // Add and must follow this array's order.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@OperateTime", DbType.DateTime),
					new SQLiteParameter("@Action", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@Detail", DbType.String),
					new SQLiteParameter("@LogType", DbType.Int32,4),
					new SQLiteParameter("@OperationLogID", DbType.String)};
            parameters[0].Value = model.OperateTime.ToUniversalTime();
            parameters[1].Value = model.Action;
            parameters[2].Value = model.UserName;
            parameters[3].Value = model.FullName;
            parameters[4].Value = model.Detail;
            parameters[5].Value = model.LogType;
            parameters[6].Value = model.OperationLogID;

            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string OperationLogID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from OperationLog ");
            sbSql.Append(" where OperationLogID=@OperationLogID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@OperationLogID", DbType.String)			};
            parameters[0].Value = OperationLogID;

            // False when nothing was deleted, for example when the ID does not exist.
            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string OperationLogIDlist)
        {
            // The argument is written into the IN list as given, so it must already be a
            // comma-separated list of quoted IDs, such as 'a','b'.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from OperationLog ");
            sbSql.Append(" where OperationLogID in (" + OperationLogIDlist + ")  ");
            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString());
            // True if at least one listed ID matched, even when others did not.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.OperationLog GetModel(string OperationLogID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select OperationLogID,OperateTime,Action,UserName,FullName,Detail,LogType from OperationLog ");
            sbSql.Append(" where OperationLogID=@OperationLogID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@OperationLogID", DbType.String)			};
            parameters[0].Value = OperationLogID;

            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog();
            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Only the first matching row is converted. No match returns null rather than an empty
            // model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.OperationLog DataRowToModel(DataRow row)
        {
            TempCentre.Model.OperationLog model = new TempCentre.Model.OperationLog();
            // A null row yields a model with default values rather than null.
            if (row != null)
            {
                if (row["OperationLogID"] != null)
                {
                    model.OperationLogID = row["OperationLogID"].ToString();
                }
                // Empty text is skipped, so OperateTime keeps the model's default value.
                if (row["OperateTime"] != null && row["OperateTime"].ToString() != "")
                {
                    //由于SQLite本身不支持时间，所以需要转换一下
                    string s = row["OperateTime"].ToString() + " GMT";
                    // The suffix makes DateTime.Parse read the stored text as UTC and convert it
                    // to local time, which undoes the ToUniversalTime used on every write.
                    model.OperateTime = DateTime.Parse(s);
                }
                if (row["Action"] != null)
                {
                    model.Action = row["Action"].ToString();
                }
                if (row["UserName"] != null)
                {
                    model.UserName = row["UserName"].ToString();
                }
                if (row["FullName"] != null)
                {
                    model.FullName = row["FullName"].ToString();
                }
                if (row["Detail"] != null)
                {
                    model.Detail = row["Detail"].ToString();
                }
                // Empty text leaves LogType at its default. Other text goes through int.Parse,
                // which throws if the text is not an integer.
                if (row["LogType"] != null && row["LogType"].ToString() != "")
                {
                    model.LogType = int.Parse(row["LogType"].ToString());
                }
            }

            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select OperationLogID,OperateTime,Action,UserName,FullName,Detail,LogType ");
            sbSql.Append(" FROM OperationLog ");
            // strWhere is appended as raw SQL after WHERE. An empty or whitespace-only value
            // returns every row.
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString());
        }

        /// <summary>
        /// 获得记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) FROM OperationLog ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar result is reported as a count of 0.
            object obj = SQLiteHelper.ExecuteQueryScalar(sbSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            // The order text is prefixed with "T.", so it must start with an OperationLog column
            // name, optionally followed by asc or desc.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.OperationLogID desc");
            }
            sbSql.Append(")AS Row, T.*  from OperationLog T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // Row numbers start at 1 and BETWEEN includes both ends, so startIndex 11 and endIndex
            // 20 return the second page of ten.
            sbSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString());
        }

        /// <summary>
        /// 查询符合条件的审计日志
        /// </summary>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="Action">操作</param>
        /// <param name="FullName">用户名</param>
        /// <param name="Detail">内容</param>
        /// <param name="Page">页码</param>
        /// <param name="recordCount">总记录数</param>
        /// <returns></returns>
        public List<TempCentre.Model.OperationLog> SearchAuditTrial(int LogType, DateTime StartDate, DateTime EndDate, string Action, string FullName, string Detail, int Page, out int recordCount)
        {
            // The page size is fixed at 10. Page 3 skips (3-1)*10 = 20 rows and returns up to 10.
            int pageSize = 10;//每页行数

            string sql = "select * from OperationLog where 1=1 ";

            StringBuilder sbSql = new StringBuilder();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // LogType 2 applies no log type filter. Any other value is formatted into the SQL as
            // an integer.
            if (LogType != 2)
                sbSql.Append(string.Format(" and LogType={0} ", LogType));

            // An unset end date means "up to today".
            if (EndDate.Equals(DateTime.MinValue))
                EndDate = DateTime.Now;
            sbSql.Append("and OperateTime>=@StartDate and OperateTime<@EndDate ");
            parameters.Add(new SQLiteParameter("@StartDate", StartDate.Date.ToUniversalTime()));
            // The range covers whole days. It starts at midnight of StartDate and ends before
            // midnight after EndDate, and both bounds are converted to UTC to match stored values.
            // Equal start and end dates therefore return that whole local day.
            parameters.Add(new SQLiteParameter("@EndDate", EndDate.Date.AddDays(1).ToUniversalTime()));

            // "-1" or an empty string means no filter on Action; FullName below follows the same
            // rule.
            if (Action != "-1" && !string.IsNullOrEmpty(Action))
            {
                sbSql.Append("and Action=@Action ");
                parameters.Add(new SQLiteParameter("@Action", Action));
            }

            if (FullName != "-1" && !string.IsNullOrEmpty(FullName))
            {
                sbSql.Append("and FullName=@FullName ");
                parameters.Add(new SQLiteParameter("@FullName", FullName));
            }


            if (!string.IsNullOrEmpty(Detail))
            {
                // Substring match. The wildcards are joined in SQL so that Detail stays a bound
                // parameter.
                sbSql.Append("and Detail like '%'||@Detail||'%' ");
                parameters.Add(new SQLiteParameter("@Detail", Detail));
            }

            // The filter is kept in sbSql so that the count statement below can reuse the same
            // text.
            sql += sbSql.ToString();

            // Paging applies only to the row query. The offset is computed from Page and the fixed
            // page size.
            sql += string.Format("order by OperateTime desc limit {0}, {1}", (Page - 1) * pageSize, pageSize);

            // A second statement in the same batch counts every match without paging, and it uses
            // the same parameters, so the total agrees with the filter.
            sql += ";select count(OperationLogID) from OperationLog where 1=1 ";

            sql += sbSql.ToString();

            DataSet ds = SQLiteHelper.ExecuteDataSet(sql, parameters.ToArray());

            // Table 1 holds the count from the second statement, and its single cell becomes
            // recordCount.
            DataTable recordTable = ds.Tables[1];
            recordCount = Convert.ToInt32(recordTable.Rows[0][0]);

            List<TempCentre.Model.OperationLog> operationLogList = new List<TempCentre.Model.OperationLog>();

            // Returns the list of this page's rows, which is empty when nothing matches.
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                    operationLogList.Add(this.DataRowToModel(row));

                return operationLogList;
            }

            return null;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SearchPagedListResponse Search(SearchPagedListRequest request)
        {
            // Any exception is caught and reported through response.Error with its message, so
            // callers check the response instead of catching.
            SearchPagedListResponse response = new SearchPagedListResponse();
            try
            {
                response.PageIndex = request.PageIndex;
                response.PageSize = request.PageSize;
                StringBuilder strWhere = new StringBuilder();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                if (!string.IsNullOrEmpty(request.Action))
                {
                    strWhere.Append(" and Action=@Action ");
                    parameters.Add(new SQLiteParameter("@Action", request.Action));
                }
                if (!string.IsNullOrEmpty(request.Detail))
                {
                    strWhere.Append(" and Detail like '%'||@Detail||'%' ");
                    parameters.Add(new SQLiteParameter("@Detail", request.Detail));
                }
                // EndDate is an exclusive bound and is always applied. Unlike SearchAuditTrial, it
                // is used as given without trimming to the day.
                strWhere.Append(" and OperateTime<@EndDate ");
                parameters.Add(new SQLiteParameter("@EndDate", request.EndDate.ToUniversalTime()));
                if (!string.IsNullOrEmpty(request.UserName))
                {
                    strWhere.Append(" and UserName=@UserName");
                    parameters.Add(new SQLiteParameter("@UserName", request.UserName));
                }
                if (request.LogTypeList != null && request.LogTypeList.Count > 0)
                {
                    // Each log type gets its own numbered parameter. A list of {1, 3} produces
                    // "LogType in(@LogType0,@LogType1)".
                    strWhere.Append(" and LogType in(");
                    for (int i = 0; i < request.LogTypeList.Count; i++)
                    {
                        int logTypeModel = request.LogTypeList[i];
                        string paraName = "@LogType" + i;
                        strWhere.AppendFormat("{0}{1}", i == 0 ? "" : ",", paraName);
                        parameters.Add(new SQLiteParameter(paraName, logTypeModel));
                    }
                    strWhere.Append(")");
                }
                //裁取数据
                strWhere.Append(" and OperateTime>=@StartDate ");
                parameters.Add(new SQLiteParameter("@StartDate", request.StartDate.ToUniversalTime()));
                string sql = string.Empty;
                List<TempCentre.Model.OperationLog> list = new List<TempCentre.Model.OperationLog>();
                DataTable dt = null;
                // PageSize 0 returns every matching row, and the total is simply the number of
                // rows returned.
                if (request.PageSize == 0)//导出数据
                {
                    sql = string.Format("select * from OperationLog where 1=1 {0} order by OperateTime desc", strWhere.ToString());
                    DataSet ds = SQLiteHelper.ExecuteDataSet(sql, parameters.ToArray());
                    dt = ds.Tables[0];
                    response.TotalItemCount = ds.Tables[0].Rows.Count;
                }
                else
                {
                    // The offset is (PageIndex-1)*PageSize, so PageIndex 2 with PageSize 20 skips
                    // 20 rows. The count statement reuses the same filter text and parameters.
                    sql = string.Format("select * from OperationLog where 1=1 {0}" +
                       " order by OperateTime desc limit {1}, {2};select count(OperationLogID) from OperationLog where 1=1 {0}",
                       strWhere.ToString(), (request.PageIndex - 1) * request.PageSize, request.PageSize);
                    //查询记录总数
                    DataSet ds = SQLiteHelper.ExecuteDataSet(sql, parameters.ToArray());
                    dt = ds.Tables[0];
                    // The total comes from the unpaged count in the second result table, not from
                    // this page's rows.
                    response.TotalItemCount = Convert.ToInt32(ds.Tables[1].Rows[0][0]);
                }
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(DataRowToModel(row));
                }
                //返回Model
                response.PagedList = list;
                // Marked successful only after every row has been converted. A conversion error
                // leads to the catch block instead.
                response.Success();//成功
            }
            catch (Exception ex)
            {
                response.Error(ex.Message);
            }

            return response;
        }
        #endregion  BasicMethod
    }
}
