/*
 * Adds, updates and reads the security policy through the data layer. Add also writes an audit row
 * for each policy setting it sets, inside the caller's transaction.
 */
using System.Data.Common;
using TempSenCommon;
using System.Data.SQLite;
namespace TempCentre.BLL
{
	/// <summary>
	/// Policy
	/// </summary>
	public class Policy
	{
        private readonly TempCentre.DAL.Policy dal = new TempCentre.DAL.Policy();
        public Policy()
        {
        }

        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.Policy model, string currentUserAccount, DbTransaction tran = null)
        {
            OperationLog Logbll = new OperationLog();

            // The policy insert runs first. Audit rows are written only when it reports success,
            // and they use the same transaction.
            bool ret = dal.Add(model, tran);
            if (ret) 
            {
                // A zero value is treated as unset and is not logged. The old value is shown as
                // N/A because no earlier policy is read; for example, InactivityTime 15 gives
                // Force logout inactive time: Old N/A, new “15 minutes”.
                if (model.InactivityTime != 0)
                {
                    string detail = string.Format("Force logout inactive time: Old {0}, new “{1} minutes”","N/A" ,model.InactivityTime);
                    Logbll.InsertChangeSecurityPoliciesLog(currentUserAccount,detail,tran);
                }

                if (model.LockedTimes != 0)
                {
                    string detail = string.Format("Failed login attempts restriction: Old {0}, new “{1}”","N/A", model.LockedTimes);
                    Logbll.InsertChangeSecurityPoliciesLog(currentUserAccount, detail, tran);
                }
                
                if (model.PwdExpiredDay != 0)
                {
                    string detail = string.Format("Password validity: Old {0}, new “{1} days”","N/A", model.PwdExpiredDay);
                    Logbll.InsertChangeSecurityPoliciesLog(currentUserAccount, detail, tran);
                }
            }

            return ret;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.Policy model)
        {
            return dal.Update(model);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.Policy GetModel()
        {
            return dal.GetModel();
        }
        #endregion  BasicMethod
	}
}
