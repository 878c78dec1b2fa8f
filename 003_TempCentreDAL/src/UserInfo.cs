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
    /// 用户信息数据访问
    /// </summary>
    public class UserInfo
    {
        public UserInfo()
        { }
        #region  BasicMethod
        /// <summary>
        /// 是否存在该用户
        /// </summary>
        public bool Exists(string Userid)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(1) from UserInfo");
            sbSql.Append(" where Userid=@Userid ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@Userid", DbType.String)			};
            parameters[0].Value = Userid;

            return SQLiteHelper.Exists(sbSql.ToString(), parameters);
        }
        #endregion  BasicMethod
    }
}
