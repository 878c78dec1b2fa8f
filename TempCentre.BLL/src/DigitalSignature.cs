/*
 * Handles signature records tied to a recording by SN and TN. Add runs its insert inside its own
 * SQLite transaction and reports failure as false, while the other writes and the reads forward
 * directly to one data-layer object. GetModelViewList turns models into display rows and gives
 * each one an image path that depends on whether the signing user's ID is still found in the user
 * table.
 */
using System.Data;
using System.Collections.Generic;
using TempCentre.Model;

namespace TempCentre.BLL
{
    /// <summary>
    /// 日志签名
    /// </summary>
    public class DigitalSignature
    {
        /// <summary>
        /// Shared data-layer object; Add passes its own transaction to it, and the other methods
        /// call it without one.
        /// </summary>
        private readonly TempCentre.DAL.DigitalSignature dal = new TempCentre.DAL.DigitalSignature();
        public DigitalSignature()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string SignatureID)
        {
            return dal.Exists(SignatureID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(TempCentre.Model.DigitalSignature model)
        {
            // A fresh connection and transaction per call, so one signature is committed or rolled
            // back on its own.
            using (System.Data.SQLite.SQLiteConnection conn = TempSenCommon.SQLiteHelper.CreateConn())
            {
                conn.Open();
                System.Data.SQLite.SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    dal.Add(model, tran);  //操作数据库
                    tran.Commit();
                }
                catch
                {
                    // Failures are swallowed after the rollback; callers see only false.
                    tran.Rollback();
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(TempCentre.Model.DigitalSignature model)
        {
            
            // Unlike Add, this is a direct data-layer call with no transaction opened here, and it
            // returns the data layer's result.
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string SignatureID)
        {
            
            return dal.Delete(SignatureID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string SignatureIDlist)
        {
            return dal.DeleteList(SignatureIDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.DigitalSignature GetModel(string SignatureID)
        {

            return dal.GetModel(SignatureID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 将集合转换为一个签名集合的泛型
        /// </summary>
        public List<TempCentre.Model.DigitalSignature> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table is converted.
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 创建与集合匹配的用于界面表格的可视化列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public List<DigitalSignatureView> GetModelViewList(string strWhere)
        {
            // Chains filter to models to view rows; the view step checks the user table once per
            // signature.
            List<TempCentre.Model.DigitalSignature> Dataitem = GetModelList(strWhere);
            return GetModelViewList(Dataitem);
        }

        /// <summary>
        /// 创建与集合匹配的用于界面表格的可视化列表
        /// </summary>
        /// <param name="Signaturelist"></param>
        /// <returns></returns>
        public List<DigitalSignatureView> GetModelViewList(List<TempCentre.Model.DigitalSignature> Signaturelist)
        {
            List<DigitalSignatureView> ResList = new List<DigitalSignatureView>();
            // Signaturelist must not be null; an empty list gives an empty result.
            int rowCount = Signaturelist.Count;
            if (rowCount > 0)
            {
                // One UserInfo object serves every existence check in the loop, with one Exists
                // call per signature.
                UserInfo userInfoDal = new UserInfo();
                DigitalSignatureView viewModel = null;
                foreach (TempCentre.Model.DigitalSignature item in Signaturelist)
                {
                    // Fields are copied one by one, so a field added to the signature model shows
                    // up in the view only if it is also copied here.
                    viewModel = new DigitalSignatureView();
                    viewModel.FullName = item.FullName;
                    viewModel.MeaningDesc = item.MeaningDesc;
                    viewModel.MsgStatus = item.MsgStatus;
                    viewModel.Remark = item.Remark;
                    viewModel.SignatureID = item.SignatureID;
                    viewModel.SignTime = item.SignTime;
                    viewModel.SN = item.SN;
                    viewModel.TN = item.TN;
                    viewModel.UserID = item.UserID;
                    viewModel.UserName = item.UserName;
                    // A UserID that UserInfo.Exists still finds gets the right.png icon; any other
                    // UserID gets bang.png.
                    if (userInfoDal.Exists(item.UserID))
                    {
                        viewModel.Image = "/Images/right.png";
                    }
                    else
                    {
                        viewModel.Image = "/Images/bang.png";
                    }
                    ResList.Add(viewModel);
                }
            }
            return ResList;
        }
        /// <summary>
        /// 将DT转化成泛型队列
        /// </summary>
        public List<TempCentre.Model.DigitalSignature> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.DigitalSignature> modelList = new List<TempCentre.Model.DigitalSignature>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.DigitalSignature model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Null conversions are skipped, so the count may be lower than the row count.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // GetList with an empty filter; the data layer decides what that selects.
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // Paging arguments are forwarded unchanged to the data layer.
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }


        #endregion  BasicMethod

    }
}
