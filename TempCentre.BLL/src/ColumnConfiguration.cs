/*
 * Business-layer front for custom column configuration records, built like the other record
 * classes here: each call forwards to one data-layer object, and GetModelList and DataTableToList
 * convert the first table of a query result into models. GetModel takes a user ID rather than a
 * configuration ID as its key.
 */
using System.Data;
using System.Collections.Generic;
using TempCentre.Model;

namespace TempCentre.BLL
{
    /// <summary>
    /// 自定义列配置
    /// </summary>
    public class ColumnConfiguration
    {
        /// <summary>
        /// Single data-layer instance used by every method, including the per-row conversion in
        /// DataTableToList.
        /// </summary>
        private readonly TempCentre.DAL.ColumnConfiguration dal = new TempCentre.DAL.ColumnConfiguration();
        public ColumnConfiguration()
        { }
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ColumnConfigurationID)
		{
			return dal.Exists(ColumnConfigurationID);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(TempCentre.Model.ColumnConfiguration model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(TempCentre.Model.ColumnConfiguration model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ColumnConfigurationID)
		{
			
			return dal.Delete(ColumnConfigurationID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string ColumnConfigurationIDlist )
		{
			return dal.DeleteList(ColumnConfigurationIDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public TempCentre.Model.ColumnConfiguration GetModel(string UserID)
		{
			
			// The data layer looks the row up by its UserID column.
			return dal.GetModel(UserID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        /// <summary>
        /// 将集合转换为一个配置集合的泛型
        /// </summary>
        public List<TempCentre.Model.ColumnConfiguration> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Reads only Tables[0] of the result; a query returning several tables contributes
            // only its first.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DT转化成泛型队列
        /// </summary>
        public List<TempCentre.Model.ColumnConfiguration> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.ColumnConfiguration> modelList = new List<TempCentre.Model.ColumnConfiguration>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.ColumnConfiguration model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // A row the data layer cannot map comes back as null and is left out, so the
                    // list may hold fewer items than the table has rows; no rows gives an empty
                    // list.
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
			// Same as GetList with an empty filter string; the data layer decides what an empty
			// filter selects.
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
			// All four arguments are forwarded unchanged; the range semantics of startIndex and
			// endIndex belong to the data layer.
			return dal.GetListByPage(strWhere,orderby, startIndex, endIndex);
		}

		
		#endregion  BasicMethod
		
    }
}
