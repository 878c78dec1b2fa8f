/*
 * Stores and loads user accounts in the SQLite UserInfo table, keyed by Userid and also searchable
 * by Account. Each method builds one SQL statement with a positional SQLiteParameter array and
 * runs it through SQLiteHelper without a transaction; the class keeps no state. Writes convert
 * LastPwdChangedTime to UTC and IsDisplay to 1 or 0. DataRowToModel reverses both, so GetModel and
 * GetModelByAccount hand back local times and a bool. UpdatePwdChangeTime has no where clause and
 * so affects every user row.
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
    /// 用户信息数据访问
    /// </summary>
    public class UserInfo
    {
        public UserInfo()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该用户
        /// </summary>
        public bool Exists(string Userid)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from UserInfo");
            sbSql.Append(" where Userid=@Userid ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Userid", DbType.String)			};
            parameters[0].Value = Userid;

            // The count of rows with this Userid is reduced by SQLiteHelper.Exists to the result.
            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.UserInfo model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into UserInfo(");
            sbSql.Append("Userid,Account,UserName,FullName,Description,Pwd,Disabled,Locked,RoleId,LastPwdChangedTime,Position,Remark,IsDisplay)");
            sbSql.Append(" values (");
            sbSql.Append("@Userid,@Account,@UserName,@FullName,@Description,@Pwd,@Disabled,@Locked,@RoleId,@LastPwdChangedTime,@Position,@Remark,@IsDisplay)");
            // Thirteen values are bound by array index, so each placeholder, its parameter and its
            // parameters[i] assignment must keep the same position. Update uses a different order,
            // with Userid last.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Userid", DbType.String),
					new SQLiteParameter("@Account", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@Description", DbType.String),
					new SQLiteParameter("@Pwd", DbType.String),
					new SQLiteParameter("@Disabled", DbType.Int32,4),
					new SQLiteParameter("@Locked", DbType.Int32,4),
					new SQLiteParameter("@RoleId", DbType.Int32,4),
					new SQLiteParameter("@LastPwdChangedTime", DbType.DateTime),
					new SQLiteParameter("@Position", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@IsDisplay", DbType.Int32,4)};
            parameters[0].Value = model.Userid;
            parameters[1].Value = model.Account;
            parameters[2].Value = model.UserName;
            parameters[3].Value = model.FullName;
            parameters[4].Value = model.Description;
            parameters[5].Value = model.Pwd;
            parameters[6].Value = model.Disabled;
            parameters[7].Value = model.Locked;
            parameters[8].Value = model.RoleId;
            // ToUniversalTime treats an Unspecified or Local time as local and shifts it to UTC:
            // 16:00 local in a UTC+8 zone is stored as 08:00.
            parameters[9].Value = model.LastPwdChangedTime.ToUniversalTime();
            // The model property is spelled position in lower case, while the column is Position.
            parameters[10].Value = model.position;
            parameters[11].Value = model.Remark;
            // IsDisplay is stored as the integer 1 or 0, which DataRowToModel maps back to true or
            // false.
            parameters[12].Value = model.IsDisplay ? 1 : 0;

            // True when the row was inserted, false when no row was affected.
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
        public bool Update(TempCentre.Model.UserInfo model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update UserInfo set ");
            sbSql.Append("Account=@Account,");
            sbSql.Append("UserName=@UserName,");
            sbSql.Append("FullName=@FullName,");
            sbSql.Append("Description=@Description,");
            sbSql.Append("Pwd=@Pwd,");
            sbSql.Append("Disabled=@Disabled,");
            sbSql.Append("Locked=@Locked,");
            sbSql.Append("RoleId=@RoleId,");
            sbSql.Append("LastPwdChangedTime=@LastPwdChangedTime,");
            sbSql.Append("Position=@Position,");
            sbSql.Append("Remark=@Remark,");
            sbSql.Append("IsDisplay=@IsDisplay");
            // Userid locates the row and is never changed. Every other column, including Pwd, is
            // overwritten from the model, so the model must carry all current values before
            // saving.
            sbSql.Append(" where Userid=@Userid ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Account", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@Description", DbType.String),
					new SQLiteParameter("@Pwd", DbType.String),
					new SQLiteParameter("@Disabled", DbType.Int32,4),
					new SQLiteParameter("@Locked", DbType.Int32,4),
					new SQLiteParameter("@RoleId", DbType.Int32,4),
					new SQLiteParameter("@LastPwdChangedTime", DbType.DateTime),
					new SQLiteParameter("@Position", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@IsDisplay", DbType.Int32,4),
					new SQLiteParameter("@Userid", DbType.String)};
            parameters[0].Value = model.Account;
            parameters[1].Value = model.UserName;
            parameters[2].Value = model.FullName;
            parameters[3].Value = model.Description;
            parameters[4].Value = model.Pwd;
            parameters[5].Value = model.Disabled;
            parameters[6].Value = model.Locked;
            parameters[7].Value = model.RoleId;
            parameters[8].Value = model.LastPwdChangedTime.ToUniversalTime();
            parameters[9].Value = model.position;
            parameters[10].Value = model.Remark;
            parameters[11].Value = model.IsDisplay ? 1 : 0;
            parameters[12].Value = model.Userid;

            // False means no user has this Userid; no row is inserted in that case.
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
        /// 更新所有用户的密码修改时间
        /// </summary>
        /// <param name="time">密码修改时间（本地时间，存为UTC）</param>
        /// <returns>更新的行数</returns>
        public int UpdatePwdChangeTime(DateTime time)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update UserInfo set ");
            // Without a where clause, the same UTC time is written to every user row. The returned
            // count is the number of users, e.g. 5 for a table of five; an empty table gives 0.
            sbSql.Append("LastPwdChangedTime=@LastPwdChangedTime");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LastPwdChangedTime", DbType.DateTime)};
            parameters[0].Value = time.ToUniversalTime();

            return SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.UserInfo GetModel(string Userid)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select Userid,Account,UserName,FullName,Description,Pwd,Disabled,Locked,RoleId,LastPwdChangedTime,Position,Remark,IsDisplay from UserInfo ");
            sbSql.Append(" where Userid=@Userid ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Userid", DbType.String)			};
            parameters[0].Value = Userid;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Only the first row is used; no match gives null.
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
        /// 按账户得到一个对象实体
        /// </summary>
        public TempCentre.Model.UserInfo GetModelByAccount(string Account)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select Userid,Account,UserName,FullName,Description,Pwd,Disabled,Locked,RoleId,LastPwdChangedTime,Position,Remark,IsDisplay from UserInfo ");
            // Account is compared exactly; if several users share an Account, the first row
            // returned is used.
            sbSql.Append(" where Account=@Account ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Account", DbType.String)			};
            parameters[0].Value = Account;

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
        public TempCentre.Model.UserInfo DataRowToModel(DataRow row)
        {
            TempCentre.Model.UserInfo model = new TempCentre.Model.UserInfo();
            if (row != null)
            {
                // SQL NULL arrives as DBNull, whose text is empty, so a NULL text column becomes
                // an empty string. The numeric and time columns below skip it instead and keep the
                // model's defaults.
                if (row["Userid"] != null)
                {
                    model.Userid = row["Userid"].ToString();
                }
                if (row["Account"] != null)
                {
                    model.Account = row["Account"].ToString();
                }
                if (row["UserName"] != null)
                {
                    model.UserName = row["UserName"].ToString();
                }
                if (row["FullName"] != null)
                {
                    model.FullName = row["FullName"].ToString();
                }
                if (row["Description"] != null)
                {
                    model.Description = row["Description"].ToString();
                }
                if (row["Pwd"] != null)
                {
                    model.Pwd = row["Pwd"].ToString();
                }
                if (row["Disabled"] != null && row["Disabled"].ToString() != "")
                {
                    // Disabled, Locked and RoleId are parsed from their text; non-numeric text
                    // throws FormatException.
                    model.Disabled = int.Parse(row["Disabled"].ToString());
                }
                if (row["Locked"] != null && row["Locked"].ToString() != "")
                {
                    model.Locked = int.Parse(row["Locked"].ToString());
                }
                if (row["RoleId"] != null && row["RoleId"].ToString() != "")
                {
                    model.RoleId = int.Parse(row["RoleId"].ToString());
                }
                // The stored value is the UTC time written by Add or Update. Appending GMT makes
                // DateTime.Parse read it as UTC and return it converted to local time, so a stored
                // 08:00 becomes 16:00 in a UTC+8 zone.
                if (row["LastPwdChangedTime"] != null && row["LastPwdChangedTime"].ToString() != "")
                {
                    //由于SQLite本身不支持时间，所以需要转换一下
                    string s = row["LastPwdChangedTime"].ToString() + " GMT";
                    model.LastPwdChangedTime = DateTime.Parse(s);
                }
                if (row["Position"] != null)
                {
                    model.position = row["Position"].ToString();
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
                }
                if (row["IsDisplay"] != null && row["IsDisplay"].ToString() != "")
                {
                    // 1, or true in any letter case, gives true; 0 or any other non-empty text
                    // gives false.
                    model.IsDisplay = row["IsDisplay"].ToString() == "1" || row["IsDisplay"].ToString().ToLower() == "true";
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
            sbSql.Append("select Userid,Account,UserName,FullName,Description,Pwd,Disabled,Locked,RoleId,LastPwdChangedTime,Position,Remark,IsDisplay ");
            sbSql.Append(" FROM UserInfo ");
            // strWhere is raw SQL appended after where. A blank string returns all users, and null
            // throws on Trim.
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString());
        }
        #endregion  BasicMethod
    }
}
