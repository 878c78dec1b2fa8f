/*
 * Saves and loads one profile row per user in the SQLite UserProfile table, holding a logo image,
 * text and format settings, and a set of flags. Add and Update bind thirty values by array
 * position through SQLiteHelper. Seven bool flags are turned into 1 or 0, while IsGlobal is
 * written as the integer it already is. Rows are keyed by UserProfileID for Update, but GetModel
 * finds a profile by UserID. DataRowToModel reverses the flag encoding and leaves the model's
 * defaults for any NULL or empty column. No method uses a transaction, and the class keeps no
 * state.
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
    /// 用户配置数据访问
    /// </summary>
    public class UserProfile
    {
        public UserProfile()
        { }
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.UserProfile model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into UserProfile(");
            sbSql.Append("UserProfileID,UserID,Logo,ContactInfo,IsReportTitle,DefaultPath,IsGlobal,IsShowHeader,TempUnit,Sensor1CurveRGB,Sensor1CurveLinear,Sensor2CurveRGB,Sensor2CurveLinear,Sensor1AlarmLineRGB,Sensor1AlarmLineLinear,Sensor2AlarmLineRGB,Sensor2AlarmLineLinear,Sensor1IdealRangeRGB,Sensor2IdealRangeRGB,IsShowAlarmLimit,IsShowAlarmLimitLabel,IsShowMark,IsFillIdealRange,DateTimeFormator,IsDatalist,symbol,Remark,DefaultLanguage,DefaultTimeZone,DefaultPdfDateFormat)");
            sbSql.Append(" values (");
            sbSql.Append("@UserProfileID,@UserID,@Logo,@ContactInfo,@IsReportTitle,@DefaultPath,@IsGlobal,@IsShowHeader,@TempUnit,@Sensor1CurveRGB,@Sensor1CurveLinear,@Sensor2CurveRGB,@Sensor2CurveLinear,@Sensor1AlarmLineRGB,@Sensor1AlarmLineLinear,@Sensor2AlarmLineRGB,@Sensor2AlarmLineLinear,@Sensor1IdealRangeRGB,@Sensor2IdealRangeRGB,@IsShowAlarmLimit,@IsShowAlarmLimitLabel,@IsShowMark,@IsFillIdealRange,@DateTimeFormator,@IsDatalist,@symbol,@Remark,@DefaultLanguage,@DefaultTimeZone,@DefaultPdfDateFormat)");
            // Thirty values are bound by array index, so the placeholder list, this array and the
            // parameters[i] assignments must keep the same order, or a value lands in the wrong
            // column. UserProfileID is first here but last in Update.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserProfileID", DbType.String),
					new SQLiteParameter("@UserID", DbType.String),
					new SQLiteParameter("@Logo", DbType.Binary),
					new SQLiteParameter("@ContactInfo", DbType.String),
					new SQLiteParameter("@IsReportTitle", DbType.Int32,4),
					new SQLiteParameter("@DefaultPath", DbType.String),
					new SQLiteParameter("@IsGlobal", DbType.Int32,4),
					new SQLiteParameter("@IsShowHeader", DbType.Int32,4),
					new SQLiteParameter("@TempUnit", DbType.String),
					new SQLiteParameter("@Sensor1CurveRGB", DbType.String),
					new SQLiteParameter("@Sensor1CurveLinear", DbType.String),
					new SQLiteParameter("@Sensor2CurveRGB", DbType.String),
					new SQLiteParameter("@Sensor2CurveLinear", DbType.String),
					new SQLiteParameter("@Sensor1AlarmLineRGB", DbType.String),
					new SQLiteParameter("@Sensor1AlarmLineLinear", DbType.String),
					new SQLiteParameter("@Sensor2AlarmLineRGB", DbType.String),
					new SQLiteParameter("@Sensor2AlarmLineLinear", DbType.String),
					new SQLiteParameter("@Sensor1IdealRangeRGB", DbType.String),
					new SQLiteParameter("@Sensor2IdealRangeRGB", DbType.String),
					new SQLiteParameter("@IsShowAlarmLimit", DbType.Int32,4),
					new SQLiteParameter("@IsShowAlarmLimitLabel", DbType.Int32,4),
					new SQLiteParameter("@IsShowMark", DbType.Int32,4),
					new SQLiteParameter("@IsFillIdealRange", DbType.Int32,4),
					new SQLiteParameter("@DateTimeFormator", DbType.String),
					new SQLiteParameter("@IsDatalist", DbType.Int32,4),
					new SQLiteParameter("@symbol", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@DefaultLanguage", DbType.String),
					new SQLiteParameter("@DefaultTimeZone", DbType.String),
					new SQLiteParameter("@DefaultPdfDateFormat", DbType.String)};
            parameters[0].Value = model.UserProfileID;
            parameters[1].Value = model.UserID;
            // Logo goes in as bytes, and DataRowToModel casts the stored blob back to byte[].
            parameters[2].Value = model.Logo;
            parameters[3].Value = model.ContactInfo;
            // Each bool flag is written as 1 or 0. For example, IsReportTitle true is stored as 1
            // and read back as true by DataRowToModel.
            parameters[4].Value = model.IsReportTitle ? 1 : 0;
            parameters[5].Value = model.DefaultPath;
            // IsGlobal is an integer in the model and is written unchanged, not reduced to 1 or 0,
            // so a value such as 2 round-trips through int.Parse on reading.
            parameters[6].Value = model.IsGlobal;
            parameters[7].Value = model.IsShowHeader ? 1 : 0;
            parameters[8].Value = model.TempUnit;
            // The sensor colour and line settings are plain strings, written as they stand with no
            // format check.
            parameters[9].Value = model.Sensor1CurveRGB;
            parameters[10].Value = model.Sensor1CurveLinear;
            parameters[11].Value = model.Sensor2CurveRGB;
            parameters[12].Value = model.Sensor2CurveLinear;
            parameters[13].Value = model.Sensor1AlarmLineRGB;
            parameters[14].Value = model.Sensor1AlarmLineLinear;
            parameters[15].Value = model.Sensor2AlarmLineRGB;
            parameters[16].Value = model.Sensor2AlarmLineLinear;
            parameters[17].Value = model.Sensor1IdealRangeRGB;
            parameters[18].Value = model.Sensor2IdealRangeRGB;
            parameters[19].Value = model.IsShowAlarmLimit ? 1 : 0;
            parameters[20].Value = model.IsShowAlarmLimitLabel ? 1 : 0;
            parameters[21].Value = model.IsShowMark ? 1 : 0;
            parameters[22].Value = model.IsFillIdealRange ? 1 : 0;
            parameters[23].Value = model.DateTimeFormator;
            parameters[24].Value = model.IsDatalist ? 1 : 0;
            parameters[25].Value = model.symbol;
            parameters[26].Value = model.Remark;
            parameters[27].Value = model.DefaultLanguage;
            parameters[28].Value = model.DefaultTimeZone;
            parameters[29].Value = model.DefaultPdfDateFormat;

            // True when the profile row was inserted, false when no row was affected.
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
        public bool Update(TempCentre.Model.UserProfile model)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update UserProfile set ");
            // UserID is among the overwritten columns, so saving a model moves the profile to
            // whatever user its UserID names; only UserProfileID locates the row.
            sbSql.Append("UserID=@UserID,");
            sbSql.Append("Logo=@Logo,");
            sbSql.Append("ContactInfo=@ContactInfo,");
            sbSql.Append("IsReportTitle=@IsReportTitle,");
            sbSql.Append("DefaultPath=@DefaultPath,");
            sbSql.Append("IsGlobal=@IsGlobal,");
            sbSql.Append("IsShowHeader=@IsShowHeader,");
            sbSql.Append("TempUnit=@TempUnit,");
            sbSql.Append("Sensor1CurveRGB=@Sensor1CurveRGB,");
            sbSql.Append("Sensor1CurveLinear=@Sensor1CurveLinear,");
            sbSql.Append("Sensor2CurveRGB=@Sensor2CurveRGB,");
            sbSql.Append("Sensor2CurveLinear=@Sensor2CurveLinear,");
            sbSql.Append("Sensor1AlarmLineRGB=@Sensor1AlarmLineRGB,");
            sbSql.Append("Sensor1AlarmLineLinear=@Sensor1AlarmLineLinear,");
            sbSql.Append("Sensor2AlarmLineRGB=@Sensor2AlarmLineRGB,");
            sbSql.Append("Sensor2AlarmLineLinear=@Sensor2AlarmLineLinear,");
            sbSql.Append("Sensor1IdealRangeRGB=@Sensor1IdealRangeRGB,");
            sbSql.Append("Sensor2IdealRangeRGB=@Sensor2IdealRangeRGB,");
            sbSql.Append("IsShowAlarmLimit=@IsShowAlarmLimit,");
            sbSql.Append("IsShowAlarmLimitLabel=@IsShowAlarmLimitLabel,");
            sbSql.Append("IsShowMark=@IsShowMark,");
            sbSql.Append("IsFillIdealRange=@IsFillIdealRange,");
            sbSql.Append("DateTimeFormator=@DateTimeFormator,");
            sbSql.Append("IsDatalist=@IsDatalist,");
            sbSql.Append("symbol=@symbol,");
            sbSql.Append("Remark=@Remark,");
            sbSql.Append("DefaultLanguage=@DefaultLanguage,");
            sbSql.Append("DefaultTimeZone=@DefaultTimeZone,");
            sbSql.Append("DefaultPdfDateFormat=@DefaultPdfDateFormat");
            sbSql.Append(" where UserProfileID=@UserProfileID ");
            // UserProfileID comes last here, so each column's index below is one lower than in
            // Add. Keep this array, the set list and the assignments aligned.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserID", DbType.String),
					new SQLiteParameter("@Logo", DbType.Binary),
					new SQLiteParameter("@ContactInfo", DbType.String),
					new SQLiteParameter("@IsReportTitle", DbType.Int32,4),
					new SQLiteParameter("@DefaultPath", DbType.String),
					new SQLiteParameter("@IsGlobal", DbType.Int32,4),
					new SQLiteParameter("@IsShowHeader", DbType.Int32,4),
					new SQLiteParameter("@TempUnit", DbType.String),
					new SQLiteParameter("@Sensor1CurveRGB", DbType.String),
					new SQLiteParameter("@Sensor1CurveLinear", DbType.String),
					new SQLiteParameter("@Sensor2CurveRGB", DbType.String),
					new SQLiteParameter("@Sensor2CurveLinear", DbType.String),
					new SQLiteParameter("@Sensor1AlarmLineRGB", DbType.String),
					new SQLiteParameter("@Sensor1AlarmLineLinear", DbType.String),
					new SQLiteParameter("@Sensor2AlarmLineRGB", DbType.String),
					new SQLiteParameter("@Sensor2AlarmLineLinear", DbType.String),
					new SQLiteParameter("@Sensor1IdealRangeRGB", DbType.String),
					new SQLiteParameter("@Sensor2IdealRangeRGB", DbType.String),
					new SQLiteParameter("@IsShowAlarmLimit", DbType.Int32,4),
					new SQLiteParameter("@IsShowAlarmLimitLabel", DbType.Int32,4),
					new SQLiteParameter("@IsShowMark", DbType.Int32,4),
					new SQLiteParameter("@IsFillIdealRange", DbType.Int32,4),
					new SQLiteParameter("@DateTimeFormator", DbType.String),
					new SQLiteParameter("@IsDatalist", DbType.Int32,4),
					new SQLiteParameter("@symbol", DbType.String),
					new SQLiteParameter("@Remark", DbType.String),
					new SQLiteParameter("@DefaultLanguage", DbType.String),
					new SQLiteParameter("@DefaultTimeZone", DbType.String),
					new SQLiteParameter("@DefaultPdfDateFormat", DbType.String),
					new SQLiteParameter("@UserProfileID", DbType.String)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.Logo;
            parameters[2].Value = model.ContactInfo;
            parameters[3].Value = model.IsReportTitle ? 1 : 0;
            parameters[4].Value = model.DefaultPath;
            parameters[5].Value = model.IsGlobal;
            parameters[6].Value = model.IsShowHeader ? 1 : 0;
            parameters[7].Value = model.TempUnit;
            parameters[8].Value = model.Sensor1CurveRGB;
            parameters[9].Value = model.Sensor1CurveLinear;
            parameters[10].Value = model.Sensor2CurveRGB;
            parameters[11].Value = model.Sensor2CurveLinear;
            parameters[12].Value = model.Sensor1AlarmLineRGB;
            parameters[13].Value = model.Sensor1AlarmLineLinear;
            parameters[14].Value = model.Sensor2AlarmLineRGB;
            parameters[15].Value = model.Sensor2AlarmLineLinear;
            parameters[16].Value = model.Sensor1IdealRangeRGB;
            parameters[17].Value = model.Sensor2IdealRangeRGB;
            parameters[18].Value = model.IsShowAlarmLimit ? 1 : 0;
            parameters[19].Value = model.IsShowAlarmLimitLabel ? 1 : 0;
            parameters[20].Value = model.IsShowMark ? 1 : 0;
            parameters[21].Value = model.IsFillIdealRange ? 1 : 0;
            parameters[22].Value = model.DateTimeFormator;
            parameters[23].Value = model.IsDatalist ? 1 : 0;
            parameters[24].Value = model.symbol;
            parameters[25].Value = model.Remark;
            parameters[26].Value = model.DefaultLanguage;
            parameters[27].Value = model.DefaultTimeZone;
            parameters[28].Value = model.DefaultPdfDateFormat;
            // The key comes from the model, so a model read through GetModel keeps its row's
            // UserProfileID and updates that same row.
            parameters[29].Value = model.UserProfileID;

            // False means no profile with this UserProfileID exists. Nothing is inserted, so a new
            // profile has to go through Add.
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
        /// 得到某用户的配置
        /// </summary>
        /// <param name="userId">用户ID (UserInfo.Userid)，不是记录主键</param>
        /// <returns>该用户的配置；没有则返回 null</returns>
        public TempCentre.Model.UserProfile GetModel(string userId)
        {
            StringBuilder sbSql = new StringBuilder();
            // The select names all thirty columns that DataRowToModel reads by name. Column order
            // does not matter to the mapping, but every name read there must appear here, or the
            // row indexer throws.
            sbSql.Append("select UserProfileID,UserID,Logo,ContactInfo,IsReportTitle,DefaultPath,IsGlobal,IsShowHeader,TempUnit,Sensor1CurveRGB,Sensor1CurveLinear,Sensor2CurveRGB,Sensor2CurveLinear,Sensor1AlarmLineRGB,Sensor1AlarmLineLinear,Sensor2AlarmLineRGB,Sensor2AlarmLineLinear,Sensor1IdealRangeRGB,Sensor2IdealRangeRGB,IsShowAlarmLimit,IsShowAlarmLimitLabel,IsShowMark,IsFillIdealRange,DateTimeFormator,IsDatalist,symbol,Remark,DefaultLanguage,DefaultTimeZone,DefaultPdfDateFormat from UserProfile ");
            // Filters on UserID, not on the UserProfileID key that Update uses. If a user has
            // several profile rows, the first one returned is used.
            sbSql.Append(" where UserID=@UserID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UserID", DbType.String)			};
            parameters[0].Value = userId;

            DataSet ds = SQLiteHelper.ExecuteDataSet(sbSql.ToString(), parameters);
            // Only Tables[0] and its first row are read; no row for the user gives null.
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
        /// 得到一个对象实体；空值的列保留模型的默认值
        /// </summary>
        public TempCentre.Model.UserProfile DataRowToModel(DataRow row)
        {
            // Each field starts at the model's default and is overwritten only from a non-empty
            // column, so NULL and empty text both keep the default. The ReportEditor and UserInfo
            // mappings differ here: they turn a NULL text column into an empty string.
            TempCentre.Model.UserProfile model = new TempCentre.Model.UserProfile();
            if (row != null)
            {
                // SQL NULL comes back as DBNull, whose text is empty, so one check skips both NULL
                // and empty text.
                if (row["UserProfileID"] != null && row["UserProfileID"].ToString() != "")
                {
                    model.UserProfileID = row["UserProfileID"].ToString();
                }
                // An empty UserID is skipped as well, so such a row yields the model's default
                // UserID.
                if (row["UserID"] != null && row["UserID"].ToString() != "")
                {
                    model.UserID = row["UserID"].ToString();
                }
                if (row["Logo"] != null && row["Logo"].ToString() != "")
                {
                    // A byte array's text is its type name, never empty, so only NULL is skipped;
                    // the cast then requires the column to hold bytes.
                    model.Logo = (byte[])row["Logo"];
                }
                if (row["ContactInfo"] != null && row["ContactInfo"].ToString() != "")
                {
                    model.ContactInfo = row["ContactInfo"].ToString();
                }
                if (row["IsReportTitle"] != null && row["IsReportTitle"].ToString() != "")
                {
                    // 1, or true in any letter case, gives true; 0 or any other text gives false,
                    // matching the 1 or 0 written by Add and Update.
                    model.IsReportTitle = row["IsReportTitle"].ToString() == "1" || row["IsReportTitle"].ToString().ToLower() == "true";
                }
                if (row["DefaultPath"] != null && row["DefaultPath"].ToString() != "")
                {
                    model.DefaultPath = row["DefaultPath"].ToString();
                }
                if (row["IsGlobal"] != null && row["IsGlobal"].ToString() != "")
                {
                    // int.Parse reads the stored integer's text, e.g. "2" gives 2; non-numeric
                    // text throws FormatException.
                    model.IsGlobal = int.Parse(row["IsGlobal"].ToString());
                }
                if (row["IsShowHeader"] != null && row["IsShowHeader"].ToString() != "")
                {
                    model.IsShowHeader = row["IsShowHeader"].ToString() == "1" || row["IsShowHeader"].ToString().ToLower() == "true";
                }
                if (row["TempUnit"] != null && row["TempUnit"].ToString() != "")
                {
                    model.TempUnit = row["TempUnit"].ToString();
                }
                // The sensor colour and line strings come back as written by Add or Update; an
                // empty stored string is treated like NULL and keeps the default.
                if (row["Sensor1CurveRGB"] != null && row["Sensor1CurveRGB"].ToString() != "")
                {
                    model.Sensor1CurveRGB = row["Sensor1CurveRGB"].ToString();
                }
                if (row["Sensor1CurveLinear"] != null && row["Sensor1CurveLinear"].ToString() != "")
                {
                    model.Sensor1CurveLinear = row["Sensor1CurveLinear"].ToString();
                }
                if (row["Sensor2CurveRGB"] != null && row["Sensor2CurveRGB"].ToString() != "")
                {
                    model.Sensor2CurveRGB = row["Sensor2CurveRGB"].ToString();
                }
                if (row["Sensor2CurveLinear"] != null && row["Sensor2CurveLinear"].ToString() != "")
                {
                    model.Sensor2CurveLinear = row["Sensor2CurveLinear"].ToString();
                }
                if (row["Sensor1AlarmLineRGB"] != null && row["Sensor1AlarmLineRGB"].ToString() != "")
                {
                    model.Sensor1AlarmLineRGB = row["Sensor1AlarmLineRGB"].ToString();
                }
                if (row["Sensor1AlarmLineLinear"] != null && row["Sensor1AlarmLineLinear"].ToString() != "")
                {
                    model.Sensor1AlarmLineLinear = row["Sensor1AlarmLineLinear"].ToString();
                }
                if (row["Sensor2AlarmLineRGB"] != null && row["Sensor2AlarmLineRGB"].ToString() != "")
                {
                    model.Sensor2AlarmLineRGB = row["Sensor2AlarmLineRGB"].ToString();
                }
                if (row["Sensor2AlarmLineLinear"] != null && row["Sensor2AlarmLineLinear"].ToString() != "")
                {
                    model.Sensor2AlarmLineLinear = row["Sensor2AlarmLineLinear"].ToString();
                }
                if (row["Sensor1IdealRangeRGB"] != null && row["Sensor1IdealRangeRGB"].ToString() != "")
                {
                    model.Sensor1IdealRangeRGB = row["Sensor1IdealRangeRGB"].ToString();
                }
                if (row["Sensor2IdealRangeRGB"] != null && row["Sensor2IdealRangeRGB"].ToString() != "")
                {
                    model.Sensor2IdealRangeRGB = row["Sensor2IdealRangeRGB"].ToString();
                }
                if (row["IsShowAlarmLimit"] != null && row["IsShowAlarmLimit"].ToString() != "")
                {
                    // The same 1-or-true rule applies to the remaining flags; a NULL flag keeps
                    // the model's default rather than becoming false.
                    model.IsShowAlarmLimit = row["IsShowAlarmLimit"].ToString() == "1" || row["IsShowAlarmLimit"].ToString().ToLower() == "true";
                }
                if (row["IsShowAlarmLimitLabel"] != null && row["IsShowAlarmLimitLabel"].ToString() != "")
                {
                    model.IsShowAlarmLimitLabel = row["IsShowAlarmLimitLabel"].ToString() == "1" || row["IsShowAlarmLimitLabel"].ToString().ToLower() == "true";
                }
                if (row["IsShowMark"] != null && row["IsShowMark"].ToString() != "")
                {
                    model.IsShowMark = row["IsShowMark"].ToString() == "1" || row["IsShowMark"].ToString().ToLower() == "true";
                }
                if (row["IsFillIdealRange"] != null && row["IsFillIdealRange"].ToString() != "")
                {
                    model.IsFillIdealRange = row["IsFillIdealRange"].ToString() == "1" || row["IsFillIdealRange"].ToString().ToLower() == "true";
                }
                if (row["DateTimeFormator"] != null && row["DateTimeFormator"].ToString() != "")
                {
                    model.DateTimeFormator = row["DateTimeFormator"].ToString();
                }
                if (row["IsDatalist"] != null && row["IsDatalist"].ToString() != "")
                {
                    model.IsDatalist = row["IsDatalist"].ToString() == "1" || row["IsDatalist"].ToString().ToLower() == "true";
                }
                if (row["symbol"] != null && row["symbol"].ToString() != "")
                {
                    model.symbol = row["symbol"].ToString();
                }
                if (row["Remark"] != null && row["Remark"].ToString() != "")
                {
                    model.Remark = row["Remark"].ToString();
                }
                if (row["DefaultLanguage"] != null && row["DefaultLanguage"].ToString() != "")
                {
                    // Language, time zone and date format strings are returned as stored; an empty
                    // value leaves the model's default in place.
                    model.DefaultLanguage = row["DefaultLanguage"].ToString();
                }
                if (row["DefaultTimeZone"] != null && row["DefaultTimeZone"].ToString() != "")
                {
                    model.DefaultTimeZone = row["DefaultTimeZone"].ToString();
                }
                // Each column in the select list needs its own block in this method, or its value
                // is fetched but never reaches the model.
                if (row["DefaultPdfDateFormat"] != null && row["DefaultPdfDateFormat"].ToString() != "")
                {
                    model.DefaultPdfDateFormat = row["DefaultPdfDateFormat"].ToString();
                }
            }

            return model;
        }
        #endregion  BasicMethod
    }
}
