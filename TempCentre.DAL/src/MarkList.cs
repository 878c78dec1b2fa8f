/*
 * Reads and writes rows of the SQLite MarkList table, one row per mark, with MarkID as the lookup
 * key and SN plus TN grouping a record's marks. Each method builds its SQL text, binds values to
 * named parameters by array index and hands both to SQLiteHelper. Single-row inserts and updates
 * share the private ExecuteAdd and ExecuteUpdate with the batch methods, which run inside a
 * transaction the caller owns. A batch stops at the first row that affects nothing and throws
 * DataException, so the rows already written stay in that transaction and the rest of the list is
 * never tried. The class keeps no state between calls.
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
    /// 曲线标记表数据访问 (MarkList: the marks of a record, linked to it by SN and TN)
    /// </summary>
    public class MarkList
    {
        public MarkList()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string MarkID)
        {
            // Counts rows with this MarkID; the true or false answer comes from
            // SQLiteHelper.Exists.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from MarkList");
            sbSql.Append(" where MarkID=@MarkID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MarkID", DbType.String)			};
            parameters[0].Value = MarkID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量入库-标记 (in the caller's transaction; throws when a row cannot be written)
        /// </summary>
        public bool AddList(List<TempCentre.Model.MarkList> list, SQLiteTransaction tran)
        {
            // An empty or null list succeeds without touching the database, so callers need no
            // check of their own before passing a possibly empty list.
            if (list == null || list.Count == 0)
                return true;
            for (int i = 0; i < list.Count; i++)
            {
                // ExecuteAdd returns the number of rows affected, so 0 means nothing was inserted.
                // With three marks where the second writes 0 rows, the first is already in tran,
                // the exception names the second MarkID, and the third is never attempted.
                if (ExecuteAdd(list[i], tran) == 0)
                {
                    throw new DataException("MarkList: 插入失败 MarkID=" + list[i].MarkID);
                }
            }
            return true;
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.MarkList model)
        {
            // The null transaction makes this a standalone insert; false rather than an exception
            // reports a write of 0 rows.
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
        private int ExecuteAdd(TempCentre.Model.MarkList model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into MarkList(");
            // Lists every column, including the key, in the same order as the parameter array
            // below.
            sbSql.Append("MarkID,SN,TN,MarkNume,MarkName,Sensor1MarkTemp,Sensor2MarkTemp,MarkTime,MarkUnit,MsgStatus)");
            sbSql.Append(" values (");
            sbSql.Append("@MarkID,@SN,@TN,@MarkNume,@MarkName,@Sensor1MarkTemp,@Sensor2MarkTemp,@MarkTime,@MarkUnit,@MsgStatus)");
            // Only MsgStatus is bound as a 4-byte integer; both sensor temperatures and MarkTime
            // are bound as strings and stored as text.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MarkID", DbType.String),
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@MarkNume", DbType.String),
					new SQLiteParameter("@MarkName", DbType.String),
					new SQLiteParameter("@Sensor1MarkTemp", DbType.String),
					new SQLiteParameter("@Sensor2MarkTemp", DbType.String),
					new SQLiteParameter("@MarkTime", DbType.String),
					new SQLiteParameter("@MarkUnit", DbType.String),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4)};
            // Indexes 0 to 9 must match the array above, which puts MarkID first; ExecuteUpdate
            // orders its array differently.
            parameters[0].Value = model.MarkID;
            parameters[1].Value = model.SN;
            parameters[2].Value = model.TN;
            parameters[3].Value = model.MarkNume;
            parameters[4].Value = model.MarkName;
            parameters[5].Value = model.Sensor1MarkTemp;
            parameters[6].Value = model.Sensor2MarkTemp;
            parameters[7].Value = model.MarkTime;
            parameters[8].Value = model.MarkUnit;
            parameters[9].Value = model.MsgStatus;

            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量更新-标记 (in the caller's transaction). A mark whose row does not exist yet (a new
        /// mark on a record being updated) is inserted instead.
        /// </summary>
        public bool UpdateList(List<TempCentre.Model.MarkList> list, SQLiteTransaction tran)
        {
            // An empty or null list succeeds at once, as in AddList.
            if (list == null || list.Count == 0)
                return true;
            // Because of the short-circuit &&, ExecuteAdd runs only when the update matched no
            // row, and the exception is thrown only when both return 0. An existing MarkID updates
            // 1 row and inserts nothing; a new MarkID updates 0 rows and is then inserted.
            for (int i = 0; i < list.Count; i++)
            {
                //先更新，没有该记录时新增
                if (ExecuteUpdate(list[i], tran) == 0 && ExecuteAdd(list[i], tran) == 0)
                {
                    throw new DataException("MarkList: 保存失败 MarkID=" + list[i].MarkID);
                }
            }
            return true;
        }
        /// <summary>
        /// 更新一条数据 (in the caller's transaction; throws when no row has that MarkID)
        /// </summary>
        public bool Update(TempCentre.Model.MarkList model, SQLiteTransaction tran)
        {
            // Unlike the overload without a transaction, a match of 0 rows throws, so a missing
            // mark aborts the caller's transactional work instead of being skipped silently.
            int rows = ExecuteUpdate(model, tran);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                throw new DataException("MarkList: 更新失败，记录不存在 MarkID=" + model.MarkID);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.MarkList model)
        {
            // Runs without a transaction and reports a missing row as false instead of throwing.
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
        private int ExecuteUpdate(TempCentre.Model.MarkList model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update MarkList set ");
            // Every column except MarkID is overwritten, so changing SN or TN moves the mark to
            // another record; MarkID only selects the row.
            sbSql.Append("SN=@SN,");
            sbSql.Append("TN=@TN,");
            sbSql.Append("MarkNume=@MarkNume,");
            sbSql.Append("MarkName=@MarkName,");
            sbSql.Append("Sensor1MarkTemp=@Sensor1MarkTemp,");
            sbSql.Append("Sensor2MarkTemp=@Sensor2MarkTemp,");
            sbSql.Append("MarkTime=@MarkTime,");
            sbSql.Append("MarkUnit=@MarkUnit,");
            sbSql.Append("MsgStatus=@MsgStatus");
            sbSql.Append(" where MarkID=@MarkID ");
            // MarkID is last here (index 9), not first as in ExecuteAdd, so the value assignments
            // below follow this array's order.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@MarkNume", DbType.String),
					new SQLiteParameter("@MarkName", DbType.String),
					new SQLiteParameter("@Sensor1MarkTemp", DbType.String),
					new SQLiteParameter("@Sensor2MarkTemp", DbType.String),
					new SQLiteParameter("@MarkTime", DbType.String),
					new SQLiteParameter("@MarkUnit", DbType.String),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@MarkID", DbType.String)};
            parameters[0].Value = model.SN;
            parameters[1].Value = model.TN;
            parameters[2].Value = model.MarkNume;
            parameters[3].Value = model.MarkName;
            parameters[4].Value = model.Sensor1MarkTemp;
            parameters[5].Value = model.Sensor2MarkTemp;
            parameters[6].Value = model.MarkTime;
            parameters[7].Value = model.MarkUnit;
            parameters[8].Value = model.MsgStatus;
            parameters[9].Value = model.MarkID;

            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string MarkID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from MarkList ");
            sbSql.Append(" where MarkID=@MarkID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MarkID", DbType.String)			};
            parameters[0].Value = MarkID;

            // Runs without a transaction; false means no row had this MarkID.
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
        /// 删除一条记录的全部标记 (by SN and TN, in the caller's transaction; nothing matched is not an error)
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from MarkList ");
            sbSql.Append(" where SN=@SN and TN=@TN ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // Removes every mark of one record: a record with 3 marks gives 3 rows and true, while
            // one with none gives 0 and false.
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
        /// 删除全部标记 (in the caller's transaction)
        /// </summary>
        public bool DeleteAll(SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from MarkList ");
            // With no where clause this empties the table; false only says the table held no rows
            // already.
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
        public bool DeleteList(string MarkIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from MarkList ");
            string names;
            // SQLiteHelper.IdListParameters turns the ID list into parameters and returns the
            // matching placeholder text in names, which is spliced into the IN clause; the
            // accepted list format is whatever that helper parses.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(MarkIDlist, out names);
            sbSql.Append(" where MarkID in (" + names + ")  ");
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
        public TempCentre.Model.MarkList GetModel(string MarkID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select MarkID,SN,TN,MarkNume,MarkName,Sensor1MarkTemp,Sensor2MarkTemp,MarkTime,MarkUnit,MsgStatus from MarkList ");
            sbSql.Append(" where MarkID=@MarkID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@MarkID", DbType.String)			};
            parameters[0].Value = MarkID;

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
        public TempCentre.Model.MarkList DataRowToModel(DataRow row)
        {
            // A null row yields a model with default values rather than null.
            TempCentre.Model.MarkList model = new TempCentre.Model.MarkList();
            if (row != null)
            {
                // A database NULL reads as DBNull.Value, which is not null, so it passes this
                // check and becomes an empty string via ToString; a column missing from the row
                // makes the indexer throw.
                if (row["MarkID"] != null)
                {
                    model.MarkID = row["MarkID"].ToString();
                }
                if (row["SN"] != null)
                {
                    model.SN = row["SN"].ToString();
                }
                if (row["TN"] != null)
                {
                    model.TN = row["TN"].ToString();
                }
                if (row["MarkNume"] != null)
                {
                    model.MarkNume = row["MarkNume"].ToString();
                }
                if (row["MarkName"] != null)
                {
                    model.MarkName = row["MarkName"].ToString();
                }
                if (row["Sensor1MarkTemp"] != null)
                {
                    model.Sensor1MarkTemp = row["Sensor1MarkTemp"].ToString();
                }
                if (row["Sensor2MarkTemp"] != null)
                {
                    model.Sensor2MarkTemp = row["Sensor2MarkTemp"].ToString();
                }
                if (row["MarkTime"] != null)
                {
                    //MarkTime是文本，不做时区转换
                    model.MarkTime = row["MarkTime"].ToString();
                }
                if (row["MarkUnit"] != null)
                {
                    model.MarkUnit = row["MarkUnit"].ToString();
                }
                // The empty-string test skips database NULLs, leaving MsgStatus at its default;
                // any non-numeric text makes int.Parse throw.
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
                    model.MsgStatus = int.Parse(row["MsgStatus"].ToString());
                }
            }

            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere is appended as raw SQL after " where "; blank text returns the whole table,
            // and a null strWhere throws at Trim.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select MarkID,SN,TN,MarkNume,MarkName,Sensor1MarkTemp,Sensor2MarkTemp,MarkTime,MarkUnit,MsgStatus ");
            sbSql.Append(" FROM MarkList ");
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
            sbSql.Append("select count(1) FROM MarkList ");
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
            // Rows are numbered from 1 in the chosen order, and BETWEEN keeps both ends:
            // startIndex 11 and endIndex 20 return rows 11 to 20, the second page of ten. The
            // result carries the extra Row column ahead of all MarkList columns.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby is appended after "T.", so it must start with a MarkList column name,
            // optionally followed by a direction; blank text falls back to MarkID descending, and
            // null throws at Trim.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.MarkID desc");
            }
            sbSql.Append(")AS Row, T.*  from MarkList T ");
            // strWhere is spliced inside the subquery, so it filters rows before they are numbered
            // and the page ranges count only matching rows.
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
