/*
 * Stores and reads digital signatures in the SQLite DigitalSignature table; each is keyed by
 * SignatureID and tied to a record by SN and TN. AddList and UpdateList loop over a list on a
 * caller's transaction. UpdateList first tries UpdateRows and inserts through Add only when no row
 * had that SignatureID, giving update-or-insert. SignTime is turned into UTC before it is written.
 * DataRowToModel reads it back as GMT text and returns local time. Other queries take SQL
 * condition text from the caller and return DataSets or counts.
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
    /// 数字签名数据访问: the signatures of a record, linked to it by (SN, TN).
    /// </summary>
    public class DigitalSignature
    {
        public DigitalSignature()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string SignatureID)
        {
            // Builds a count(1) query on SignatureID and leaves the yes/no decision to
            // SQLiteHelper.Exists.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from DigitalSignature");
            sbSql.Append(" where SignatureID=@SignatureID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SignatureID", DbType.String)			};
            parameters[0].Value = SignatureID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 批量入库-数字签名。列表为 null 或空时不做任何事。
        /// </summary>
        public bool AddList(List<TempCentre.Model.DigitalSignature> list, SQLiteTransaction tran)
        {
            // A null or empty list counts as success, so callers may pass whatever they collected
            // without checking it first.
            if (list == null || list.Count == 0)
                return true;
            // Stops at the first false; signatures added before it are not removed here. With a
            // non-null tran, Add throws instead of returning false, so this loop returns false
            // only when tran is null.
            for (int i = 0; i < list.Count; i++)
            {
                if (!Add(list[i], tran))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 增加一条数据 (在事务中)。tran 为 null 时使用自己的连接，未插入返回 false；
        /// tran 不为 null 时未插入则抛出异常，以便调用方回滚事务。
        /// </summary>
        public bool Add(TempCentre.Model.DigitalSignature model, SQLiteTransaction tran)
        {
            // The column list, placeholders, parameter array and value assignments must stay in
            // matching order when a column is added.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into DigitalSignature(");
            sbSql.Append("SignatureID,SN,TN,UserID,UserName,FullName,MeaningDesc,SignTime,MsgStatus,Remark)");
            sbSql.Append(" values (");
            sbSql.Append("@SignatureID,@SN,@TN,@UserID,@UserName,@FullName,@MeaningDesc,@SignTime,@MsgStatus,@Remark)");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SignatureID", DbType.String),
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@UserID", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@MeaningDesc", DbType.String),
					new SQLiteParameter("@SignTime", DbType.DateTime),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String)};
            // Values follow the array order. SignTime, at index 7, is converted below with
            // ToUniversalTime, which treats an unspecified Kind as local time. On a machine at
            // UTC+8, 10:00 is stored as 02:00. When SignTime has no value, that parameter is not
            // assigned.
            parameters[0].Value = model.SignatureID;
            parameters[1].Value = model.SN;
            parameters[2].Value = model.TN;
            parameters[3].Value = model.UserID;
            parameters[4].Value = model.UserName;
            parameters[5].Value = model.FullName;
            parameters[6].Value = model.MeaningDesc;
            //存UTC时间
            if (model.SignTime != null)
                parameters[7].Value = model.SignTime.Value.ToUniversalTime();
            parameters[8].Value = model.MsgStatus;
            parameters[9].Value = model.Remark;

            // Zero inserted rows returns false without a transaction and throws with one, so the
            // caller can roll back the whole batch.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                if (tran != null)
                    throw new Exception("DigitalSignature: insert failed, SignatureID=" + model.SignatureID);
                return false;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.DigitalSignature model)
        {
            // Runs without a transaction and reduces the row count to a bool. False means no
            // signature has this SignatureID, and unlike UpdateList nothing is inserted in that
            // case.
            int rows = UpdateRows(model, null);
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
        /// 批量更新-数字签名 (在事务中)：已有的签名按 SignatureID 更新，还没有的则插入。
        /// 列表为 null 或空时不做任何事；tran 不为 null 时失败抛出异常。
        /// </summary>
        public bool UpdateList(List<TempCentre.Model.DigitalSignature> list, SQLiteTransaction tran)
        {
            // A null or empty list counts as success and touches no rows.
            if (list == null || list.Count == 0)
                return true;
            for (int i = 0; i < list.Count; i++)
            {
                // A zero count means this SignatureID is not stored yet, so the signature is
                // inserted instead. For example, a list of three where only the first exists gives
                // one update and two inserts, all on tran.
                if (UpdateRows(list[i], tran) == 0)
                {
                    //签名还不存在，则插入
                    if (!Add(list[i], tran))
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 按 SignatureID 更新一条数据，返回影响的行数 (tran 为 null 时使用自己的连接)
        /// </summary>
        private int UpdateRows(TempCentre.Model.DigitalSignature model, SQLiteTransaction tran)
        {
            // Every column except SignatureID is overwritten, and SignatureID only selects the
            // row. SignTime gets the same UTC conversion as in Add.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update DigitalSignature set ");
            sbSql.Append("SN=@SN,");
            sbSql.Append("TN=@TN,");
            sbSql.Append("UserID=@UserID,");
            sbSql.Append("UserName=@UserName,");
            sbSql.Append("FullName=@FullName,");
            sbSql.Append("MeaningDesc=@MeaningDesc,");
            sbSql.Append("SignTime=@SignTime,");
            sbSql.Append("MsgStatus=@MsgStatus,");
            sbSql.Append("Remark=@Remark");
            sbSql.Append(" where SignatureID=@SignatureID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@UserID", DbType.String),
					new SQLiteParameter("@UserName", DbType.String),
					new SQLiteParameter("@FullName", DbType.String),
					new SQLiteParameter("@MeaningDesc", DbType.String),
					new SQLiteParameter("@SignTime", DbType.DateTime),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@SignatureID", DbType.String)};
            parameters[0].Value = model.SN;
            parameters[1].Value = model.TN;
            parameters[2].Value = model.UserID;
            parameters[3].Value = model.UserName;
            parameters[4].Value = model.FullName;
            parameters[5].Value = model.MeaningDesc;
            //存UTC时间
            if (model.SignTime != null)
                parameters[6].Value = model.SignTime.Value.ToUniversalTime();
            parameters[7].Value = model.MsgStatus;
            parameters[8].Value = model.Remark;
            parameters[9].Value = model.SignatureID;

            // The count is returned unchanged, and zero is not thrown even when tran is set,
            // because UpdateList relies on zero to decide to insert.
            return SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string SignatureID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from DigitalSignature ");
            sbSql.Append(" where SignatureID=@SignatureID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SignatureID", DbType.String)			};
            parameters[0].Value = SignatureID;

            // Runs without a transaction; false means no signature had this ID.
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
        /// 删除该SN,TN的所有签名 (在事务中)。没有匹配的记录不算失败，也返回 true；SQL 错误抛出异常。
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            // Clears every signature of one record, however many there are.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from DigitalSignature ");
            sbSql.Append(" where SN=@SN and TN=@TN ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // The affected-row count is ignored, so a record with no signatures still succeeds;
            // only an exception signals failure.
            SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            return true;
        }
        /// <summary>
        /// 删除所有数据 (在事务中)。表为空也返回 true；SQL 错误抛出异常。
        /// </summary>
        public bool DeleteAll(SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from DigitalSignature ");
            // No where clause, so all signatures of all records are removed.
            SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), null);
            return true;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string SignatureIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from DigitalSignature ");
            string names;
            // IdListParameters yields both the parameters and the names text placed inside the IN
            // list; the two must correspond.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(SignatureIDlist, out names);
            sbSql.Append(" where SignatureID in (" + names + ")  ");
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
        public TempCentre.Model.DigitalSignature GetModel(string SignatureID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select SignatureID,SN,TN,UserID,UserName,FullName,MeaningDesc,SignTime,MsgStatus,Remark from DigitalSignature ");
            sbSql.Append(" where SignatureID=@SignatureID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SignatureID", DbType.String)			};
            parameters[0].Value = SignatureID;

            // Only the first row is mapped; null when no signature has this SignatureID.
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
        public TempCentre.Model.DigitalSignature DataRowToModel(DataRow row)
        {
            // A null row yields a new, unfilled model rather than null.
            TempCentre.Model.DigitalSignature model = new TempCentre.Model.DigitalSignature();
            if (row != null)
            {
                if (row["SignatureID"] != null)
                {
                    model.SignatureID = row["SignatureID"].ToString();
                }
                if (row["SN"] != null)
                {
                    model.SN = row["SN"].ToString();
                }
                if (row["TN"] != null)
                {
                    model.TN = row["TN"].ToString();
                }
                if (row["UserID"] != null)
                {
                    model.UserID = row["UserID"].ToString();
                }
                if (row["UserName"] != null)
                {
                    model.UserName = row["UserName"].ToString();
                }
                if (row["FullName"] != null)
                {
                    model.FullName = row["FullName"].ToString();
                }
                if (row["MeaningDesc"] != null)
                {
                    model.MeaningDesc = row["MeaningDesc"].ToString();
                }
                // The empty-string test skips SQL NULL, which arrives as DBNull with an empty
                // ToString, and leaves SignTime as a new model has it.
                if (row["SignTime"] != null && row["SignTime"].ToString() != "")
                {
                    //由于SQLite本身不支持时间，所以需要转换一下
                    string s = row["SignTime"].ToString() + " GMT";
                    // Appending GMT makes DateTime.Parse read the stored text as UTC and return
                    // local time, undoing the conversion made when writing. Text stored as 02:00
                    // reads back as 10:00 at UTC+8. The text must be in a form DateTime.Parse
                    // accepts under the current culture, or it throws.
                    model.SignTime = DateTime.Parse(s);
                }
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
                    // Any text that is not an integer makes int.Parse throw.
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
            sbSql.Append("select SignatureID,SN,TN,UserID,UserName,FullName,MeaningDesc,SignTime,MsgStatus,Remark ");
            sbSql.Append(" FROM DigitalSignature ");
            // strWhere must not be null, since Trim is called on it. A blank string returns every
            // signature, and other text is appended as-is, so it may end with an order by.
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
            sbSql.Append("select count(1) FROM DigitalSignature ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A null scalar is reported as zero; otherwise Convert.ToInt32 converts the returned
            // count.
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
            // Numbers the filtered rows from 1 and keeps those between startIndex and endIndex,
            // both inclusive; 1 and 10 give the first ten.
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby must not be null, and only its first column gets the T. prefix. A blank
            // value falls back to SignatureID descending.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.SignatureID desc");
            }
            sbSql.Append(")AS Row, T.*  from DigitalSignature T ");
            // Filtering happens before numbering, so pages contain only matching signatures.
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
