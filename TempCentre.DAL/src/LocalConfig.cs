/*
 * Stores string settings as rows of the LocalConfig table, each row a LocalConfigID with K and V
 * text. Every method builds parameterized SQL for SQLiteHelper and runs it on its own, with no
 * transaction and no instance state. GetModel fetches one row by ID and maps it through
 * DataRowToModel. GetList, GetRecordCount and GetListByPage take raw SQL filters, so a lookup by K
 * is made by passing a condition on K as strWhere, since no method here searches by key. Writes
 * return true when at least one row changed.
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
    /// 本地配置（键值对）数据访问
    /// </summary>
    public class LocalConfig
    {
        public LocalConfig()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string LocalConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from LocalConfig");
            sbSql.Append(" where LocalConfigID=@LocalConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LocalConfigID", DbType.String)			};
            parameters[0].Value = LocalConfigID;

            // Only LocalConfigID is tested, so an existing K stored under another ID is not
            // detected.
            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.LocalConfig model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into LocalConfig(");
            sbSql.Append("LocalConfigID,K,V)");
            sbSql.Append(" values (");
            sbSql.Append("@LocalConfigID,@K,@V)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LocalConfigID", DbType.String),
					new SQLiteParameter("@K", DbType.String),
					new SQLiteParameter("@V", DbType.String)};
            // Indexes follow the array: 0 is the ID, 1 the key, 2 the value.
            parameters[0].Value = model.LocalConfigID;
            parameters[1].Value = model.K;
            parameters[2].Value = model.V;

            // No check of K or of the ID runs before the insert; the result reflects only the row
            // count SQLiteHelper reports.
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
        public bool Update(TempCentre.Model.LocalConfig model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update LocalConfig set ");
            sbSql.Append("K=@K,");
            sbSql.Append("V=@V");
            // The ID selects the row and is not updated, so K and V are both overwritten; an
            // unknown ID changes nothing and the method returns false rather than inserting.
            sbSql.Append(" where LocalConfigID=@LocalConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@K", DbType.String),
					new SQLiteParameter("@V", DbType.String),
					new SQLiteParameter("@LocalConfigID", DbType.String)};
            // The ID is last here, index 2, whereas Add binds it at index 0.
            parameters[0].Value = model.K;
            parameters[1].Value = model.V;
            parameters[2].Value = model.LocalConfigID;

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
        public bool Delete(string LocalConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from LocalConfig ");
            sbSql.Append(" where LocalConfigID=@LocalConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LocalConfigID", DbType.String)			};
            parameters[0].Value = LocalConfigID;

            // False when no row had that ID, including a second Delete of the same ID.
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
        public bool DeleteList(string LocalConfigIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from LocalConfig ");
            string names;
            // The helper returns bound parameters and their placeholder list, which goes inside IN
            // (...); IDs that match no row are ignored, and the result is true if any row was
            // removed.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(LocalConfigIDlist, out names);
            sbSql.Append(" where LocalConfigID in (" + names + ")  ");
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
        public TempCentre.Model.LocalConfig GetModel(string LocalConfigID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select LocalConfigID,K,V from LocalConfig ");
            sbSql.Append(" where LocalConfigID=@LocalConfigID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@LocalConfigID", DbType.String)			};
            parameters[0].Value = LocalConfigID;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Zero rows means the ID is unknown, so null is returned and the caller must test for
            // it before reading K or V.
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
        public TempCentre.Model.LocalConfig DataRowToModel(DataRow row)
        {
            // A null row gives an empty model rather than null.
            TempCentre.Model.LocalConfig model = new TempCentre.Model.LocalConfig();
            if (row != null)
            {
                // DataRow returns DBNull.Value, not null, for a NULL column, so these tests do not
                // catch NULL; a NULL V becomes an empty string, which a caller cannot tell apart
                // from a stored empty value.
                if (row["LocalConfigID"] != null)
                {
                    model.LocalConfigID = row["LocalConfigID"].ToString();
                }
                if (row["K"] != null)
                {
                    model.K = row["K"].ToString();
                }
                if (row["V"] != null)
                {
                    model.V = row["V"].ToString();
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
            sbSql.Append("select LocalConfigID,K,V ");
            sbSql.Append(" FROM LocalConfig ");
            // strWhere is raw SQL placed after where and must not be null; a blank string returns
            // every setting.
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
            sbSql.Append("select count(1) FROM LocalConfig ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // The null branch only covers a helper that returns no value; otherwise the single
            // count(1) value is converted to int.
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
            // Blank orderby falls back to LocalConfigID descending; a given orderby gets the T.
            // prefix on its first column only.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.LocalConfigID desc");
            }
            sbSql.Append(")AS Row, T.*  from LocalConfig T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // Row numbers count filtered rows from 1 and the bounds are inclusive: startIndex 1
            // and endIndex 10 give the first ten.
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
