/*
 * Reads and writes rows of the SQLite Meanings table, which holds signature meanings keyed by
 * MeaningsID with a description and a remark. Every method builds SQL text, binds named parameters
 * and calls SQLiteHelper; only Add takes a transaction, while the others run on their own.
 * GetListByUserId returns the meanings assigned to a user through the UserMeanRelation table, and
 * DataRowToModel maps each result row to a model for it and for GetModel. The class keeps no state
 * between calls.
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
    /// 签名含义数据访问
    /// </summary>
    public class Meanings
    {
        public Meanings()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string MeaningsID)
        {
            // Counts rows with this MeaningsID; the true or false answer comes from
            // SQLiteHelper.Exists.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from Meanings");
            sbSql.Append(" where MeaningsID=@MeaningsID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MeaningsID", DbType.String)			};
            parameters[0].Value = MeaningsID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model">签名含义</param>
        /// <param name="tran">事务；为 null 时使用独立连接，否则在该 SQLite 事务中执行</param>
        public bool Add(TempCentre.Model.Meanings model, System.Data.Common.DbTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into Meanings(");
            // DESC is an SQL keyword, so the column name must be double-quoted to parse as an
            // identifier; every statement in this class that names the column quotes it the same
            // way.
            sbSql.Append("MeaningsID,\"Desc\",Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@MeaningsID,@Desc,@Remark)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MeaningsID", DbType.String),
					new SQLiteParameter("@Desc", DbType.String),
					new SQLiteParameter("@Remark", DbType.String)};
            parameters[0].Value = model.MeaningsID;
            parameters[1].Value = model.Desc;
            parameters[2].Value = model.Remark;

            // The as cast turns a DbTransaction that is not a SQLiteTransaction into null, and the
            // insert then runs as the null-transaction case described above.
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
        public bool Update(TempCentre.Model.Meanings model)
        {
            // Overwrites Desc and Remark only; MeaningsID selects the row and is never changed.
            // Runs without a transaction, and false means no row had this ID.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update Meanings set ");
            sbSql.Append("\"Desc\"=@Desc,");
            sbSql.Append("Remark=@Remark");
            sbSql.Append(" where MeaningsID=@MeaningsID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Desc", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@MeaningsID", DbType.String)};
            parameters[0].Value = model.Desc;
            parameters[1].Value = model.Remark;
            parameters[2].Value = model.MeaningsID;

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
        public bool Delete(string MeaningsID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from Meanings ");
            sbSql.Append(" where MeaningsID=@MeaningsID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MeaningsID", DbType.String)			};
            parameters[0].Value = MeaningsID;

            // Runs without a transaction; false means no row had this MeaningsID.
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
        public bool DeleteList(string MeaningsIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from Meanings ");
            string names;
            // SQLiteHelper.IdListParameters builds the parameters and returns the matching
            // placeholder text in names, which is spliced into the IN clause.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(MeaningsIDlist, out names);
            sbSql.Append(" where MeaningsID in (" + names + ")  ");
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
        public TempCentre.Model.Meanings GetModel(string MeaningsID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select MeaningsID,\"Desc\",Remark from Meanings ");
            sbSql.Append(" where MeaningsID=@MeaningsID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MeaningsID", DbType.String)			};
            parameters[0].Value = MeaningsID;

            // Only the first returned row is mapped; null means no row matched.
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
        public TempCentre.Model.Meanings DataRowToModel(DataRow row)
        {
            // A null row yields a model with default values rather than null.
            TempCentre.Model.Meanings model = new TempCentre.Model.Meanings();
            if (row != null)
            {
                if (row["MeaningsID"] != null)
                {
                    model.MeaningsID = row["MeaningsID"].ToString();
                }
                // The quoted column still comes back named Desc, so it is read here without
                // quotes; a database NULL reads as DBNull and becomes an empty string.
                if (row["Desc"] != null)
                {
                    model.Desc = row["Desc"].ToString();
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
            // strWhere is appended as raw SQL; blank text returns every meaning, and a null
            // strWhere throws at Trim.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select MeaningsID,\"Desc\",Remark ");
            sbSql.Append(" FROM Meanings ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString());
        }

        /// <summary>
        /// 获得分配给某用户的签名含义（通过 UserMeanRelation 关联）
        /// </summary>
        /// <param name="userId">用户ID (UserInfo.Userid)，即 UserMeanRelation.UserName 中保存的值</param>
        /// <returns>该用户的签名含义列表；没有则返回空列表</returns>
        public List<TempCentre.Model.Meanings> GetListByUserId(string userId)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select MeaningsID,\"Desc\",Remark ");
            sbSql.Append(" FROM Meanings ");
            // Because the subquery feeds IN, duplicate relation rows do not duplicate meanings:
            // relations (u1,M1), (u1,M1) and (u1,M2) return M1 and M2 once each. With no ORDER BY,
            // the order of the list is not fixed.
            sbSql.Append(" where MeaningsID in (select MeaningId from UserMeanRelation where UserName=@UserName) ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserName", DbType.String)			};
            parameters[0].Value = userId;

            List<TempCentre.Model.Meanings> list = new List<TempCentre.Model.Meanings>();
            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // A null dataset or one without tables gives an empty list, never null, so callers can
            // iterate the result directly.
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    list.Add(DataRowToModel(row));
                }
            }
            return list;
        }

        /// <summary>
        /// 获得记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) FROM Meanings ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar counts as 0; Convert.ToInt32 accepts whatever numeric type the helper
            // returns for count(1).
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
            // Rows are numbered from 1 and BETWEEN keeps both ends, so startIndex 1 and endIndex
            // 10 return the first ten rows. orderby must start with a Meanings column after "T.";
            // blank text falls back to MeaningsID descending, and null throws at Trim. strWhere
            // filters rows before they are numbered.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.MeaningsID desc");
            }
            sbSql.Append(")AS Row, T.*  from Meanings T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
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
