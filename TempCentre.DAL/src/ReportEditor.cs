/*
 * Reads and writes rows of the SQLite ReportEditor table. Each row is keyed by ReportID and tied
 * to a record through its SN and TN columns. Each method builds one SQL string, fills a
 * SQLiteParameter array by position and passes both to SQLiteHelper; the class keeps no state of
 * its own. The overloads that take a SQLiteTransaction let a caller group these writes with other
 * changes: Update falls back to Add inside the same transaction, so a failed upsert surfaces as an
 * exception there. DataRowToModel turns a fetched row back into a TempCentre.Model.ReportEditor
 * for GetModel.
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
    /// 报告设置（页眉设置）数据访问: the report settings of a record, linked to it by (SN, TN).
    /// </summary>
    public class ReportEditor
    {
        public ReportEditor()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ReportID)
        {
            // The query yields a single count, e.g. 0 when no row has this ReportID and 1 when one
            // does, and SQLiteHelper.Exists reduces that count to the result.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from ReportEditor");
            sbSql.Append(" where ReportID=@ReportID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ReportID", DbType.String)			};
            parameters[0].Value = ReportID;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.ReportEditor model)
        {
            // Passing a null transaction selects the standalone branch of the two-argument
            // overload, so a failed insert returns false here instead of throwing.
            return Add(model, null);
        }
        /// <summary>
        /// 增加一条数据 (在事务中)。tran 为 null 时使用自己的连接，未插入返回 false；
        /// tran 不为 null 时未插入则抛出异常，以便调用方回滚事务。
        /// </summary>
        public bool Add(TempCentre.Model.ReportEditor model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into ReportEditor(");
            sbSql.Append("ReportID,SN,TN,IsLogoExist,ReportTitle,IsContactInfoChecked,IsDeviceInfoChecked,IsSummaryChecked,Comments,Remark,MsgStatus,Annot)");
            sbSql.Append(" values (");
            sbSql.Append("@ReportID,@SN,@TN,@IsLogoExist,@ReportTitle,@IsContactInfoChecked,@IsDeviceInfoChecked,@IsSummaryChecked,@Comments,@Remark,@MsgStatus,@Annot)");
            // All twelve values are bound by array index. A new column therefore needs its
            // placeholder above, its SQLiteParameter at the same position here, and a matching
            // parameters[i] assignment; a misaligned index binds a value to the wrong column.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ReportID", DbType.String),
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@IsLogoExist", DbType.Boolean),
					new SQLiteParameter("@ReportTitle", DbType.String),
					new SQLiteParameter("@IsContactInfoChecked", DbType.Boolean),
					new SQLiteParameter("@IsDeviceInfoChecked", DbType.Boolean),
					new SQLiteParameter("@IsSummaryChecked", DbType.Boolean),
					new SQLiteParameter("@Comments", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Annot", DbType.Binary)};
            parameters[0].Value = model.ReportID;
            parameters[1].Value = model.SN;
            parameters[2].Value = model.TN;
            parameters[3].Value = model.IsLogoExist;
            parameters[4].Value = model.ReportTitle;
            parameters[5].Value = model.IsContactInfoChecked;
            parameters[6].Value = model.IsDeviceInfoChecked;
            parameters[7].Value = model.IsSummaryChecked;
            parameters[8].Value = model.Comments;
            parameters[9].Value = model.Remark;
            parameters[10].Value = model.MsgStatus;
            parameters[11].Value = model.Annot;

            // The affected-row count decides the outcome: 1 for a normal insert, 0 when nothing
            // was written.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                // The message carries the ReportID, so the failed row can be identified where the
                // exception is caught and the transaction is rolled back.
                if (tran != null)
                    throw new Exception("ReportEditor: insert failed, ReportID=" + model.ReportID);
                return false;
            }
        }
        /// <summary>
        /// 更新一条数据 (在事务中)；按 ReportID 找不到时插入这条数据。
        /// tran 为 null 时使用自己的连接，失败返回 false；tran 不为 null 时失败抛出异常。
        /// </summary>
        public bool Update(TempCentre.Model.ReportEditor model, SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update ReportEditor set ");
            sbSql.Append("SN=@SN,");
            sbSql.Append("TN=@TN,");
            sbSql.Append("IsLogoExist=@IsLogoExist,");
            sbSql.Append("ReportTitle=@ReportTitle,");
            sbSql.Append("IsContactInfoChecked=@IsContactInfoChecked,");
            sbSql.Append("IsDeviceInfoChecked=@IsDeviceInfoChecked,");
            sbSql.Append("IsSummaryChecked=@IsSummaryChecked,");
            sbSql.Append("Comments=@Comments,");
            sbSql.Append("Remark=@Remark,");
            sbSql.Append("MsgStatus=@MsgStatus,");
            sbSql.Append("Annot=@Annot");
            // ReportID only locates the row and is never changed. SN and TN are overwritten, so
            // saving a model with other values moves the setting to another record.
            sbSql.Append(" where ReportID=@ReportID ");
            // ReportID sits last in this array, so every other column's index below is one lower
            // than in Add. Keep that shift in mind when copying assignments between the two
            // methods.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String),
					new SQLiteParameter("@IsLogoExist", DbType.Boolean),
					new SQLiteParameter("@ReportTitle", DbType.String),
					new SQLiteParameter("@IsContactInfoChecked", DbType.Boolean),
					new SQLiteParameter("@IsDeviceInfoChecked", DbType.Boolean),
					new SQLiteParameter("@IsSummaryChecked", DbType.Boolean),
					new SQLiteParameter("@Comments", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@MsgStatus", DbType.Int32,4),
					new SQLiteParameter("@Annot", DbType.Binary),
					new SQLiteParameter("@ReportID", DbType.String)};
            parameters[0].Value = model.SN;
            parameters[1].Value = model.TN;
            parameters[2].Value = model.IsLogoExist;
            parameters[3].Value = model.ReportTitle;
            parameters[4].Value = model.IsContactInfoChecked;
            parameters[5].Value = model.IsDeviceInfoChecked;
            parameters[6].Value = model.IsSummaryChecked;
            parameters[7].Value = model.Comments;
            parameters[8].Value = model.Remark;
            parameters[9].Value = model.MsgStatus;
            parameters[10].Value = model.Annot;
            parameters[11].Value = model.ReportID;

            // Zero affected rows means no row has this ReportID, and that is the cue to insert.
            // For example, the first save of a new record's settings updates nothing and then goes
            // through Add with the same tran, so both steps share one transaction.
            int rows = SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                //还没有这条报告设置，则插入
                return Add(model, tran);
            }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ReportID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from ReportEditor ");
            sbSql.Append(" where ReportID=@ReportID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ReportID", DbType.String)			};
            parameters[0].Value = ReportID;

            // Runs without a transaction. It returns true only when a row was removed, so deleting
            // an absent ReportID gives false.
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
        /// 删除该SN,TN的报告设置 (在事务中)。没有匹配的记录不算失败，也返回 true；SQL 错误抛出异常。
        /// </summary>
        public bool Delete(string SN, string TN, SQLiteTransaction tran)
        {
            // Removes every setting row whose SN and TN both match, which may be none, one or
            // several rows.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from ReportEditor ");
            sbSql.Append(" where SN=@SN and TN=@TN ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@SN", DbType.String),
					new SQLiteParameter("@TN", DbType.String)};
            parameters[0].Value = SN;
            parameters[1].Value = TN;

            // The row count is ignored: once the statement runs without throwing, the method
            // reports success, so it can clear a record's settings whether or not any were saved.
            SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), parameters);
            return true;
        }
        /// <summary>
        /// 删除所有数据 (在事务中)。表为空也返回 true；SQL 错误抛出异常。
        /// </summary>
        public bool DeleteAll(SQLiteTransaction tran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from ReportEditor ");
            SQLiteHelper.ExecuteNonQuery(tran, sbSql.ToString(), null);
            return true;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string ReportIDlist)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from ReportEditor ");
            string names;
            // IdListParameters builds from ReportIDlist both the parameter array and, through
            // names, the placeholder text spliced into the in (...) clause. The statement relies
            // on the two matching item for item.
            SQLiteParameter[] parameters = SQLiteHelper.IdListParameters(ReportIDlist, out names);
            sbSql.Append(" where ReportID in (" + names + ")  ");
            int rows = SQLiteHelper.ExecuteNonQuery(sbSql.ToString(), parameters);
            // True when at least one listed ReportID was deleted, even if others were absent;
            // false when none matched.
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
        public TempCentre.Model.ReportEditor GetModel(string ReportID)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select ReportID,SN,TN,IsLogoExist,ReportTitle,IsContactInfoChecked,IsDeviceInfoChecked,IsSummaryChecked,Comments,Remark,MsgStatus,Annot from ReportEditor ");
            sbSql.Append(" where ReportID=@ReportID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ReportID", DbType.String)			};
            parameters[0].Value = ReportID;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Only the first table and its first row are read; no match gives null.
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
        public TempCentre.Model.ReportEditor DataRowToModel(DataRow row)
        {
            // Fields start at the model's defaults, so a null row yields a default model rather
            // than null.
            TempCentre.Model.ReportEditor model = new TempCentre.Model.ReportEditor();
            if (row != null)
            {
                // A DataRow indexer returns DBNull.Value for SQL NULL, never null, and
                // DBNull.ToString() is empty, so a NULL text column becomes an empty string. Each
                // named column must exist in the row's table, or the indexer throws.
                if (row["ReportID"] != null)
                {
                    model.ReportID = row["ReportID"].ToString();
                }
                if (row["SN"] != null)
                {
                    model.SN = row["SN"].ToString();
                }
                if (row["TN"] != null)
                {
                    model.TN = row["TN"].ToString();
                }
                // The empty-text test skips SQL NULL and leaves the model's default. The text 1,
                // or true in any letter case, gives true, so both an integer 1 and a Boolean True
                // read back as true; 0, False or other text gives false.
                if (row["IsLogoExist"] != null && row["IsLogoExist"].ToString() != "")
                {
                    model.IsLogoExist = row["IsLogoExist"].ToString() == "1" || row["IsLogoExist"].ToString().ToLower() == "true";
                }
                if (row["ReportTitle"] != null)
                {
                    model.ReportTitle = row["ReportTitle"].ToString();
                }
                if (row["IsContactInfoChecked"] != null && row["IsContactInfoChecked"].ToString() != "")
                {
                    model.IsContactInfoChecked = row["IsContactInfoChecked"].ToString() == "1" || row["IsContactInfoChecked"].ToString().ToLower() == "true";
                }
                if (row["IsDeviceInfoChecked"] != null && row["IsDeviceInfoChecked"].ToString() != "")
                {
                    model.IsDeviceInfoChecked = row["IsDeviceInfoChecked"].ToString() == "1" || row["IsDeviceInfoChecked"].ToString().ToLower() == "true";
                }
                if (row["IsSummaryChecked"] != null && row["IsSummaryChecked"].ToString() != "")
                {
                    model.IsSummaryChecked = row["IsSummaryChecked"].ToString() == "1" || row["IsSummaryChecked"].ToString().ToLower() == "true";
                }
                if (row["Comments"] != null)
                {
                    model.Comments = row["Comments"].ToString();
                }
                if (row["Remark"] != null)
                {
                    model.Remark = row["Remark"].ToString();
                }
                if (row["MsgStatus"] != null && row["MsgStatus"].ToString() != "")
                {
                    // int.Parse works on the column's text: a stored 2 reads back as "2" and
                    // parses to 2. Non-numeric text throws FormatException.
                    model.MsgStatus = int.Parse(row["MsgStatus"].ToString());
                }
                if (row["Annot"] != null && row["Annot"].ToString() != "")
                {
                    // A byte array's text is its type name, never empty, so only NULL is skipped;
                    // the cast requires the column to hold bytes.
                    model.Annot = (byte[])row["Annot"];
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
            sbSql.Append("select ReportID,SN,TN,IsLogoExist,ReportTitle,IsContactInfoChecked,IsDeviceInfoChecked,IsSummaryChecked,Comments,Remark,MsgStatus,Annot ");
            sbSql.Append(" FROM ReportEditor ");
            // strWhere is appended after where as raw SQL. It must be a complete condition,
            // optionally ending in an order by. A blank string selects all rows, while null throws
            // on Trim.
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
            sbSql.Append("select count(1) FROM ReportEditor ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
            // A missing scalar counts as 0. Otherwise Convert.ToInt32 narrows the count, e.g. a
            // 64-bit 42 becomes 42.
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
            // ROW_NUMBER numbers the filtered rows in the chosen order, starting at 1, and the
            // outer query keeps numbers between startIndex and endIndex inclusive. For example,
            // startIndex 11 and endIndex 20 return the second page of ten.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT * FROM ( ");
            sbSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby gets the alias prefix T, so it must start with a column name: "SN asc"
            // becomes order by T.SN asc. A blank value falls back to ReportID descending, and null
            // throws on Trim.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.ReportID desc");
            }
            sbSql.Append(")AS Row, T.*  from ReportEditor T ");
            // The filter sits inside the subquery, so numbering counts only the rows it keeps, and
            // the page bounds apply to the filtered set.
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
            // Each result row carries the extra Row column ahead of the table's own columns.
            return SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
        }

        #endregion  BasicMethod
    }
}
