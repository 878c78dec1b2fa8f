/*
 * Stores each user's column choice in the ColumnConfiguration table in SQLite through
 * SQLiteHelper. Writes are single statements with no transaction argument and return true only
 * when a row changed. Lookup by user goes through GetModel, which maps the row with
 * DataRowToModel. The list and paging methods append caller-supplied where and order text directly
 * to the SQL.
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
    /// 自定义列配置数据访问
    /// </summary>
    public class ColumnConfiguration
    {
        public ColumnConfiguration()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ColumnConfigurationID)
        {
            // Checks only the ColumnConfigurationID key, not UserID, so it cannot tell whether a
            // user already has a configuration.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from ColumnConfiguration");
            sbSql.Append(" where ColumnConfigurationID=@ColumnConfigurationID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ColumnConfigurationID", DbType.String)			};
            parameters[0].Value = ColumnConfigurationID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.ColumnConfiguration model)
        {
            // The caller must supply ColumnConfigurationID; this method generates no key.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into ColumnConfiguration(");
            sbSql.Append("ColumnConfigurationID,ColumnName,UserID)");
            sbSql.Append(" values (");
            sbSql.Append("@ColumnConfigurationID,@ColumnName,@UserID)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ColumnConfigurationID", DbType.String),
					new SQLiteParameter("@ColumnName", DbType.String),
					new SQLiteParameter("@UserID", DbType.String)};
            parameters[0].Value = model.ColumnConfigurationID;
            parameters[1].Value = model.ColumnName;
            parameters[2].Value = model.UserID;

            // True when the insert wrote a row; zero affected rows gives false.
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
        public bool Update(TempCentre.Model.ColumnConfiguration model)
        {
            // The update rewrites UserID as well as ColumnName, so a model carrying a different
            // UserID moves the row to that user. A key that matches nothing gives false.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update ColumnConfiguration set ");
            sbSql.Append("ColumnName=@ColumnName,");
            sbSql.Append("UserID=@UserID");
            sbSql.Append(" where ColumnConfigurationID=@ColumnConfigurationID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ColumnName", DbType.String),
					new SQLiteParameter("@UserID", DbType.String),
					new SQLiteParameter("@ColumnConfigurationID", DbType.String)};
            parameters[0].Value = model.ColumnName;
            parameters[1].Value = model.UserID;
            parameters[2].Value = model.ColumnConfigurationID;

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
        public bool Delete(string ColumnConfigurationID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from ColumnConfiguration ");
            sbSql.Append(" where ColumnConfigurationID=@ColumnConfigurationID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ColumnConfigurationID", DbType.String)			};
            parameters[0].Value = ColumnConfigurationID;

            // A key that matches no row gives false.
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
        public bool DeleteList(string ColumnConfigurationIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from ColumnConfiguration ");
            string names;
            // The text returned through names becomes the in (...) list, and the parameters carry
            // the ids.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(ColumnConfigurationIDlist, out names);
            sbSql.Append(" where ColumnConfigurationID in (" + names + ")  ");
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
        /// 得到一个对象实体（按用户ID查找该用户的列配置）
        /// </summary>
        /// <param name="UserID">用户ID (UserInfo.Userid)，不是记录主键</param>
        /// <returns>该用户的第一条列配置；没有则返回 null</returns>
        public TempCentre.Model.ColumnConfiguration GetModel(string UserID)
        {
            // Matches on UserID, not on the ColumnConfigurationID key used by Exists, Update and
            // Delete. With no order by, limit 1 keeps whichever matching row SQLite returns first.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select ColumnConfigurationID,ColumnName,UserID from ColumnConfiguration ");
            sbSql.Append(" where UserID=@UserID ");
            sbSql.Append(" limit 1 ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserID", DbType.String)			};
            parameters[0].Value = UserID;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // No row for this user gives null, so callers must handle a user with no saved
            // columns.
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
        public TempCentre.Model.ColumnConfiguration DataRowToModel(DataRow row)
        {
            // A null row returns this model with every property left at its default.
            TempCentre.Model.ColumnConfiguration model = new TempCentre.Model.ColumnConfiguration();
            if (row != null)
            {
                // A database null arrives as DBNull, passes the null check and is stored as an
                // empty string; a column missing from the row throws ArgumentException.
                if (row["ColumnConfigurationID"] != null)
                {
                    model.ColumnConfigurationID = row["ColumnConfigurationID"].ToString();
                }
                if (row["ColumnName"] != null)
                {
                    model.ColumnName = row["ColumnName"].ToString();
                }
                if (row["UserID"] != null)
                {
                    model.UserID = row["UserID"].ToString();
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
            sbSql.Append("select ColumnConfigurationID,ColumnName,UserID ");
            sbSql.Append(" FROM ColumnConfiguration ");
            // strWhere must not be null, since Trim is called on it. Blank text returns all rows;
            // other text is appended after where as given.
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
            sbSql.Append("select count(1) FROM ColumnConfiguration ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar is reported as 0; otherwise the count is converted with
            // Convert.ToInt32.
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
            // orderby must not be null. "ColumnName desc" becomes "order by T.ColumnName desc",
            // and blank text falls back to descending ColumnConfigurationID.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.ColumnConfigurationID desc");
            }
            sbSql.Append(")AS Row, T.*  from ColumnConfiguration T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // Numbering starts at 1 and between includes both ends, so startIndex 1 and endIndex
            // 20 return the first twenty rows, each with an extra Row column.
            sbSql.Append(" WHERE TT.Row between @startIndex and @endIndex");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@startIndex", DbType.Int32,4),
					new SQLiteParameter("@endIndex", DbType.Int32,4)};
            parameters[0].Value = startIndex;
            parameters[1].Value = endIndex;
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
        }
        #endregion  BasicMethod
    }
}
