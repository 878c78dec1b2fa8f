/*
 * Stores and reads the rows of the UserRight table, each holding a UserRightID, a UserName and a
 * Right string, through SQLiteHelper with named parameters. Add and Update build their SQL, bind
 * the model's three values and report success when SQLite says at least one row changed. GetModel
 * looks up a user by the UserName column and turns the first row it gets into a model through
 * DataRowToModel. No state is shared between calls, so the methods can be called in any order.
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
    /// 用户权限数据访问
    /// </summary>
    public class UserRight
    {
        public UserRight()
        { }
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.UserRight model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into UserRight(");
            // Right is double-quoted so SQLite reads it as a column name and not as the RIGHT
            // keyword; the same quoting is needed in every statement that names this column.
            sbSql.Append("UserRightID,UserName,\"Right\")");
            sbSql.Append(" values (");
            sbSql.Append("@UserRightID,@UserName,@Right)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserRightID", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@Right", DbType.String)};
            // SQLite matches the values by parameter name, so the order of this array need not
            // follow the order of the columns.
            parameters[0].Value = model.UserRightID;
            parameters[1].Value = model.UserName;
            parameters[2].Value = model.Right;

            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            // An insert that changes no row gives false, while a failing statement is left to
            // SQLiteHelper.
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
        public bool Update(TempCentre.Model.UserRight model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update UserRight set ");
            sbSql.Append("UserName=@UserName,");
            sbSql.Append("\"Right\"=@Right");
            // Only the row whose UserRightID equals the model's is changed; UserRightID itself is
            // never updated.
            sbSql.Append(" where UserRightID=@UserRightID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@Right", DbType.String),
					new SQLiteParameter("@UserRightID", DbType.String)};
            parameters[0].Value = model.UserName;
            parameters[1].Value = model.Right;
            parameters[2].Value = model.UserRightID;

            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            // False when no row has the model's UserRightID.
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
        /// 得到某用户的权限
        /// </summary>
        /// <param name="userId">用户ID (UserInfo.Userid)，即 UserRight.UserName 中保存的值</param>
        /// <returns>该用户的第一条权限记录；没有则返回 null</returns>
        public TempCentre.Model.UserRight GetModel(string userId)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select UserRightID,UserName,\"Right\" from UserRight ");
            sbSql.Append(" where UserName=@UserName ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserName", DbType.String)			};
            parameters[0].Value = userId;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Several rows may share one UserName; the query has no ORDER BY, so which of them
            // comes first is up to SQLite.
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
        public TempCentre.Model.UserRight DataRowToModel(DataRow row)
        {
            TempCentre.Model.UserRight model = new TempCentre.Model.UserRight();
            // A null row yields a model with every property unset rather than null.
            if (row != null)
            {
                // A database NULL arrives as DBNull.Value, which passes this test and turns into
                // an empty string through ToString.
                if (row["UserRightID"] != null)
                {
                    model.UserRightID = row["UserRightID"].ToString();
                }
                if (row["UserName"] != null)
                {
                    model.UserName = row["UserName"].ToString();
                }
                if (row["Right"] != null)
                {
                    model.Right = row["Right"].ToString();
                }
            }

            return model;
        }
        #endregion  BasicMethod
    }
}
