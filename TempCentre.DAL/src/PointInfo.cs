/*
 * Maps the PointInfo SQLite table to TempCentre.Model.PointInfo objects. Each write builds a
 * parameterized SQL statement and fills SQLiteParameters from the model in the same order as the
 * placeholders. SQLiteHelper then runs it either on a connection of its own or inside a caller's
 * SQLiteTransaction. The transactional Add and Update overloads throw DataException when no row
 * changes, so a caller batching several writes can roll back, while the plain ones just return
 * false. Reads go through SQLiteHelper.ExecuteDataSet and DataRowToModel, which leave NULL columns
 * unset or empty and shift stored times from UTC into local time.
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
    /// 标点信息表数据访问 (PointInfo: the readings (Points, Ps BLOBs) and statistics of a record, linked to it by SN and TN)
    /// </summary>
    public class PointInfo
    {
        /// <summary>
        /// Holds no fields, so one instance can serve any number of calls.
        /// </summary>
        public PointInfo()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string PointInfoID)
        {
            // Counts rows with this id; the id is bound as a parameter, not written into the SQL
            // text.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from PointInfo");
            sbSql.Append(" where PointInfoID=@PointInfoID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@PointInfoID", DbType.String)			};
            parameters[0].Value = PointInfoID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据 (in the caller's transaction; throws when the row is not written, so the caller rolls back)
        /// </summary>
        public bool Add(TempCentre.Model.PointInfo model, SQLiteTransaction tran)
        {
            // Shares ExecuteAdd with the overload below; only the reaction to zero affected rows
            // differs.
            int rows = ExecuteAdd(model, tran);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                // Zero rows inside a transaction counts as a failure of the whole batch, and the
                // message carries the id so the failing row can be found.
                throw new DataException("PointInfo: 插入失败 PointInfoID=" + model.PointInfoID);
            }
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.PointInfo model)
        {
            // A null transaction makes SQLiteHelper use its own connection; zero rows comes back
            // as false instead of an exception.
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
        private int ExecuteAdd(TempCentre.Model.PointInfo model, SQLiteTransaction tran)
        {
            // The column list, the placeholder list and the parameter array must keep the same 24
            // entries in the same order. The values below are assigned by array index, so adding a
            // column means shifting every index after it.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into PointInfo(");
            sbSql.Append("PointInfoID,SN,TN,ProductName,TempUnit,AVGH,AVGTemp,HighestC,HighestH,LowestC,LowestH,MKT,TripLength,ErrorCodes,LoopNume,CH2DataPoints,StartTime,EndTime,FirstPoint,ConfigTime,Points,Ps,MsgStatus,Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@PointInfoID,@SN,@TN,@ProductName,@TempUnit,@AVGH,@AVGTemp,@HighestC,@HighestH,@LowestC,@LowestH,@MKT,@TripLength,@ErrorCodes,@LoopNume,@CH2DataPoints,@StartTime,@EndTime,@FirstPoint,@ConfigTime,@Points,@Ps,@MsgStatus,@Remark)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@PointInfoID", DbType.String),
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@TempUnit", DbType.String),
					new SQLiteParameter("@AVGH", DbType.String),
					new SQLiteParameter("@AVGTemp", DbType.String),
					new SQLiteParameter("@HighestC", DbType.String),
					new SQLiteParameter("@HighestH", DbType.String),
					new SQLiteParameter("@LowestC", DbType.String),
					new SQLiteParameter("@LowestH", DbType.String),
					new SQLiteParameter("@MKT", DbType.String),
					new SQLiteParameter("@TripLength", DbType.String),
					new SQLiteParameter("@ErrorCodes", DbType.String),
					new SQLiteParameter("@LoopNume", DbType.Int32,4),
					new SQLiteParameter("@CH2DataPoints", DbType.Int32,4),
					new SQLiteParameter("@StartTime", DbType.DateTime),
					new SQLiteParameter("@EndTime", DbType.DateTime),
					new SQLiteParameter("@FirstPoint", DbType.DateTime),
					new SQLiteParameter("@ConfigTime", DbType.DateTime),
					new SQLiteParameter("@Points", DbType.Binary),
					new SQLiteParameter("@Ps", DbType.Binary),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String)};
            // Index 0 is the key; the following indexes match the array above one to one.
            parameters[0].Value = model.PointInfoID;
            parameters[1].Value = model.SN;
            parameters[2].Value = model.TN;
            parameters[3].Value = model.ProductName;
            parameters[4].Value = model.TempUnit;
            parameters[5].Value = model.AVGH;
            parameters[6].Value = model.AVGTemp;
            parameters[7].Value = model.HighestC;
            parameters[8].Value = model.HighestH;
            parameters[9].Value = model.LowestC;
            parameters[10].Value = model.LowestH;
            parameters[11].Value = model.MKT;
            parameters[12].Value = model.TripLength;
            parameters[13].Value = model.ErrorCodes;
            // LoopNume, CH2DataPoints and MsgStatus are bound as Int32, while the statistics from
            // AVGH to ErrorCodes are stored as the text the model holds.
            parameters[14].Value = model.LoopNume;
            parameters[15].Value = model.CH2DataPoints;
            //时间按UTC保存，读出时转回本地时间
            parameters[16].Value = model.StartTime.HasValue ? model.StartTime.Value.ToUniversalTime() : (DateTime?)null;
            // Example: on a machine eight hours ahead of UTC, a local 02:00 is written as 18:00 of
            // the previous day; a missing time is passed as null instead of being converted.
            parameters[17].Value = model.EndTime.HasValue ? model.EndTime.Value.ToUniversalTime() : (DateTime?)null;
            parameters[18].Value = model.FirstPoint.HasValue ? model.FirstPoint.Value.ToUniversalTime() : (DateTime?)null;
            parameters[19].Value = model.ConfigTime.HasValue ? model.ConfigTime.Value.ToUniversalTime() : (DateTime?)null;
            // Points and Ps are bound as raw bytes with no conversion here.
            parameters[20].Value = model.Points;
            parameters[21].Value = model.Ps;
            parameters[22].Value = model.MsgStatus;
            parameters[23].Value = model.Remark;

            // Returns the number of affected rows for the Add overloads to judge.
            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据 (in the caller's transaction; throws when no row has that PointInfoID)
        /// </summary>
        public bool Update(TempCentre.Model.PointInfo model, SQLiteTransaction tran)
        {
            // The key is the only filter, so zero rows here means no row has this PointInfoID.
            int rows = ExecuteUpdate(model, tran);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                throw new DataException("PointInfo: 更新失败，记录不存在 PointInfoID=" + model.PointInfoID);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.PointInfo model)
        {
            // Same statement without a transaction; a missing id gives false.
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
        private int ExecuteUpdate(TempCentre.Model.PointInfo model, SQLiteTransaction tran)
        {
            // Every column except the key is overwritten, so a model with fields left at their
            // defaults replaces the stored values with those defaults.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update PointInfo set ");
            sbSql.Append("SN=@SN,");
            sbSql.Append("TN=@TN,");
            sbSql.Append("ProductName=@ProductName,");
            sbSql.Append("TempUnit=@TempUnit,");
            sbSql.Append("AVGH=@AVGH,");
            sbSql.Append("AVGTemp=@AVGTemp,");
            sbSql.Append("HighestC=@HighestC,");
            sbSql.Append("HighestH=@HighestH,");
            sbSql.Append("LowestC=@LowestC,");
            sbSql.Append("LowestH=@LowestH,");
            sbSql.Append("MKT=@MKT,");
            sbSql.Append("TripLength=@TripLength,");
            sbSql.Append("ErrorCodes=@ErrorCodes,");
            sbSql.Append("LoopNume=@LoopNume,");
            sbSql.Append("CH2DataPoints=@CH2DataPoints,");
            sbSql.Append("StartTime=@StartTime,");
            sbSql.Append("EndTime=@EndTime,");
            sbSql.Append("FirstPoint=@FirstPoint,");
            sbSql.Append("ConfigTime=@ConfigTime,");
            sbSql.Append("Points=@Points,");
            sbSql.Append("Ps=@Ps,");
            sbSql.Append("MsgStatus=@MsgStatus,");
            sbSql.Append("Remark=@Remark");
            sbSql.Append(" where PointInfoID=@PointInfoID ");
            // PointInfoID comes last here (index 23) because it feeds the where clause, so these
            // indexes are shifted by one against ExecuteAdd and the two lists are not
            // interchangeable.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@TempUnit", DbType.String),
					new SQLiteParameter("@AVGH", DbType.String),
					new SQLiteParameter("@AVGTemp", DbType.String),
					new SQLiteParameter("@HighestC", DbType.String),
					new SQLiteParameter("@HighestH", DbType.String),
					new SQLiteParameter("@LowestC", DbType.String),
					new SQLiteParameter("@LowestH", DbType.String),
					new SQLiteParameter("@MKT", DbType.String),
					new SQLiteParameter("@TripLength", DbType.String),
					new SQLiteParameter("@ErrorCodes", DbType.String),
					new SQLiteParameter("@LoopNume", DbType.Int32,4),
					new SQLiteParameter("@CH2DataPoints", DbType.Int32,4),
					new SQLiteParameter("@StartTime", DbType.DateTime),
					new SQLiteParameter("@EndTime", DbType.DateTime),
					new SQLiteParameter("@FirstPoint", DbType.DateTime),
					new SQLiteParameter("@ConfigTime", DbType.DateTime),
					new SQLiteParameter("@Points", DbType.Binary),
					new SQLiteParameter("@Ps", DbType.Binary),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@PointInfoID", DbType.String)};
            parameters[0].Value = model.SN;
            parameters[1].Value = model.TN;
            parameters[2].Value = model.ProductName;
            parameters[3].Value = model.TempUnit;
            parameters[4].Value = model.AVGH;
            parameters[5].Value = model.AVGTemp;
            parameters[6].Value = model.HighestC;
            parameters[7].Value = model.HighestH;
            parameters[8].Value = model.LowestC;
            parameters[9].Value = model.LowestH;
            parameters[10].Value = model.MKT;
            parameters[11].Value = model.TripLength;
            parameters[12].Value = model.ErrorCodes;
            parameters[13].Value = model.LoopNume;
            parameters[14].Value = model.CH2DataPoints;
            //时间按UTC保存，读出时转回本地时间
            parameters[15].Value = model.StartTime;
            parameters[16].Value = model.EndTime;
            parameters[17].Value = model.FirstPoint;
            parameters[18].Value = model.ConfigTime;
            // The BLOBs are replaced whole; there is no partial update of the readings.
            parameters[19].Value = model.Points;
            parameters[20].Value = model.Ps;
            parameters[21].Value = model.MsgStatus;
            parameters[22].Value = model.Remark;
            parameters[23].Value = model.PointInfoID;

            // Returns the affected row count, 0 or 1 when PointInfoID is unique.
            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string PointInfoID)
        {
            // Runs on its own connection, outside any transaction; returns false when no row had
            // the id.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from PointInfo ");
            sbSql.Append(" where PointInfoID=@PointInfoID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@PointInfoID", DbType.String)			};
            parameters[0].Value = PointInfoID;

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
        /// 删除一条记录的标点信息 (by SN and TN, in the caller's transaction; nothing matched is not an error)
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            // Removes every reading row of one record. Both SN and TN must match, so rows with the
            // same SN under another TN stay.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from PointInfo ");
            sbSql.Append(" where SN=@SN and TN=@TN ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // Zero rows only means the record had no readings, so the transaction is left to go
            // on.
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
        /// 删除全部标点信息 (in the caller's transaction)
        /// </summary>
        public bool DeleteAll(SQLiteTransaction tran)
        {
            // With no where clause this empties the table inside the given transaction, so a
            // rollback brings the rows back; false only means the table was already empty.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from PointInfo ");
            // The parameter array is null because the statement has no placeholders.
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
        public bool DeleteList(string PointInfoIDlist)
        {
            // SQLiteHelper.IdListParameters returns the parameter array together with the names
            // string placed inside in (...); both come from the same call so the names and
            // parameters match.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from PointInfo ");
            string names;
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(PointInfoIDlist, out names);
            sbSql.Append(" where PointInfoID in (" + names + ")  ");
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
        public TempCentre.Model.PointInfo GetModel(string PointInfoID)
        {
            // Returns null when nothing matches; if the id is duplicated, only the first row
            // returned is used.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select PointInfoID,SN,TN,ProductName,TempUnit,AVGH,AVGTemp,HighestC,HighestH,LowestC,LowestH,MKT,TripLength,ErrorCodes,LoopNume,CH2DataPoints,StartTime,EndTime,FirstPoint,ConfigTime,Points,Ps,MsgStatus,Remark from PointInfo ");
            sbSql.Append(" where PointInfoID=@PointInfoID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@PointInfoID", DbType.String)			};
            parameters[0].Value = PointInfoID;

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
        public TempCentre.Model.PointInfo DataRowToModel(DataRow row)
        {
            // A null row yields an empty model, not null. Each column is read by name, so the row
            // must contain all 24 columns or the DataRow indexer throws ArgumentException. NULL
            // columns arrive as DBNull, whose ToString() is empty, so the != "" tests are what
            // leave nullable fields unset.
            TempCentre.Model.PointInfo model = new TempCentre.Model.PointInfo();
            if (row != null)
            {
                if (row["PointInfoID"] != null)
                {
                    // String columns have no empty test, so a NULL becomes an empty string rather
                    // than null.
                    model.PointInfoID = row["PointInfoID"].ToString();
                }
                if (row["SN"] != null)
                {
                    model.SN = row["SN"].ToString();
                }
                if (row["TN"] != null)
                {
                    model.TN = row["TN"].ToString();
                }
                if (row["ProductName"] != null)
                {
                    model.ProductName = row["ProductName"].ToString();
                }
                if (row["TempUnit"] != null)
                {
                    model.TempUnit = row["TempUnit"].ToString();
                }
                if (row["AVGH"] != null)
                {
                    model.AVGH = row["AVGH"].ToString();
                }
                if (row["AVGTemp"] != null)
                {
                    model.AVGTemp = row["AVGTemp"].ToString();
                }
                if (row["HighestC"] != null)
                {
                    model.HighestC = row["HighestC"].ToString();
                }
                if (row["HighestH"] != null)
                {
                    model.HighestH = row["HighestH"].ToString();
                }
                if (row["LowestC"] != null)
                {
                    model.LowestC = row["LowestC"].ToString();
                }
                if (row["LowestH"] != null)
                {
                    model.LowestH = row["LowestH"].ToString();
                }
                if (row["MKT"] != null)
                {
                    model.MKT = row["MKT"].ToString();
                }
                if (row["TripLength"] != null)
                {
                    model.TripLength = row["TripLength"].ToString();
                }
                if (row["ErrorCodes"] != null)
                {
                    model.ErrorCodes = row["ErrorCodes"].ToString();
                }
                // Example: a NULL LoopNume gives "" and is skipped, keeping the model's default; a
                // stored 12 gives "12" and parses to 12. Non-numeric text makes int.Parse throw
                // FormatException.
                if (row["LoopNume"] != null && row["LoopNume"].ToString() != "")
                {
                    model.LoopNume = int.Parse(row["LoopNume"].ToString());
                }
                if (row["CH2DataPoints"] != null && row["CH2DataPoints"].ToString() != "")
                {
                    model.CH2DataPoints = int.Parse(row["CH2DataPoints"].ToString());
                }
                //时间以UTC保存，读出后转为本地时间
                if (row["StartTime"] != null && row["StartTime"].ToString() != "")
                {
                    // ToLocalTime treats an Unspecified or Utc value as UTC and shifts it into the
                    // machine's time zone, undoing the conversion ExecuteAdd applies.
                    model.StartTime = Convert.ToDateTime(row["StartTime"]).ToLocalTime();
                }
                if (row["EndTime"] != null && row["EndTime"].ToString() != "")
                {
                    model.EndTime = Convert.ToDateTime(row["EndTime"]).ToLocalTime();
                }
                if (row["FirstPoint"] != null && row["FirstPoint"].ToString() != "")
                {
                    model.FirstPoint = Convert.ToDateTime(row["FirstPoint"]).ToLocalTime();
                }
                if (row["ConfigTime"] != null && row["ConfigTime"].ToString() != "")
                {
                    model.ConfigTime = Convert.ToDateTime(row["ConfigTime"]).ToLocalTime();
                }
                if (row["Points"] != null && row["Points"].ToString() != "")
                {
                    // A byte array prints as its type name, never "", so the test filters only
                    // NULL and the cast then returns the stored bytes.
                    model.Points = (byte[])row["Points"];
                }
                if (row["Ps"] != null && row["Ps"].ToString() != "")
                {
                    model.Ps = (byte[])row["Ps"];
                }
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
                    // Same parse rule as LoopNume: NULL keeps the default, and non-numeric text
                    // throws.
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
            // strWhere is appended verbatim after where, so it must be a complete SQL condition. A
            // blank string lists every row, but a null one throws on Trim.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select PointInfoID,SN,TN,ProductName,TempUnit,AVGH,AVGTemp,HighestC,HighestH,LowestC,LowestH,MKT,TripLength,ErrorCodes,LoopNume,CH2DataPoints,StartTime,EndTime,FirstPoint,ConfigTime,Points,Ps,MsgStatus,Remark ");
            sbSql.Append(" FROM PointInfo ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // The result has the same 24 columns DataRowToModel reads, so each row can be
            // converted with it.
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString());
        }

        /// <summary>
        /// 获得记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // Same where rule as GetList: blank counts every row, and null throws on Trim.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) FROM PointInfo ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar maps to 0; otherwise the count, which SQLite returns as a 64-bit
            // integer, is narrowed by Convert.ToInt32.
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
            // Numbers all matching rows with ROW_NUMBER in the given order and keeps those
            // numbered from startIndex to endIndex, counting from 1. Example: startIndex 11 and
            // endIndex 20 give the second page of ten rows.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby is prefixed with T., so it must name a column of PointInfo, optionally
                // followed by asc or desc; when it is blank, PointInfoID descending is used.
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.PointInfoID desc");
            }
            sbSql.Append(")AS Row, T.*  from PointInfo T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // between is inclusive at both ends, and each returned row also carries the extra Row
            // column.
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
