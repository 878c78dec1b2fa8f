/*
 * Business-layer front for alarm-configuration records: every method forwards to a single
 * data-layer object, and the list helpers turn the first table of a query result into
 * alarm-configuration models. Filter, order and paging arguments pass through unchanged, so their
 * syntax and meaning are set by the data layer.
 */
using System.Data;
using System.Collections.Generic;
using TempCentre.Model;

namespace TempCentre.BLL
{
    /// <summary>
    /// 报警配置
    /// </summary>
    public class AlarmConfig
    {
        /// <summary>
        /// Created once per instance and shared by every method here, including the row conversion
        /// inside DataTableToList.
        /// </summary>
        private readonly TempCentre.DAL.AlarmConfig dal = new TempCentre.DAL.AlarmConfig();
        public AlarmConfig()
        {}
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string AlarmConfigID)
		{
			return dal.Exists(AlarmConfigID);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(TempCentre.Model.AlarmConfig model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(TempCentre.Model.AlarmConfig model)
		{
            
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string AlarmConfigID)
		{
			
			return dal.Delete(AlarmConfigID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string AlarmConfigIDlist )
		{
			return dal.DeleteList(AlarmConfigIDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public TempCentre.Model.AlarmConfig GetModel(string AlarmConfigID)
		{
			
			return dal.GetModel(AlarmConfigID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        /// <summary>
        /// 将集合转换为一个报警集合的泛型
        /// </summary>
        public List<TempCentre.Model.AlarmConfig> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the returned DataSet is converted; any further tables are
            // ignored.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DT转化成泛型队列
        /// </summary>
        public List<TempCentre.Model.AlarmConfig> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.AlarmConfig> modelList = new List<TempCentre.Model.AlarmConfig>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.AlarmConfig model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows the data layer turns into null are skipped, so the list can be shorter
                    // than the table; an empty table gives an empty list, never null.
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
			// Delegates to GetList with an empty filter; which rows that selects is decided by the
			// data layer.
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
			// startIndex and endIndex reach the data layer unchecked, so whether they are
			// inclusive and where counting starts is defined there.
			return dal.GetListByPage(strWhere,orderby, startIndex, endIndex);
		}

		
		#endregion  BasicMethod
		
    }
}
