/*
 * Business-layer wrapper over the data-access PointInfo. Most methods forward straight to it, and
 * the list methods turn the first DataTable of a query into models, dropping rows that map to
 * null. GetModel by SN and Tn builds its own filter string and returns the first match or null.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace TempCentre.BLL
{
	/// <summary>
	/// 温度点 业务逻辑
	/// </summary>
	public class PointInfo
	{
		/// <summary>
		/// The single data-access object used by every method of this instance.
		/// </summary>
		private readonly TempCentre.DAL.PointInfo dal=new TempCentre.DAL.PointInfo();
		public PointInfo()
		{}

		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string PointInfoID)
		{
			return dal.Exists(PointInfoID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(TempCentre.Model.PointInfo model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(TempCentre.Model.PointInfo model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string PointInfoID)
		{
			
			return dal.Delete(PointInfoID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string PointInfoIDlist )
		{
			return dal.DeleteList(PointInfoIDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public TempCentre.Model.PointInfo GetModel(string PointInfoID)
		{
			
			return dal.GetModel(PointInfoID);
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.PointInfo GetModel(string SN,string Tn)
        {
            // Each single quote in SN and Tn is doubled so the value stays inside its quoted SQL
            // literal, and a null becomes an empty string. For example, O'B becomes O''B.
            List<TempCentre.Model.PointInfo> data
                = this.GetModelList(string.Format(" SN='{0}' and Tn='{1}'", (SN ?? string.Empty).Replace("'", "''"), (Tn ?? string.Empty).Replace("'", "''")));
            // An empty result gives null rather than an exception.
            if (data == null || data.Count == 0)
                return null;

            // When several rows match, the first in the order GetList returns them is used; no
            // ordering is applied here.
            return data[0];
        }


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TempCentre.Model.PointInfo> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<TempCentre.Model.PointInfo> DataTableToList(DataTable dt)
		{
			List<TempCentre.Model.PointInfo> modelList = new List<TempCentre.Model.PointInfo>();
			int rowsCount = dt.Rows.Count; 
            if (rowsCount > 0)
			{
				TempCentre.Model.PointInfo model;
				for (int n = 0; n < rowsCount; n++)
				{
					// A null from DataRowToModel is dropped, so n rows can yield fewer than n
					// models. An empty table yields an empty list.
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得所有数据列表-微软方法
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 获得记录总数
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
			return dal.GetListByPage(strWhere,orderby,startIndex,endIndex);
		}
		#endregion  BasicMethod
	}
}
