/*
 * Reads and writes the security policy settings kept in a single-row Policy table, mapping them to
 * TempCentre.Model.Policy. Add and Update build parameterized statements and pass them to
 * SQLiteHelper; only Add can join a caller's transaction. GetModel reads one row, and
 * DataRowToModel fills the model, leaving integer settings at their defaults when a column is
 * NULL.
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
    /// 安全策略数据访问（单行表）
    /// </summary>
    public class Policy
    {
        public Policy()
        { }
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model">安全策略</param>
        /// <param name="tran">事务；为 null 时使用独立连接，否则在该 SQLite 事务中执行</param>
        public bool Add(TempCentre.Model.Policy model, System.Data.Common.DbTransaction tran)
        {
            // The tran is converted with as, so a DbTransaction that is not a SQLiteTransaction
            // becomes null and the insert runs on its own connection instead of in that
            // transaction.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into Policy(");
            sbSql.Append("PolicyID,MinPwdSize,InactivityTime,PwdExpiredDay,LockedTimes,ProfileFolder,Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@PolicyID,@MinPwdSize,@InactivityTime,@PwdExpiredDay,@LockedTimes,@ProfileFolder,@Remark)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@PolicyID", DbType.String),
					new SQLiteParameter("@MinPwdSize", DbType.Int32,4),
					new SQLiteParameter("@InactivityTime", DbType.Int32,4),
					new SQLiteParameter("@PwdExpiredDay", DbType.Int32,4),
					new SQLiteParameter("@LockedTimes", DbType.Int32,4),
					new SQLiteParameter("@ProfileFolder", DbType.String),
					new SQLiteParameter("@Remark", DbType.String)};
            // The caller supplies PolicyID; Update later finds the row by it.
            parameters[0].Value = model.PolicyID;
            parameters[1].Value = model.MinPwdSize;
            parameters[2].Value = model.InactivityTime;
            parameters[3].Value = model.PwdExpiredDay;
            parameters[4].Value = model.LockedTimes;
            parameters[5].Value = model.ProfileFolder;
            parameters[6].Value = model.Remark;

            // Returns true only when the insert affected a row.
            int rows = SQLiteHelper.ExecuteNonQuery(tran as SQLiteTransaction, sbSql.ToString(), parameters);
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
        public bool Update(TempCentre.Model.Policy model)
        {
            // Rewrites every setting of the row with this PolicyID on its own connection and
            // returns false when no row has that id.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update Policy set ");
            sbSql.Append("MinPwdSize=@MinPwdSize,");
            sbSql.Append("InactivityTime=@InactivityTime,");
            sbSql.Append("PwdExpiredDay=@PwdExpiredDay,");
            sbSql.Append("LockedTimes=@LockedTimes,");
            sbSql.Append("ProfileFolder=@ProfileFolder,");
            sbSql.Append("Remark=@Remark");
            sbSql.Append(" where PolicyID=@PolicyID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MinPwdSize", DbType.Int32,4),
					new SQLiteParameter("@InactivityTime", DbType.Int32,4),
					new SQLiteParameter("@PwdExpiredDay", DbType.Int32,4),
					new SQLiteParameter("@LockedTimes", DbType.Int32,4),
					new SQLiteParameter("@ProfileFolder", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@PolicyID", DbType.String)};
            parameters[0].Value = model.MinPwdSize;
            parameters[1].Value = model.InactivityTime;
            parameters[2].Value = model.PwdExpiredDay;
            parameters[3].Value = model.LockedTimes;
            parameters[4].Value = model.ProfileFolder;
            parameters[5].Value = model.Remark;
            parameters[6].Value = model.PolicyID;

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
        /// 得到一个对象实体（策略表只有一行：返回第一行，没有则返回 null）
        /// </summary>
        public TempCentre.Model.Policy GetModel()
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select PolicyID,MinPwdSize,InactivityTime,PwdExpiredDay,LockedTimes,ProfileFolder,Remark from Policy ");
            // Only one row is read. With no order by, if the table ever held several rows, which
            // one comes back is up to SQLite.
            sbSql.Append(" limit 1 ");

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString());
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
        public TempCentre.Model.Policy DataRowToModel(DataRow row)
        {
            // A null row gives a model with default values. NULL integer columns are skipped
            // because DBNull.ToString() is empty, while NULL text columns become empty strings.
            TempCentre.Model.Policy model = new TempCentre.Model.Policy();
            if (row != null)
            {
                if (row["PolicyID"] != null)
                {
                    model.PolicyID = row["PolicyID"].ToString();
                }
                if (row["MinPwdSize"] != null && row["MinPwdSize"].ToString() != "")
                {
                    // Example: a stored 8 parses to 8; non-numeric text would make int.Parse throw
                    // FormatException.
                    model.MinPwdSize = int.Parse(row["MinPwdSize"].ToString());
                }
                if (row["InactivityTime"] != null && row["InactivityTime"].ToString() != "")
                {
                    model.InactivityTime = int.Parse(row["InactivityTime"].ToString());
                }
                if (row["PwdExpiredDay"] != null && row["PwdExpiredDay"].ToString() != "")
                {
                    model.PwdExpiredDay = int.Parse(row["PwdExpiredDay"].ToString());
                }
                if (row["LockedTimes"] != null && row["LockedTimes"].ToString() != "")
                {
                    model.LockedTimes = int.Parse(row["LockedTimes"].ToString());
                }
                if (row["ProfileFolder"] != null)
                {
                    model.ProfileFolder = row["ProfileFolder"].ToString();
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
                }
            }

            return model;
        }
        #endregion  BasicMethod
    }
}
