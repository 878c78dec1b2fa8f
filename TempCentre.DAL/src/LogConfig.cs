/*
 * Persists the logging settings of a record in the LogConfig table: 21 columns, seven bound as
 * Int32 and the rest as text, keyed by LogConfigID and tied to a record through SN and TN. Add and
 * Update each come in two forms that share one private statement builder. With a caller's
 * SQLiteTransaction a zero-row result throws DataException, so a group of statements can be undone
 * together; without one the method returns false. Delete by SN and TN and DeleteAll also run
 * inside the caller's transaction, which nothing here commits, so opening and committing it is the
 * caller's job. Reads map rows into models through DataRowToModel, which parses the seven integer
 * columns.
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
    /// 日志配置表数据访问 (LogConfig: the logging settings of a record, linked to it by SN and TN)
    /// </summary>
    public class LogConfig
    {
        public LogConfig()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string LogConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from LogConfig");
            sbSql.Append(" where LogConfigID=@LogConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LogConfigID", DbType.String)			};
            parameters[0].Value = LogConfigID;

            // Only LogConfigID is tested, so a second configuration for the same SN and TN under
            // another ID is not detected here.
            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据 (in the caller's transaction; throws when the row is not written, so the caller rolls back)
        /// </summary>
        public bool Add(TempCentre.Model.LogConfig model, SQLiteTransaction tran)
        {
            // This is the same insert as the plain Add; only the reaction to zero rows differs.
            int rows = ExecuteAdd(model, tran);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                // Throwing rather than returning false stops the caller's sequence at this point,
                // and the message carries the ID so the failing row can be identified.
                throw new DataException("LogConfig: 插入失败 LogConfigID=" + model.LogConfigID);
            }
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.LogConfig model)
        {
            // Passing null selects the helper's non-transactional path; zero rows becomes false,
            // not an exception.
            int rows = ExecuteAdd(model, null);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                // A caller without a transaction must check this result itself, since nothing is
                // thrown.
                return false;
            }
        }
        /// <summary>
        /// 插入语句; a null tran runs on a connection of its own. 返回影响的行数
        /// </summary>
        private int ExecuteAdd(TempCentre.Model.LogConfig model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into LogConfig(");
            // The column list, the placeholder list and the parameter array must stay in step with
            // 21 entries each; a column added to one must be added to all three, and also to
            // DataRowToModel, GetModel and GetList.
            sbSql.Append("LogConfigID,SN,TN,ProductName,StartMode,LogInterval,LogCycle,StartDelay,LoggingMode,CurrentState,RepeatStartFlag,Language,PDFReportTitle,StartConditionTemp,UnderTemperature,OverTemperature,StopButton,Remark,MsgStatus,AccessKeyOn,AccessKeyLevel)");
            sbSql.Append(" values (");
            sbSql.Append("@LogConfigID,@SN,@TN,@ProductName,@StartMode,@LogInterval,@LogCycle,@StartDelay,@LoggingMode,@CurrentState,@RepeatStartFlag,@Language,@PDFReportTitle,@StartConditionTemp,@UnderTemperature,@OverTemperature,@StopButton,@Remark,@MsgStatus,@AccessKeyOn,@AccessKeyLevel)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LogConfigID", DbType.String),
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@StartMode", DbType.String),
					new SQLiteParameter("@LogInterval", DbType.String),
					new SQLiteParameter("@LogCycle", DbType.String),
					new SQLiteParameter("@StartDelay", DbType.String),
					new SQLiteParameter("@LoggingMode", DbType.String),
					new SQLiteParameter("@CurrentState", DbType.String),
					new SQLiteParameter("@RepeatStartFlag", DbType.Int32,4),
					new SQLiteParameter("@Language", DbType.Int32,4),
					new SQLiteParameter("@PDFReportTitle", DbType.String),
					new SQLiteParameter("@StartConditionTemp", DbType.Int32,4),
					new SQLiteParameter("@UnderTemperature", DbType.String),
					new SQLiteParameter("@OverTemperature", DbType.String),
					new SQLiteParameter("@StopButton", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@AccessKeyOn", DbType.Int32,4),
					new SQLiteParameter("@AccessKeyLevel", DbType.Int32,4)};
            // Index i gets the i-th constructed parameter: 0 to 9 are the ID and text fields, 10
            // and 11 are RepeatStartFlag and Language as Int32, 12 is PDFReportTitle, and so on;
            // shifting one constructor shifts every later value into the wrong column.
            parameters[0].Value = model.LogConfigID;
            parameters[1].Value = model.SN;
            parameters[2].Value = model.TN;
            parameters[3].Value = model.ProductName;
            parameters[4].Value = model.StartMode;
            parameters[5].Value = model.LogInterval;
            parameters[6].Value = model.LogCycle;
            parameters[7].Value = model.StartDelay;
            parameters[8].Value = model.LoggingMode;
            parameters[9].Value = model.CurrentState;
            parameters[10].Value = model.RepeatStartFlag;
            parameters[11].Value = model.Language;
            parameters[12].Value = model.PDFReportTitle;
            parameters[13].Value = model.StartConditionTemp;
            parameters[14].Value = model.UnderTemperature;
            parameters[15].Value = model.OverTemperature;
            parameters[16].Value = model.StopButton;
            parameters[17].Value = model.Remark;
            parameters[18].Value = model.MsgStatus;
            parameters[19].Value = model.AccessKeyOn;
            parameters[20].Value = model.AccessKeyLevel;

            // Returns the raw row count so each public Add can choose between throwing and
            // returning false.
            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据 (in the caller's transaction; throws when no row has that LogConfigID)
        /// </summary>
        public bool Update(TempCentre.Model.LogConfig model, SQLiteTransaction tran)
        {
            // ExecuteUpdate never inserts, so a configuration whose ID is not yet stored must go
            // through Add first.
            int rows = ExecuteUpdate(model, tran);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                throw new DataException("LogConfig: 更新失败，记录不存在 LogConfigID=" + model.LogConfigID);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.LogConfig model)
        {
            // An unknown ID returns false and writes nothing.
            int rows = ExecuteUpdate(model, null);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                // Zero rows also covers a row deleted between reading it and calling this method.
                return false;
            }
        }
        /// <summary>
        /// 更新语句; a null tran runs on a connection of its own. 返回影响的行数
        /// </summary>
        private int ExecuteUpdate(TempCentre.Model.LogConfig model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update LogConfig set ");
            // SN and TN are in the SET list, so an update can move a configuration to another
            // record; only LogConfigID stays fixed as the WHERE key.
            sbSql.Append("SN=@SN,");
            sbSql.Append("TN=@TN,");
            sbSql.Append("ProductName=@ProductName,");
            sbSql.Append("StartMode=@StartMode,");
            sbSql.Append("LogInterval=@LogInterval,");
            sbSql.Append("LogCycle=@LogCycle,");
            sbSql.Append("StartDelay=@StartDelay,");
            sbSql.Append("LoggingMode=@LoggingMode,");
            sbSql.Append("CurrentState=@CurrentState,");
            sbSql.Append("RepeatStartFlag=@RepeatStartFlag,");
            sbSql.Append("Language=@Language,");
            sbSql.Append("PDFReportTitle=@PDFReportTitle,");
            sbSql.Append("StartConditionTemp=@StartConditionTemp,");
            sbSql.Append("UnderTemperature=@UnderTemperature,");
            sbSql.Append("OverTemperature=@OverTemperature,");
            sbSql.Append("StopButton=@StopButton,");
            sbSql.Append("Remark=@Remark,");
            sbSql.Append("MsgStatus=@MsgStatus,");
            sbSql.Append("AccessKeyOn=@AccessKeyOn,");
            sbSql.Append("AccessKeyLevel=@AccessKeyLevel");
            sbSql.Append(" where LogConfigID=@LogConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@StartMode", DbType.String),
					new SQLiteParameter("@LogInterval", DbType.String),
					new SQLiteParameter("@LogCycle", DbType.String),
					new SQLiteParameter("@StartDelay", DbType.String),
					new SQLiteParameter("@LoggingMode", DbType.String),
					new SQLiteParameter("@CurrentState", DbType.String),
					new SQLiteParameter("@RepeatStartFlag", DbType.Int32,4),
					new SQLiteParameter("@Language", DbType.Int32,4),
					new SQLiteParameter("@PDFReportTitle", DbType.String),
					new SQLiteParameter("@StartConditionTemp", DbType.Int32,4),
					new SQLiteParameter("@UnderTemperature", DbType.String),
					new SQLiteParameter("@OverTemperature", DbType.String),
					new SQLiteParameter("@StopButton", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@AccessKeyOn", DbType.Int32,4),
					new SQLiteParameter("@AccessKeyLevel", DbType.Int32,4),
					new SQLiteParameter("@LogConfigID", DbType.String)};
            // Unlike ExecuteAdd, the key is the last parameter, index 20, so every other column's
            // index here is one lower than in the insert: SN is 0 here and 1 there.
            parameters[0].Value = model.SN;
            parameters[1].Value = model.TN;
            parameters[2].Value = model.ProductName;
            parameters[3].Value = model.StartMode;
            parameters[4].Value = model.LogInterval;
            parameters[5].Value = model.LogCycle;
            parameters[6].Value = model.StartDelay;
            parameters[7].Value = model.LoggingMode;
            parameters[8].Value = model.CurrentState;
            parameters[9].Value = model.RepeatStartFlag;
            parameters[10].Value = model.Language;
            parameters[11].Value = model.PDFReportTitle;
            parameters[12].Value = model.StartConditionTemp;
            parameters[13].Value = model.UnderTemperature;
            parameters[14].Value = model.OverTemperature;
            parameters[15].Value = model.StopButton;
            parameters[16].Value = model.Remark;
            parameters[17].Value = model.MsgStatus;
            parameters[18].Value = model.AccessKeyOn;
            parameters[19].Value = model.AccessKeyLevel;
            parameters[20].Value = model.LogConfigID;

            // Same tran handling as ExecuteAdd; the count lets each public Update decide how to
            // treat zero rows.
            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string LogConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from LogConfig ");
            sbSql.Append(" where LogConfigID=@LogConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LogConfigID", DbType.String)			};
            parameters[0].Value = LogConfigID;

            // Runs without a transaction; false means no row had that ID.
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
        /// 删除一条记录的日志配置 (by SN and TN, in the caller's transaction; nothing matched is not an error)
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from LogConfig ");
            // Both SN and TN must match, so every configuration row of that record is removed
            // however many there are, and a row matching only one of the two stays.
            sbSql.Append(" where SN=@SN and TN=@TN ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // Deleting the configuration of a record that never had one yields false without
            // throwing, which leaves the transaction open for the caller's remaining statements.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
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
        /// 删除全部日志配置 (in the caller's transaction)
        /// </summary>
        public bool DeleteAll(SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from LogConfig ");
            // No WHERE clause and no parameters: every row of LogConfig is removed, and false only
            // means the table was already empty.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), null);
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
        public bool DeleteList(string LogConfigIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from LogConfig ");
            string names;
            // The helper supplies both the bound parameters and the placeholder text placed inside
            // IN (...); IDs with no row are skipped without error.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(LogConfigIDlist, out names);
            sbSql.Append(" where LogConfigID in (" + names + ")  ");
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
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.LogConfig GetModel(string LogConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select LogConfigID,SN,TN,ProductName,StartMode,LogInterval,LogCycle,StartDelay,LoggingMode,CurrentState,RepeatStartFlag,Language,PDFReportTitle,StartConditionTemp,UnderTemperature,OverTemperature,StopButton,Remark,MsgStatus,AccessKeyOn,AccessKeyLevel from LogConfig ");
            sbSql.Append(" where LogConfigID=@LogConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LogConfigID", DbType.String)			};
            parameters[0].Value = LogConfigID;

            // Only the first row is mapped, and no match returns null.
            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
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
        public TempCentre.Model.LogConfig DataRowToModel(DataRow row)
        {
            // A null row gives a model with default values, not null.
            TempCentre.Model.LogConfig model = new TempCentre.Model.LogConfig();
            if (row != null)
            {
                if (row["LogConfigID"] != null)
                {
                    model.LogConfigID = row["LogConfigID"].ToString();
                }
                // The DataRow indexer returns DBNull.Value for NULL, not null, so NULL text
                // columns become empty strings; an absent column name throws, so the row must come
                // from a query that lists all 21 columns, such as GetModel or GetList.
                if (row["SN"] != null)
                {
                    model.SN = row["SN"].ToString();
                }
                if (row["TN"] != null)
                {
                    model.TN = row["TN"].ToString();
                }
                if (row["ProductName"] != null)
                {
                    model.ProductName = row["ProductName"].ToString();
                }
                if (row["StartMode"] != null)
                {
                    model.StartMode = row["StartMode"].ToString();
                }
                if (row["LogInterval"] != null)
                {
                    model.LogInterval = row["LogInterval"].ToString();
                }
                if (row["LogCycle"] != null)
                {
                    model.LogCycle = row["LogCycle"].ToString();
                }
                if (row["StartDelay"] != null)
                {
                    model.StartDelay = row["StartDelay"].ToString();
                }
                if (row["LoggingMode"] != null)
                {
                    model.LoggingMode = row["LoggingMode"].ToString();
                }
                if (row["CurrentState"] != null)
                {
                    model.CurrentState = row["CurrentState"].ToString();
                }
                // Integer columns also need the empty-text test: NULL reads as empty text, and
                // skipping the parse leaves RepeatStartFlag at the model's default, while text
                // such as 1 parses to 1 and non-numeric text throws FormatException.
                if (row["RepeatStartFlag"] != null && row["RepeatStartFlag"].ToString() != "")
                {
                    model.RepeatStartFlag = int.Parse(row["RepeatStartFlag"].ToString());
                }
                if (row["Language"] != null && row["Language"].ToString() != "")
                {
                    model.Language = int.Parse(row["Language"].ToString());
                }
                if (row["PDFReportTitle"] != null)
                {
                    model.PDFReportTitle = row["PDFReportTitle"].ToString();
                }
                // StartConditionTemp is parsed as an integer, while UnderTemperature and
                // OverTemperature below are kept as text and come back exactly as stored, with no
                // parsing.
                if (row["StartConditionTemp"] != null && row["StartConditionTemp"].ToString() != "")
                {
                    model.StartConditionTemp = int.Parse(row["StartConditionTemp"].ToString());
                }
                if (row["UnderTemperature"] != null)
                {
                    model.UnderTemperature = row["UnderTemperature"].ToString();
                }
                if (row["OverTemperature"] != null)
                {
                    model.OverTemperature = row["OverTemperature"].ToString();
                }
                if (row["StopButton"] != null && row["StopButton"].ToString() != "")
                {
                    model.StopButton = int.Parse(row["StopButton"].ToString());
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
                }
                // The last three integer columns follow the same rule; a value beyond the Int32
                // range makes int.Parse throw OverflowException.
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
                    model.MsgStatus = int.Parse(row["MsgStatus"].ToString());
                }
                if (row["AccessKeyOn"] != null && row["AccessKeyOn"].ToString() != "")
                {
                    model.AccessKeyOn = int.Parse(row["AccessKeyOn"].ToString());
                }
                if (row["AccessKeyLevel"] != null && row["AccessKeyLevel"].ToString() != "")
                {
                    model.AccessKeyLevel = int.Parse(row["AccessKeyLevel"].ToString());
                }
            }

            // Any field whose column was NULL, or held text the parse skipped, keeps the model's
            // default.
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select LogConfigID,SN,TN,ProductName,StartMode,LogInterval,LogCycle,StartDelay,LoggingMode,CurrentState,RepeatStartFlag,Language,PDFReportTitle,StartConditionTemp,UnderTemperature,OverTemperature,StopButton,Remark,MsgStatus,AccessKeyOn,AccessKeyLevel ");
            sbSql.Append(" FROM LogConfig ");
            // strWhere is raw SQL appended after where, for example a condition on SN and TN to
            // fetch one record's configuration; it must not be null, and a blank string returns
            // all rows.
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
            sbSql.Append("select count(1) FROM LogConfig ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null from the helper is reported as 0; otherwise count(1) returns a single number,
            // which is converted to int.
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
            // A given orderby gets the T. prefix on its first column only; a blank one falls back
            // to LogConfigID descending.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.LogConfigID desc");
            }
            sbSql.Append(")AS Row, T.*  from LogConfig T ");
            // The filter is applied before numbering, so Row counts matching configurations only.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // Inclusive, 1-based bounds: startIndex 21 and endIndex 40 return the second page of
            // twenty.
            sbSql.Append(" WHERE TT.Row between @startIndex and @endIndex");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@startIndex", DbType.Int32,4),
					new SQLiteParameter("@endIndex", DbType.Int32,4)};
            // Only the two bounds are bound as Int32 parameters here; strWhere and orderby enter
            // the SQL as text.
            parameters[0].Value = startIndex;
            parameters[1].Value = endIndex;
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
        }

        #endregion  BasicMethod
    }
}
