/*
 * Reads and writes rows of the FunctionalVersion table, whose five text columns are keyed by
 * FunctionalVersionID. Each method builds its SQL in a StringBuilder, binds values through
 * SQLiteParameter objects and hands both to the static SQLiteHelper, so an instance holds no state
 * and calls may come in any order. Single-row reads go from GetModel to DataRowToModel, while
 * GetList and GetListByPage return the raw DataSet, whose rows a caller can pass to
 * DataRowToModel. Writes report success as at least one affected row, and none of them takes a
 * transaction.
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
    /// 功能性软件版本配置数据访问
    /// </summary>
    public class FunctionalVersion
    {
        public FunctionalVersion()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string FunctionalVersionID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from FunctionalVersion");
            sbSql.Append(" where FunctionalVersionID=@FunctionalVersionID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@FunctionalVersionID", DbType.String)			};
            parameters[0].Value = FunctionalVersionID;

            // The ID is bound as a parameter, so any text, quotes included, is compared as a
            // value; SQLiteHelper.Exists turns the count(1) result into the boolean.
            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.FunctionalVersion model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into FunctionalVersion(");
            sbSql.Append("FunctionalVersionID,Functional,ProductName,Model,Version)");
            sbSql.Append(" values (");
            sbSql.Append("@FunctionalVersionID,@Functional,@ProductName,@Model,@Version)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@FunctionalVersionID", DbType.String),
					new SQLiteParameter("@Functional", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@Model", DbType.String),
					new SQLiteParameter("@Version", DbType.String)};
            // Each index must match the position of its constructor in the array above, where
            // index 0 is @FunctionalVersionID; moving a constructor without moving its assignment
            // would put a value into the wrong column.
            parameters[0].Value = model.FunctionalVersionID;
            parameters[1].Value = model.Functional;
            parameters[2].Value = model.ProductName;
            parameters[3].Value = model.Model;
            parameters[4].Value = model.Version;

            // An insert writes one row, so true means the row was stored and false means the
            // helper reported nothing written.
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
        public bool Update(TempCentre.Model.FunctionalVersion model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update FunctionalVersion set ");
            sbSql.Append("Functional=@Functional,");
            sbSql.Append("ProductName=@ProductName,");
            sbSql.Append("Model=@Model,");
            sbSql.Append("Version=@Version");
            // The key only selects the row and is not in the SET list, so Update cannot change an
            // ID; an unknown ID matches nothing, rows is 0 and the method returns false instead of
            // inserting.
            sbSql.Append(" where FunctionalVersionID=@FunctionalVersionID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Functional", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@Model", DbType.String),
					new SQLiteParameter("@Version", DbType.String),
					new SQLiteParameter("@FunctionalVersionID", DbType.String)};
            // Here the key is the last parameter, index 4, unlike Add where it is index 0; the
            // indexes follow this array's order, not the table's column order.
            parameters[0].Value = model.Functional;
            parameters[1].Value = model.ProductName;
            parameters[2].Value = model.Model;
            parameters[3].Value = model.Version;
            parameters[4].Value = model.FunctionalVersionID;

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
        public bool Delete(string FunctionalVersionID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from FunctionalVersion ");
            sbSql.Append(" where FunctionalVersionID=@FunctionalVersionID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@FunctionalVersionID", DbType.String)			};
            parameters[0].Value = FunctionalVersionID;

            // False both when the ID never existed and when it was already deleted, so two Deletes
            // with the same ID yield true and then false.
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
        public bool DeleteList(string FunctionalVersionIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from FunctionalVersion ");
            string names;
            // The helper turns the ID list into parameters plus the placeholder text names, which
            // is spliced into IN (...), so the IDs stay bound values rather than SQL text.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(FunctionalVersionIDlist, out names);
            sbSql.Append(" where FunctionalVersionID in (" + names + ")  ");
            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            // True when at least one listed ID was found; IDs that match nothing are ignored, so a
            // list of three IDs of which one exists still returns true.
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
        public TempCentre.Model.FunctionalVersion GetModel(string FunctionalVersionID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select FunctionalVersionID,Functional,ProductName,Model,Version from FunctionalVersion ");
            sbSql.Append(" where FunctionalVersionID=@FunctionalVersionID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@FunctionalVersionID", DbType.String)			};
            parameters[0].Value = FunctionalVersionID;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Only the first row is used; zero rows means the ID is unknown, and the caller gets
            // null rather than an empty model.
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
        public TempCentre.Model.FunctionalVersion DataRowToModel(DataRow row)
        {
            // A null row still yields a new model with default properties, not null.
            TempCentre.Model.FunctionalVersion model = new TempCentre.Model.FunctionalVersion();
            if (row != null)
            {
                // The DataRow indexer returns DBNull.Value, not null, for a NULL column, so this
                // test does not catch NULL; a NULL Functional becomes an empty string through
                // DBNull.ToString, and a row lacking one of these columns makes the indexer throw.
                if (row["FunctionalVersionID"] != null)
                {
                    model.FunctionalVersionID = row["FunctionalVersionID"].ToString();
                }
                if (row["Functional"] != null)
                {
                    model.Functional = row["Functional"].ToString();
                }
                if (row["ProductName"] != null)
                {
                    model.ProductName = row["ProductName"].ToString();
                }
                if (row["Model"] != null)
                {
                    model.Model = row["Model"].ToString();
                }
                if (row["Version"] != null)
                {
                    model.Version = row["Version"].ToString();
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
            sbSql.Append("select FunctionalVersionID,Functional,ProductName,Model,Version ");
            sbSql.Append(" FROM FunctionalVersion ");
            // strWhere is appended as raw SQL text after where, so it must be a complete condition
            // and must not be null because Trim is called on it; a blank string returns the whole
            // table.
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
            sbSql.Append("select count(1) FROM FunctionalVersion ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // count(1) without grouping yields one row, so the null branch only covers a helper
            // that returns no value, reported as 0.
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
            // Only the first column of orderby gets the T. prefix: Version desc becomes order by
            // T.Version desc, while a second listed column stays unqualified; blank falls back to
            // FunctionalVersionID descending.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.FunctionalVersionID desc");
            }
            sbSql.Append(")AS Row, T.*  from FunctionalVersion T ");
            // The filter sits inside the subquery, so ROW_NUMBER counts only matching rows and the
            // page bounds refer to positions in the filtered result.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // Row numbers start at 1 and between is inclusive at both ends: startIndex 11 and
            // endIndex 20 return rows 11 to 20, a page of ten, and startIndex above endIndex
            // returns nothing.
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
