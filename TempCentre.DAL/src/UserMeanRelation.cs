/*
 * Stores which signature meanings belong to which user in the SQLite UserMeanRelation table, one
 * row per pairing with its own UserMeanRelationID. Add inserts a pairing, Delete removes it by
 * user and meaning, and GetListByUserId loads all of a user's pairings, turning each row into a
 * model through DataRowToModel. Every method runs one parameterised statement through SQLiteHelper
 * without a transaction, and the class keeps no state.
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
    /// 用户与签名含义关系数据访问
    /// </summary>
    public class UserMeanRelation
    {
        public UserMeanRelation()
        { }
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.UserMeanRelation model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into UserMeanRelation(");
            sbSql.Append("UserMeanRelationID,UserName,MeaningId,Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@UserMeanRelationID,@UserName,@MeaningId,@Remark)");
            // The four values are bound by array index. Nothing here looks for an existing pairing
            // before inserting.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserMeanRelationID", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@MeaningId", DbType.String),
					new SQLiteParameter("@Remark", DbType.String)};
            parameters[0].Value = model.UserMeanRelationID;
            parameters[1].Value = model.UserName;
            parameters[2].Value = model.MeaningId;
            parameters[3].Value = model.Remark;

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
        /// 删除某用户与某签名含义的关系
        /// </summary>
        /// <param name="userId">用户ID (UserInfo.Userid)，即 UserMeanRelation.UserName 中保存的值</param>
        /// <param name="meaningId">签名含义ID (Meanings.MeaningsID)</param>
        public bool Delete(string userId, string meaningId)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from UserMeanRelation ");
            sbSql.Append(" where UserName=@UserName and MeaningId=@MeaningId ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@MeaningId", DbType.String)};
            parameters[0].Value = userId;
            parameters[1].Value = meaningId;

            // Every row matching both IDs is removed. The result is true when at least one went
            // and false when the pairing was not stored.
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
        /// 获得某用户的签名含义关系
        /// </summary>
        /// <param name="userId">用户ID (UserInfo.Userid)，即 UserMeanRelation.UserName 中保存的值</param>
        /// <returns>该用户的关系列表；没有则返回空列表</returns>
        public List<TempCentre.Model.UserMeanRelation> GetListByUserId(string userId)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select UserMeanRelationID,UserName,MeaningId,Remark ");
            sbSql.Append(" FROM UserMeanRelation ");
            // Matches the user's ID against the UserName column and returns every pairing for that
            // user; with no order by, the row order is not fixed.
            sbSql.Append(" where UserName=@UserName ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserName", DbType.String)			};
            parameters[0].Value = userId;

            // The list exists before the query, so a missing result set or no matching rows still
            // gives an empty list, never null.
            List<TempCentre.Model.UserMeanRelation> list = new List<TempCentre.Model.UserMeanRelation>();
            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Checks for a null DataSet or one without tables before Tables[0] is read.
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
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.UserMeanRelation DataRowToModel(DataRow row)
        {
            TempCentre.Model.UserMeanRelation model = new TempCentre.Model.UserMeanRelation();
            if (row != null)
            {
                // SQL NULL arrives as DBNull, whose text is empty, so a NULL column becomes an
                // empty string rather than staying null. Each named column must exist in the row,
                // or the indexer throws.
                if (row["UserMeanRelationID"] != null)
                {
                    model.UserMeanRelationID = row["UserMeanRelationID"].ToString();
                }
                if (row["UserName"] != null)
                {
                    model.UserName = row["UserName"].ToString();
                }
                if (row["MeaningId"] != null)
                {
                    model.MeaningId = row["MeaningId"].ToString();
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
