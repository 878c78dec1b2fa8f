/*
 * Reads and writes rows of the SQLite Device table through SQLiteHelper, and maps each row to a
 * TempCentre.Model.Device. Single-row Add and Update come in two forms. Without a transaction, a
 * missing row is reported by returning false. With a transaction, the same case throws, so a
 * caller sharing that transaction can roll back what it already wrote. The (SerialNum, TripNum)
 * delete and DeleteAll return true whenever their statement runs. Reads either map one row through
 * DataRowToModel or return raw DataSets filtered by SQL condition text from the caller.
 * GetListByPage numbers the filtered rows with ROW_NUMBER and keeps one range of them.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SQLite;
using TempSenCommon;
using TempCentre.Model;
namespace TempCentre.DAL
{
    /// <summary>
    /// 设备信息数据访问: one row per stored record, keyed by ID and linked to the other record
    /// tables by (SerialNum, TripNum).
    /// </summary>
    public class Device
    {
        public Device()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            // Builds a count(1) query on ID and leaves the yes/no decision to SQLiteHelper.Exists.
            // ID is bound as a parameter, so its text is compared as a value and never becomes
            // part of the SQL.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from Device");
            sbSql.Append(" where ID=@ID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ID", DbType.String)			};
            parameters[0].Value = ID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 是否存在该SN,TN的记录
        /// </summary>
        public bool Exists(string SN, string TN)
        {
            // Both columns must match in the same row; a row with the same serial number but a
            // different trip number does not count.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from Device");
            sbSql.Append(" where SerialNum=@SerialNum and TripNum=@TripNum ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SerialNum", DbType.String),
					new SQLiteParameter("@TripNum", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.Device model)
        {
            // Passes a null transaction, so a failed insert comes back as false rather than as an
            // exception.
            return Add(model, null);
        }
        /// <summary>
        /// 增加一条数据 (在事务中)。tran 为 null 时使用自己的连接，未插入返回 false；
        /// tran 不为 null 时未插入则抛出异常，以便调用方回滚事务。
        /// </summary>
        public bool Add(TempCentre.Model.Device model, SQLiteTransaction tran)
        {
            // The column list, the placeholder list, the parameter array and the value assignments
            // below are four parallel lists. A new column must be added to all four in matching
            // positions.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into Device(");
            sbSql.Append("ID,SerialNum,TripNum,RecordName,DESCS,DeviceID,FirmwareVersion,LoggerReader,Model,ProductName,AlarmMode,CH2AlarmMode,Battery,Memory,StopReason,MsgStatus,Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@ID,@SerialNum,@TripNum,@RecordName,@DESCS,@DeviceID,@FirmwareVersion,@LoggerReader,@Model,@ProductName,@AlarmMode,@CH2AlarmMode,@Battery,@Memory,@StopReason,@MsgStatus,@Remark)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ID", DbType.String),
					new SQLiteParameter("@SerialNum", DbType.String),
					new SQLiteParameter("@TripNum", DbType.String),
					new SQLiteParameter("@RecordName", DbType.String),
					new SQLiteParameter("@DESCS", DbType.String),
					new SQLiteParameter("@DeviceID", DbType.Int32,4),
					new SQLiteParameter("@FirmwareVersion", DbType.String),
					new SQLiteParameter("@LoggerReader", DbType.String),
					new SQLiteParameter("@Model", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@AlarmMode", DbType.Int32,4),
					new SQLiteParameter("@CH2AlarmMode", DbType.Int32,4),
					new SQLiteParameter("@Battery", DbType.Decimal),
					new SQLiteParameter("@Memory", DbType.Decimal),
					new SQLiteParameter("@StopReason", DbType.Int32,4),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String)};
            // Each index is a position in the parameters array above, not a column position in the
            // SQL text, so reordering the array means renumbering these lines.
            parameters[0].Value = model.ID;
            parameters[1].Value = model.SerialNum;
            parameters[2].Value = model.TripNum;
            parameters[3].Value = model.RecordName;
            parameters[4].Value = model.DESCS;
            parameters[5].Value = model.DeviceID;
            parameters[6].Value = model.FirmwareVersion;
            parameters[7].Value = model.LoggerReader;
            parameters[8].Value = model.Model;
            parameters[9].Value = model.ProductName;
            parameters[10].Value = model.AlarmMode;
            parameters[11].Value = model.CH2AlarmMode;
            parameters[12].Value = model.Battery;
            parameters[13].Value = model.Memory;
            parameters[14].Value = model.StopReason;
            parameters[15].Value = model.MsgStatus;
            parameters[16].Value = model.Remark;

            // rows is the number of inserted rows, and zero means nothing was written. When tran
            // is set, the throw below replaces the false result, so a caller sharing that
            // transaction can roll back its earlier writes instead of committing a partial set.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                if (tran != null)
                    throw new Exception("Device: insert failed, ID=" + model.ID);
                return false;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.Device model)
        {
            // Passes a null transaction, so an ID that matches no row comes back as false.
            return Update(model, null);
        }
        /// <summary>
        /// 更新一条数据 (在事务中)。tran 为 null 时使用自己的连接，没有更新到记录返回 false；
        /// tran 不为 null 时没有更新到记录则抛出异常，以便调用方回滚事务。
        /// </summary>
        public bool Update(TempCentre.Model.Device model, SQLiteTransaction tran)
        {
            // Every column except ID is overwritten from the model, so a field left unset on the
            // model replaces the stored value. ID only selects the row and cannot be changed
            // through this method.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update Device set ");
            sbSql.Append("SerialNum=@SerialNum,");
            sbSql.Append("TripNum=@TripNum,");
            sbSql.Append("RecordName=@RecordName,");
            sbSql.Append("DESCS=@DESCS,");
            sbSql.Append("DeviceID=@DeviceID,");
            sbSql.Append("FirmwareVersion=@FirmwareVersion,");
            sbSql.Append("LoggerReader=@LoggerReader,");
            sbSql.Append("Model=@Model,");
            sbSql.Append("ProductName=@ProductName,");
            sbSql.Append("AlarmMode=@AlarmMode,");
            sbSql.Append("CH2AlarmMode=@CH2AlarmMode,");
            sbSql.Append("Battery=@Battery,");
            sbSql.Append("Memory=@Memory,");
            sbSql.Append("StopReason=@StopReason,");
            sbSql.Append("MsgStatus=@MsgStatus,");
            sbSql.Append("Remark=@Remark");
            sbSql.Append(" where ID=@ID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SerialNum", DbType.String),
					new SQLiteParameter("@TripNum", DbType.String),
					new SQLiteParameter("@RecordName", DbType.String),
					new SQLiteParameter("@DESCS", DbType.String),
					new SQLiteParameter("@DeviceID", DbType.Int32,4),
					new SQLiteParameter("@FirmwareVersion", DbType.String),
					new SQLiteParameter("@LoggerReader", DbType.String),
					new SQLiteParameter("@Model", DbType.String),
					new SQLiteParameter("@ProductName", DbType.String),
					new SQLiteParameter("@AlarmMode", DbType.Int32,4),
					new SQLiteParameter("@CH2AlarmMode", DbType.Int32,4),
					new SQLiteParameter("@Battery", DbType.Decimal),
					new SQLiteParameter("@Memory", DbType.Decimal),
					new SQLiteParameter("@StopReason", DbType.Int32,4),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@ID", DbType.String)};
            // ID is bound last because it belongs to the where clause at the end of the statement.
            // Every other column therefore sits one index lower here than in Add.
            parameters[0].Value = model.SerialNum;
            parameters[1].Value = model.TripNum;
            parameters[2].Value = model.RecordName;
            parameters[3].Value = model.DESCS;
            parameters[4].Value = model.DeviceID;
            parameters[5].Value = model.FirmwareVersion;
            parameters[6].Value = model.LoggerReader;
            parameters[7].Value = model.Model;
            parameters[8].Value = model.ProductName;
            parameters[9].Value = model.AlarmMode;
            parameters[10].Value = model.CH2AlarmMode;
            parameters[11].Value = model.Battery;
            parameters[12].Value = model.Memory;
            parameters[13].Value = model.StopReason;
            parameters[14].Value = model.MsgStatus;
            parameters[15].Value = model.Remark;
            parameters[16].Value = model.ID;

            // Zero rows means no record has this ID. With a transaction this is thrown, so the
            // caller does not commit a batch that silently skipped the update.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                if (tran != null)
                    throw new Exception("Device: update found no row, ID=" + model.ID);
                return false;
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from Device ");
            sbSql.Append(" where ID=@ID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ID", DbType.String)			};
            parameters[0].Value = ID;

            // Runs without a transaction; false means no row had this ID.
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
        /// 删除该SN,TN的记录 (在事务中)。没有匹配的记录不算失败，也返回 true；SQL 错误抛出异常。
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            // Matches every row for the pair, which may be zero, one or several rows.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from Device ");
            sbSql.Append(" where SerialNum=@SerialNum and TripNum=@TripNum ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SerialNum", DbType.String),
					new SQLiteParameter("@TripNum", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // The affected-row count is ignored, so clearing a record that was never stored still
            // succeeds. Only an exception from the helper signals failure.
            SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            return true;
        }
        /// <summary>
        /// 删除所有数据 (在事务中)。表为空也返回 true；SQL 错误抛出异常。
        /// </summary>
        public bool DeleteAll(SQLiteTransaction tran)
        {
            // No where clause, so every Device row is removed; the parameter array is null because
            // the statement has no placeholders.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from Device ");
            SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), null);
            return true;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from Device ");
            string names;
            // IdListParameters produces both the parameter array and the names text that goes
            // between the parentheses of the IN list. The two must correspond, since the statement
            // binds only what names refers to.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(IDlist, out names);
            sbSql.Append(" where ID in (" + names + ")  ");
            // Returns true if at least one listed ID matched, even when others did not; false only
            // when none matched.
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
        public TempCentre.Model.Device GetModel(string ID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select ID,SerialNum,TripNum,RecordName,DESCS,DeviceID,FirmwareVersion,LoggerReader,Model,ProductName,AlarmMode,CH2AlarmMode,Battery,Memory,StopReason,MsgStatus,Remark from Device ");
            sbSql.Append(" where ID=@ID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ID", DbType.String)			};
            parameters[0].Value = ID;

            // Only the first row is mapped, on the expectation that ID identifies one row; null is
            // returned when nothing matches.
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
        public TempCentre.Model.Device DataRowToModel(DataRow row)
        {
            // A null row yields a new, unfilled model rather than null.
            TempCentre.Model.Device model = new TempCentre.Model.Device();
            if (row != null)
            {
                // For an SQL NULL the cell holds DBNull rather than null, so these checks pass and
                // ToString gives an empty string. String fields therefore read "" for NULL. Each
                // column name must exist in the row's table, or the indexer throws.
                if (row["ID"] != null)
                {
                    model.ID = row["ID"].ToString();
                }
                if (row["SerialNum"] != null)
                {
                    model.SerialNum = row["SerialNum"].ToString();
                }
                if (row["TripNum"] != null)
                {
                    model.TripNum = row["TripNum"].ToString();
                }
                if (row["RecordName"] != null)
                {
                    model.RecordName = row["RecordName"].ToString();
                }
                if (row["DESCS"] != null)
                {
                    model.DESCS = row["DESCS"].ToString();
                }
                // The empty-string test is what skips SQL NULL for numeric columns, leaving the
                // value a new model starts with. Any other text that is not an integer makes
                // int.Parse throw.
                if (row["DeviceID"] != null && row["DeviceID"].ToString() != "")
                {
                    model.DeviceID = int.Parse(row["DeviceID"].ToString());
                }
                if (row["FirmwareVersion"] != null)
                {
                    model.FirmwareVersion = row["FirmwareVersion"].ToString();
                }
                if (row["LoggerReader"] != null)
                {
                    model.LoggerReader = row["LoggerReader"].ToString();
                }
                if (row["Model"] != null)
                {
                    model.Model = row["Model"].ToString();
                }
                if (row["ProductName"] != null)
                {
                    model.ProductName = row["ProductName"].ToString();
                }
                if (row["AlarmMode"] != null && row["AlarmMode"].ToString() != "")
                {
                    model.AlarmMode = int.Parse(row["AlarmMode"].ToString());
                }
                if (row["CH2AlarmMode"] != null && row["CH2AlarmMode"].ToString() != "")
                {
                    model.CH2AlarmMode = int.Parse(row["CH2AlarmMode"].ToString());
                }
                // ToString and decimal.Parse both use the current culture, so the value
                // round-trips as long as that culture does not change between them.
                if (row["Battery"] != null && row["Battery"].ToString() != "")
                {
                    model.Battery = decimal.Parse(row["Battery"].ToString());
                }
                if (row["Memory"] != null && row["Memory"].ToString() != "")
                {
                    model.Memory = decimal.Parse(row["Memory"].ToString());
                }
                if (row["StopReason"] != null && row["StopReason"].ToString() != "")
                {
                    model.StopReason = int.Parse(row["StopReason"].ToString());
                }
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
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
        /// 获得数据列表 (strWhere 为 SQL 条件，可以以 order by 结尾；"" 为全部)
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select ID,SerialNum,TripNum,RecordName,DESCS,DeviceID,FirmwareVersion,LoggerReader,Model,ProductName,AlarmMode,CH2AlarmMode,Battery,Memory,StopReason,MsgStatus,Remark ");
            sbSql.Append(" FROM Device ");
            // strWhere must not be null, since Trim is called on it. A blank string returns every
            // row. Otherwise its text is appended as-is after where, so it may end with an order
            // by.
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // The statement carries no parameters, so any values in strWhere must already be
            // written into its text.
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString());
        }

        /// <summary>
        /// 获得记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) FROM Device ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar is reported as zero; otherwise Convert.ToInt32 converts whatever
            // numeric type the helper returns.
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
            // Numbers the filtered rows from 1 in an inner query, then keeps rows whose number
            // lies between startIndex and endIndex, both inclusive. Page 3 of 20 rows is
            // startIndex 41 and endIndex 60.
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby must not be null. Its text follows "T.", so only the first column gets the
            // alias, e.g. "SerialNum desc" becomes "order by T.SerialNum desc". A blank value
            // falls back to ID descending.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.ID desc");
            }
            // T.* returns all Device columns plus Row. DataRowToModel reads columns by name, so
            // the extra Row column does not disturb it.
            sbSql.Append(")AS Row, T.*  from Device T ");
            // The filter sits inside the inner query, so row numbers are assigned after filtering
            // and each page holds only matching rows.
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
