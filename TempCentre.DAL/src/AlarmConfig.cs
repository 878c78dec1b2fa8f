/*
 * Reads and writes the AlarmConfig table in SQLite through SQLiteHelper, mapping between rows and
 * the AlarmConfig model. Inserts and updates share ExecuteAdd and ExecuteUpdate, which accept a
 * transaction. The list methods and the SN/TN delete pass the caller's transaction, so all alarm
 * levels of a record can be written together; the single-row methods pass null. Reads go through
 * DataRowToModel, which stores database nulls in text fields as empty strings and leaves numeric
 * defaults in place. The list and paging queries append caller-supplied where and order text
 * directly to the SQL.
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
    /// 报警配置表数据访问 (AlarmConfig: the alarm levels of a record, linked to it by SN and TN)
    /// </summary>
    public class AlarmConfig
    {
        public AlarmConfig()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string AlarmConfigID)
        {
            // Matches on AlarmConfigID alone, so SN and TN play no part in the check.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from AlarmConfig");
            sbSql.Append(" where AlarmConfigID=@AlarmConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@AlarmConfigID", DbType.String)			};
            parameters[0].Value = AlarmConfigID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量入库-报警配置 (in the caller's transaction; throws when a row cannot be written)
        /// </summary>
        public bool AddList(List<TempCentre.Model.AlarmConfig> list, SQLiteTransaction tran)
        {
            // A null or empty list returns true without touching the database or the transaction.
            if (list == null || list.Count == 0)
                return true;
            for (int i = 0; i < list.Count; i++)
            {
                // Stops at the first row that inserts nothing. Rows already inserted stay in tran,
                // and keeping or undoing them is up to whoever owns the transaction.
                if (ExecuteAdd(list[i], tran) == 0)
                {
                    throw new DataException("AlarmConfig: 插入失败 AlarmConfigID=" + list[i].AlarmConfigID);
                }
            }
            return true;
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.AlarmConfig model)
        {
            // True when at least one row was inserted; a zero count gives false here, where
            // AddList would throw instead.
            int rows = ExecuteAdd(model, null);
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
        /// 插入语句; a null tran runs on a connection of its own. 返回影响的行数
        /// </summary>
        private int ExecuteAdd(TempCentre.Model.AlarmConfig model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into AlarmConfig(");
            sbSql.Append("AlarmConfigID,SN,TN,TNEN,ProductName,AlarmMode,AlarmLevel,AlarmTemp,AlarmType,AlarmDelay,AlarmTotalTime,AlarmNumbers,AlarmFirstTriggered,Sensor,IsAlarm,AlarmEnable,MsgStatus,Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@AlarmConfigID,@SN,@TN,@TNEN,@ProductName,@AlarmMode,@AlarmLevel,@AlarmTemp,@AlarmType,@AlarmDelay,@AlarmTotalTime,@AlarmNumbers,@AlarmFirstTriggered,@Sensor,@IsAlarm,@AlarmEnable,@MsgStatus,@Remark)");
            // Values are assigned by array position below, so this order and indices 0 to 17 must
            // stay aligned. AlarmNumbers and MsgStatus are sent as Int32 and AlarmEnable as
            // Boolean; every other column is sent as text.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@AlarmConfigID", DbType.String),
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@TNEN", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@AlarmMode", DbType.String),
					new SQLiteParameter("@AlarmLevel", DbType.String),
					new SQLiteParameter("@AlarmTemp", DbType.String),
					new SQLiteParameter("@AlarmType", DbType.String),
					new SQLiteParameter("@AlarmDelay", DbType.String),
					new SQLiteParameter("@AlarmTotalTime", DbType.String),
					new SQLiteParameter("@AlarmNumbers", DbType.Int32,4),
					new SQLiteParameter("@AlarmFirstTriggered", DbType.String),
					new SQLiteParameter("@Sensor", DbType.String),
					new SQLiteParameter("@IsAlarm", DbType.String),
					new SQLiteParameter("@AlarmEnable", DbType.Boolean),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String)};
            parameters[0].Value = model.AlarmConfigID;
            parameters[1].Value = model.SN;
            parameters[2].Value = model.TN;
            parameters[3].Value = model.TNEN;
            parameters[4].Value = model.ProductName;
            parameters[5].Value = model.AlarmMode;
            parameters[6].Value = model.AlarmLevel;
            parameters[7].Value = model.AlarmTemp;
            parameters[8].Value = model.AlarmType;
            parameters[9].Value = model.AlarmDelay;
            parameters[10].Value = model.AlarmTotalTime;
            parameters[11].Value = model.AlarmNumbers;
            parameters[12].Value = model.AlarmFirstTriggered;
            parameters[13].Value = model.Sensor;
            parameters[14].Value = model.IsAlarm;
            parameters[15].Value = model.AlarmEnable;
            parameters[16].Value = model.MsgStatus;
            parameters[17].Value = model.Remark;

            // Returns the affected-row count; callers treat 0 as nothing written.
            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量更新-报警配置 (in the caller's transaction). An alarm level whose row does not exist
        /// yet (a level newly reported for a record being updated) is inserted instead.
        /// </summary>
        public bool UpdateList(List<TempCentre.Model.AlarmConfig> list, SQLiteTransaction tran)
        {
            // A null or empty list succeeds at once and issues no statements.
            if (list == null || list.Count == 0)
                return true;
            for (int i = 0; i < list.Count; i++)
            {
                //先更新，没有该记录时新增
                if (ExecuteUpdate(list[i], tran) == 0 && ExecuteAdd(list[i], tran) == 0)
                {
                    // Earlier rows of the list remain written in tran; the caller decides whether
                    // to commit or roll back.
                    throw new DataException("AlarmConfig: 保存失败 AlarmConfigID=" + list[i].AlarmConfigID);
                }
            }
            return true;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.AlarmConfig model)
        {
            // An AlarmConfigID that matches no row updates nothing and gives false; unlike
            // UpdateList, no insert follows.
            int rows = ExecuteUpdate(model, null);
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
        /// 更新语句; a null tran runs on a connection of its own. 返回影响的行数
        /// </summary>
        private int ExecuteUpdate(TempCentre.Model.AlarmConfig model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update AlarmConfig set ");
            sbSql.Append("SN=@SN,");
            sbSql.Append("TN=@TN,");
            sbSql.Append("TNEN=@TNEN,");
            sbSql.Append("ProductName=@ProductName,");
            sbSql.Append("AlarmMode=@AlarmMode,");
            sbSql.Append("AlarmLevel=@AlarmLevel,");
            sbSql.Append("AlarmTemp=@AlarmTemp,");
            sbSql.Append("AlarmType=@AlarmType,");
            sbSql.Append("AlarmDelay=@AlarmDelay,");
            sbSql.Append("AlarmTotalTime=@AlarmTotalTime,");
            sbSql.Append("AlarmNumbers=@AlarmNumbers,");
            sbSql.Append("AlarmFirstTriggered=@AlarmFirstTriggered,");
            sbSql.Append("Sensor=@Sensor,");
            sbSql.Append("IsAlarm=@IsAlarm,");
            sbSql.Append("AlarmEnable=@AlarmEnable,");
            sbSql.Append("MsgStatus=@MsgStatus,");
            sbSql.Append("Remark=@Remark");
            sbSql.Append(" where AlarmConfigID=@AlarmConfigID ");
            // AlarmConfigID is the where key, so it comes last at index 17 and every set column
            // sits one index lower than in ExecuteAdd. The two methods' arrays are not
            // interchangeable.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@TNEN", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@AlarmMode", DbType.String),
					new SQLiteParameter("@AlarmLevel", DbType.String),
					new SQLiteParameter("@AlarmTemp", DbType.String),
					new SQLiteParameter("@AlarmType", DbType.String),
					new SQLiteParameter("@AlarmDelay", DbType.String),
					new SQLiteParameter("@AlarmTotalTime", DbType.String),
					new SQLiteParameter("@AlarmNumbers", DbType.Int32,4),
					new SQLiteParameter("@AlarmFirstTriggered", DbType.String),
					new SQLiteParameter("@Sensor", DbType.String),
					new SQLiteParameter("@IsAlarm", DbType.String),
					new SQLiteParameter("@AlarmEnable", DbType.Boolean),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@AlarmConfigID", DbType.String)};
            parameters[0].Value = model.SN;
            parameters[1].Value = model.TN;
            parameters[2].Value = model.TNEN;
            parameters[3].Value = model.ProductName;
            parameters[4].Value = model.AlarmMode;
            parameters[5].Value = model.AlarmLevel;
            parameters[6].Value = model.AlarmTemp;
            parameters[7].Value = model.AlarmType;
            parameters[8].Value = model.AlarmDelay;
            parameters[9].Value = model.AlarmTotalTime;
            parameters[10].Value = model.AlarmNumbers;
            parameters[11].Value = model.AlarmFirstTriggered;
            parameters[12].Value = model.Sensor;
            parameters[13].Value = model.IsAlarm;
            parameters[14].Value = model.AlarmEnable;
            parameters[15].Value = model.MsgStatus;
            parameters[16].Value = model.Remark;
            parameters[17].Value = model.AlarmConfigID;

            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string AlarmConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from AlarmConfig ");
            sbSql.Append(" where AlarmConfigID=@AlarmConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@AlarmConfigID", DbType.String)			};
            parameters[0].Value = AlarmConfigID;

            // This overload takes no transaction, so it cannot join a caller's batch the way the
            // SN/TN overload can.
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
        /// 删除一条记录的全部报警配置 (by SN and TN, in the caller's transaction; nothing matched is not an error)
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from AlarmConfig ");
            sbSql.Append(" where SN=@SN and TN=@TN ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // Removes every alarm level sharing this SN and TN pair. A record with three levels
            // gives 3 and true; one with no levels gives 0 and false.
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
        /// 删除全部报警配置 (in the caller's transaction)
        /// </summary>
        public bool DeleteALL(SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from AlarmConfig ");
            // There is no where clause and no parameters, so every row is removed; an already
            // empty table yields false.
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
        public bool DeleteList(string AlarmConfigIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from AlarmConfig ");
            string names;
            // The text returned through names is placed inside the in (...) list, and the returned
            // parameters carry the ids themselves.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(AlarmConfigIDlist, out names);
            sbSql.Append(" where AlarmConfigID in (" + names + ")  ");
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
        public TempCentre.Model.AlarmConfig GetModel(string AlarmConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select AlarmConfigID,SN,TN,TNEN,ProductName,AlarmMode,AlarmLevel,AlarmTemp,AlarmType,AlarmDelay,AlarmTotalTime,AlarmNumbers,AlarmFirstTriggered,Sensor,IsAlarm,AlarmEnable,MsgStatus,Remark from AlarmConfig ");
            sbSql.Append(" where AlarmConfigID=@AlarmConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@AlarmConfigID", DbType.String)			};
            parameters[0].Value = AlarmConfigID;

            // Only the first row of the first table is mapped; no match gives null rather than an
            // empty model.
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
        public TempCentre.Model.AlarmConfig DataRowToModel(DataRow row)
        {
            // A null row returns this model with every property at its default.
            TempCentre.Model.AlarmConfig model = new TempCentre.Model.AlarmConfig();
            if (row != null)
            {
                // For a database null, DataRow's indexer gives DBNull rather than null, so these
                // checks pass and DBNull.ToString() stores an empty string. A column missing from
                // the row throws ArgumentException.
                if (row["AlarmConfigID"] != null)
                {
                    model.AlarmConfigID = row["AlarmConfigID"].ToString();
                }
                if (row["SN"] != null)
                {
                    model.SN = row["SN"].ToString();
                }
                if (row["TN"] != null)
                {
                    model.TN = row["TN"].ToString();
                }
                if (row["TNEN"] != null)
                {
                    model.TNEN = row["TNEN"].ToString();
                }
                if (row["ProductName"] != null)
                {
                    model.ProductName = row["ProductName"].ToString();
                }
                if (row["AlarmMode"] != null)
                {
                    model.AlarmMode = row["AlarmMode"].ToString();
                }
                if (row["AlarmLevel"] != null)
                {
                    model.AlarmLevel = row["AlarmLevel"].ToString();
                }
                if (row["AlarmTemp"] != null)
                {
                    model.AlarmTemp = row["AlarmTemp"].ToString();
                }
                if (row["AlarmType"] != null)
                {
                    model.AlarmType = row["AlarmType"].ToString();
                }
                if (row["AlarmDelay"] != null)
                {
                    model.AlarmDelay = row["AlarmDelay"].ToString();
                }
                if (row["AlarmTotalTime"] != null)
                {
                    model.AlarmTotalTime = row["AlarmTotalTime"].ToString();
                }
                // The empty-string test catches DBNull and leaves AlarmNumbers at its default;
                // non-numeric text makes int.Parse throw FormatException.
                if (row["AlarmNumbers"] != null && row["AlarmNumbers"].ToString() != "")
                {
                    model.AlarmNumbers = int.Parse(row["AlarmNumbers"].ToString());
                }
                if (row["AlarmFirstTriggered"] != null)
                {
                    model.AlarmFirstTriggered = row["AlarmFirstTriggered"].ToString();
                }
                if (row["Sensor"] != null)
                {
                    model.Sensor = row["Sensor"].ToString();
                }
                if (row["IsAlarm"] != null)
                {
                    model.IsAlarm = row["IsAlarm"].ToString();
                }
                if (row["AlarmEnable"] != null && row["AlarmEnable"].ToString() != "")
                {
                    //SQLite把bool存成1/0
                    if ((row["AlarmEnable"].ToString() == "1") || (row["AlarmEnable"].ToString().ToLower() == "true"))
                    {
                        // "1" or "true" in any casing, such as "True", gives true; "0", "false" or
                        // any other text gives false.
                        model.AlarmEnable = true;
                    }
                    else
                    {
                        model.AlarmEnable = false;
                    }
                }
                // Same rule as AlarmNumbers: DBNull leaves MsgStatus unchanged, and text that is
                // not an integer throws.
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
                    model.MsgStatus = int.Parse(row["MsgStatus"].ToString());
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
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
            sbSql.Append("select AlarmConfigID,SN,TN,TNEN,ProductName,AlarmMode,AlarmLevel,AlarmTemp,AlarmType,AlarmDelay,AlarmTotalTime,AlarmNumbers,AlarmFirstTriggered,Sensor,IsAlarm,AlarmEnable,MsgStatus,Remark ");
            sbSql.Append(" FROM AlarmConfig ");
            // strWhere must not be null, since Trim is called on it. Blank text returns every row;
            // any other text is appended after where exactly as given.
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
            sbSql.Append("select count(1) FROM AlarmConfig ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar is reported as 0; otherwise Convert.ToInt32 turns the count into an
            // int.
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
            // orderby must not be null. Non-blank text gets "T." prefixed, so "AlarmTemp desc"
            // becomes "order by T.AlarmTemp desc"; in "AlarmTemp, SN" only AlarmTemp is qualified.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                // Blank orderby falls back to descending AlarmConfigID.
                sbSql.Append("order by T.AlarmConfigID desc");
            }
            sbSql.Append(")AS Row, T.*  from AlarmConfig T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // ROW_NUMBER starts at 1 and between includes both ends, so startIndex 11 and endIndex
            // 20 return the second page of ten rows.
            sbSql.Append(" WHERE TT.Row between @startIndex and @endIndex");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@startIndex", DbType.Int32,4),
					new SQLiteParameter("@endIndex", DbType.Int32,4)};
            parameters[0].Value = startIndex;
            parameters[1].Value = endIndex;
            // Each returned row carries the extra Row column from the numbering alongside the T.*
            // columns.
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
        }

        #endregion  BasicMethod
    }
}
