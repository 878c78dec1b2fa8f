/*
 * Reads rows of the HistoryRecordData view and turns them into model objects. GetList and
 * GetListByPage return DataSets whose rows DataRowToModel converts. That conversion gives the two
 * time columns different handling: the log start time is read as UTC and converted to local time,
 * and the creation time is parsed as written. GetRecordCount counts rows under the same kind of
 * raw SQL filter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SQLite;
using System.Globalization;
using TempSenCommon;
using TempCentre.Model;
namespace TempCentre.DAL
{
    /// <summary>
    /// 历史记录数据访问 (只读): reads the view HistoryRecordData, one row per stored record
    /// (table Device) with its log start time (PointInfo), signature count (DigitalSignature)
    /// and alarm status (AlarmConfig).
    /// </summary>
    public class HistoryRecordData
    {
        public HistoryRecordData()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.HistoryRecordData DataRowToModel(DataRow row)
        {
            TempCentre.Model.HistoryRecordData model = new TempCentre.Model.HistoryRecordData();
            if (row != null)
            {
                // A NULL text column arrives as DBNull.Value, not null, and becomes an empty
                // string through ToString.
                if (row["RecordNameID"] != null)
                {
                    model.RecordNameID = row["RecordNameID"].ToString();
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
                // Both NULL (DBNull, whose text is empty) and an empty string skip the parse and
                // leave LogStartTime at its default.
                if (row["LogStartTime"] != null && row["LogStartTime"].ToString() != "")
                {
                    //由于SQLite本身不支持时间，所以需要转换一下：视图给出的是 UTC 时间文本 (datetime(StartTime))，读出为本地时间
                    string s = row["LogStartTime"].ToString() + " GMT";
                    // With the GMT suffix DateTime.Parse treats the text as UTC and converts it to
                    // the machine's local zone, so 08:00 read on a UTC+8 machine becomes 16:00
                    // with Kind Local; text the current culture cannot parse makes this throw
                    // FormatException.
                    model.LogStartTime = DateTime.Parse(s);
                }
                if (row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                {
                    //CreateTime 是保存记录时的本地时间文本 (Device.Remark，InvariantCulture 格式)，不做时区转换
                    DateTime createTime;
                    // TryParse instead of Parse: text that does not parse leaves CreateTime at its
                    // default instead of aborting the whole row.
                    if (DateTime.TryParse(row["CreateTime"].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out createTime))
                    {
                        model.CreateTime = createTime;
                    }
                }
                if (row["SignatureTimes"] != null && row["SignatureTimes"].ToString() != "")
                {
                    // long.Parse throws on non-numeric text; a NULL or empty value is skipped, so
                    // SignatureTimes keeps the model's default.
                    model.SignatureTimes = long.Parse(row["SignatureTimes"].ToString());
                }
                if (row["AlarmStatus"] != null)
                {
                    model.AlarmStatus = row["AlarmStatus"].ToString();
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
            sbSql.Append("select RecordNameID,SerialNum,TripNum,RecordName,DESCS,LogStartTime,CreateTime,SignatureTimes,AlarmStatus ");
            sbSql.Append(" FROM HistoryRecordData ");
            // strWhere must not be null because Trim is called on it; a blank string means no
            // filter.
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
            sbSql.Append("select count(1) FROM HistoryRecordData ");
            if (strWhere.Trim() != "")
            {
                sbSql.Append(" where " + strWhere);
            }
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
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // Only the first ordering column gets the T. prefix, and the filter below sits
                // inside the numbered subquery, so row numbers count matching records only.
                sbSql.Append("order by T." + orderby);
            }
            else
            {
                sbSql.Append("order by T.RecordNameID desc");
            }
            sbSql.Append(")AS Row, T.*  from HistoryRecordData T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                sbSql.Append(" WHERE " + strWhere);
            }
            sbSql.Append(" ) TT");
            // Inclusive, 1-based bounds: startIndex 1 and endIndex 20 return the first twenty
            // matching records in the chosen order.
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
