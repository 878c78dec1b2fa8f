/*
 * Manages device records, each of which anchors a stored recording identified by serial number and
 * trip number. The multi-table operations open their own SQLite connection and transaction, pass
 * the transaction to several data-layer objects in a fixed order, and then either commit every
 * write or roll back and return false. Lookups build filter text from serial and trip numbers,
 * doubling single quotes with EscapeSql, and run it through GetModelList. The numbering helpers
 * scan stored trip numbers for "_X" and "(n)" suffixes to find the next number to use.
 */
using System;
using System.Data;
using System.Collections.Generic;
using TempCentre.Model;
using System.Data.SQLite;
using TempSenCommon;

namespace TempCentre.BLL
{
	/// <summary>
	/// 设备信息
	/// </summary>
	public class Device
	{
		/// <summary>
		/// Data-layer object for the device table; the multi-table methods create separate objects
		/// for each related table.
		/// </summary>
		private readonly TempCentre.DAL.Device dal=new TempCentre.DAL.Device();
		public Device()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string ID)
		{
			return dal.Exists(ID);
		}

        /// <summary>
        /// 用于判断记录是否已经存在
        /// </summary>
        /// <param name="SN">SN</param>
        /// <param name="Tn">Tn</param>
        /// <returns></returns>
        public bool Exists(string SN, string Tn)
        {
            // Match on both keys; a serial number alone does not identify a recording.
            return dal.Exists(SN, Tn);
        }
        /// <summary>
        /// 保存记录
        /// </summary>
        /// <param name="Devicemodel">设备信息</param>
        /// <param name="AlarmConfigList">报警配置</param>
        /// <param name="DigitalSignaturelist">数字签名</param>
        /// <param name="LogConfigMode">日志配置</param>
        /// <param name="ReportEditormode">报表编辑</param>
        /// <param name="PointInfoMode">标点信息</param>
        /// <returns></returns>
        public bool SaveAddRecord(TempCentre.Model.Device Devicemodel, List<TempCentre.Model.AlarmConfig> AlarmConfigList, List<TempCentre.Model.DigitalSignature> DigitalSignaturelist, TempCentre.Model.LogConfig LogConfigMode, TempCentre.Model.ReportEditor ReportEditormode, TempCentre.Model.PointInfo PointInfoMode, List<TempCentre.Model.MarkList> marklist)
        {
            // Each related table gets its own data-layer object, and all of them write through the
            // one transaction opened below.
            TempCentre.DAL.AlarmConfig daAlarmConfig = new TempCentre.DAL.AlarmConfig();
            TempCentre.DAL.DigitalSignature daDigitalSignature = new TempCentre.DAL.DigitalSignature();
            TempCentre.DAL.LogConfig daLogConfig = new TempCentre.DAL.LogConfig();
            TempCentre.DAL.PointInfo daPointInfo = new TempCentre.DAL.PointInfo();
            TempCentre.DAL.ReportEditor daReportEditor = new TempCentre.DAL.ReportEditor();
            TempCentre.DAL.MarkList daMarkInfo = new TempCentre.DAL.MarkList();
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                // Every insert below takes this transaction, so either all of them are committed
                // together or the Rollback in the catch discards all of them.
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // Insert order is device, alarm configs, signatures, log config, point info,
                    // marks, then the report editor; an exception at any step skips Commit.
                    dal.Add(Devicemodel, tran);
                    daAlarmConfig.AddList(AlarmConfigList, tran);
                    daDigitalSignature.AddList(DigitalSignaturelist, tran);
                    daLogConfig.Add(LogConfigMode, tran);
                    daPointInfo.Add(PointInfoMode, tran);
                    daMarkInfo.AddList(marklist, tran);
                    // The report editor row is optional and is only written when a model is
                    // supplied; the other models are passed on as given.
                    if (ReportEditormode != null)
                    {
                        daReportEditor.Add(ReportEditormode, tran);
                    }
                    tran.Commit();
                }
                catch
                {
                    // The exception is not rethrown; the caller only sees false, and none of the
                    // rows are stored.
                    tran.Rollback();
                    return false;
                }
            }
            // Reached only after Commit has completed inside the try.
            return true;
        }

        /// <summary>
        /// 保存所有被修改过的信息
        /// </summary>
        /// <param name="Devicemodel">设备信息</param>
        /// <param name="AlarmConfigList">报警配置</param>
        /// <param name="DigitalSignaturelist">数字签名</param>
        /// <param name="LogConfigMode">日志配置</param>
        /// <param name="ReportEditormode">报表编辑</param>
        /// <param name="PointInfoMode">标点信息</param>
        /// <returns></returns>
        public bool SaveUpdateRecord(TempCentre.Model.Device Devicemodel, List<TempCentre.Model.AlarmConfig> AlarmConfigList, List<TempCentre.Model.DigitalSignature> DigitalSignaturelist, TempCentre.Model.LogConfig LogConfigMode, TempCentre.Model.ReportEditor ReportEditormode, TempCentre.Model.PointInfo PointInfoMode, List<TempCentre.Model.MarkList> marklist)
        { 
            // This update writes the device, alarm list, mark list, log config and point info; the
            // signature list and report editor passed in are not written here, while
            // SavaOverlapRecord also writes them.
            TempCentre.DAL.AlarmConfig daAlarmConfig = new TempCentre.DAL.AlarmConfig();
            TempCentre.DAL.DigitalSignature daDigitalSignature = new TempCentre.DAL.DigitalSignature();
            TempCentre.DAL.LogConfig daLogConfig = new TempCentre.DAL.LogConfig();
            TempCentre.DAL.OperationLog daOperationLog = new TempCentre.DAL.OperationLog();
            TempCentre.DAL.PointInfo daPointInfo = new TempCentre.DAL.PointInfo();
            TempCentre.DAL.ReportEditor daReportEditor = new TempCentre.DAL.ReportEditor();
            TempCentre.DAL.MarkList daMarkInfo = new TempCentre.DAL.MarkList();
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // Order in this transaction: device, alarm configs, marks, log config, point
                    // info; any failure rolls back all five.
                    dal.Update(Devicemodel, tran);
                    daAlarmConfig.UpdateList(AlarmConfigList, tran);
                    daMarkInfo.UpdateList(marklist, tran);
                    daLogConfig.Update(LogConfigMode, tran);
                    daPointInfo.Update(PointInfoMode, tran);
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 保存所有被修改过的信息
        /// </summary>
        /// <param name="Devicemodel">设备信息</param>
        /// <param name="AlarmConfigList">报警配置</param>
        /// <param name="DigitalSignaturelist">数字签名</param>
        /// <param name="LogConfigMode">日志配置</param>
        /// <param name="ReportEditormode">报表编辑</param>
        /// <param name="PointInfoMode">标点信息</param>
        /// <returns></returns>
        public bool SavaOverlapRecord(TempCentre.Model.Device Devicemodel, List<TempCentre.Model.AlarmConfig> AlarmConfigList, List<TempCentre.Model.DigitalSignature> DigitalSignaturelist, TempCentre.Model.LogConfig LogConfigMode, TempCentre.Model.ReportEditor ReportEditormode, TempCentre.Model.PointInfo PointInfoMode, List<TempCentre.Model.MarkList> marklist)
        {
            // Same transactional pattern as SaveUpdateRecord, but it also updates the signature
            // list and, when supplied, the report editor.
            TempCentre.DAL.AlarmConfig daAlarmConfig = new TempCentre.DAL.AlarmConfig();
            TempCentre.DAL.DigitalSignature daDigitalSignature = new TempCentre.DAL.DigitalSignature();
            TempCentre.DAL.LogConfig daLogConfig = new TempCentre.DAL.LogConfig();
            TempCentre.DAL.OperationLog daOperationLog = new TempCentre.DAL.OperationLog();
            TempCentre.DAL.PointInfo daPointInfo = new TempCentre.DAL.PointInfo();
            TempCentre.DAL.ReportEditor daReportEditor = new TempCentre.DAL.ReportEditor();
            TempCentre.DAL.MarkList daMarkInfo = new TempCentre.DAL.MarkList();
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // Update order is device, alarms, signatures, log config, point info, marks,
                    // then the optional report editor, all committed together or not at all.
                    dal.Update(Devicemodel, tran);
                    daAlarmConfig.UpdateList(AlarmConfigList, tran);
                    daDigitalSignature.UpdateList(DigitalSignaturelist, tran);
                    daLogConfig.Update(LogConfigMode, tran);
                    daPointInfo.Update(PointInfoMode, tran);
                    daMarkInfo.UpdateList(marklist, tran);
                    if (ReportEditormode != null)
                    {
                        daReportEditor.Update(ReportEditormode, tran);
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 删除相关的记录与数据
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="tn"></param>
        /// <returns></returns>
        public bool DelRecord(string sn, string tn)
        {
            TempCentre.DAL.AlarmConfig daAlarmConfig = new TempCentre.DAL.AlarmConfig();
            TempCentre.DAL.DigitalSignature daDigitalSignature = new TempCentre.DAL.DigitalSignature();
            TempCentre.DAL.LogConfig daLogConfig = new TempCentre.DAL.LogConfig();
            TempCentre.DAL.OperationLog daOperationLog = new TempCentre.DAL.OperationLog();
            TempCentre.DAL.PointInfo daPointInfo = new TempCentre.DAL.PointInfo();
            TempCentre.DAL.ReportEditor daReportEditor = new TempCentre.DAL.ReportEditor();
            TempCentre.DAL.MarkList daMarkInfo = new TempCentre.DAL.MarkList();
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                // Every delete below is keyed by the same sn and tn and runs in this one
                // transaction, so a recording is removed from all its tables or from none of them.
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    //删除设备
                    dal.Delete(sn, tn,tran);
                    //删除报警
                    daAlarmConfig.Delete(sn, tn, tran);
                    //删除数字签名
                    daDigitalSignature.Delete(sn, tn, tran);
                    //删除日志配置
                    daLogConfig.Delete(sn, tn, tran);
                    //删除标点
                    daPointInfo.Delete(sn, tn, tran);
                    //删除报表编辑
                    daReportEditor.Delete(sn, tn, tran);
                    TempCentre.BLL.OperationLog AAA = new OperationLog();
                    //删除曲线标记信息
                    daMarkInfo.Delete(sn, tn, tran);
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // Any failure in any table restores every row deleted so far and reports
                    // false.
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 删除所有的数据库信息
        /// </summary>
        /// <returns></returns>
        public bool DeleleAllRecord()
        {
            TempCentre.DAL.AlarmConfig daAlarmConfig = new TempCentre.DAL.AlarmConfig();
            TempCentre.DAL.DigitalSignature daDigitalSignature = new TempCentre.DAL.DigitalSignature();
            TempCentre.DAL.LogConfig daLogConfig = new TempCentre.DAL.LogConfig();
            TempCentre.DAL.OperationLog daOperationLog = new TempCentre.DAL.OperationLog();
            TempCentre.DAL.PointInfo daPointInfo = new TempCentre.DAL.PointInfo();
            TempCentre.DAL.ReportEditor daReportEditor = new TempCentre.DAL.ReportEditor();
            TempCentre.DAL.MarkList daMarkInfo = new TempCentre.DAL.MarkList();
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // Clears the device table and the alarm, signature, log config, point info,
                    // report editor and mark tables in one transaction; if any one fails, none of
                    // them is cleared.
                    dal.DeleteAll(tran);
                    daAlarmConfig.DeleteALL(tran);
                    daDigitalSignature.DeleteAll(tran);
                    daLogConfig.DeleteAll(tran);
                    daPointInfo.DeleteAll(tran);
                    daReportEditor.DeleteAll(tran);
                    daMarkInfo.DeleteAll(tran);
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 修改记录的名称
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public bool UpdateRecordName(TempCentre.Model.HistoryRecordData Data)
        {
            // A device with this serial and trip number must exist: when GetModel returns null,
            // the next line throws NullReferenceException before the try is reached, so that case
            // surfaces as an exception, not as false.
            TempCentre.Model.Device modelDevice = GetModel(Data.SerialNum, Data.TripNum);
            modelDevice.RecordName = Data.RecordName;
            TempCentre.DAL.OperationLog daOperationLog = new TempCentre.DAL.OperationLog();
            using (SQLiteConnection conn = SQLiteHelper.CreateConn())
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    // The whole model from the lookup is written back, so only RecordName changes
                    // and every other column keeps its stored value.
                    dal.Update(modelDevice, tran);
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    return false;
                }
            }
            return true;
        }


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(TempCentre.Model.Device model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(TempCentre.Model.Device model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ID)
		{
			
			return dal.Delete(ID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			return dal.DeleteList(IDlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public TempCentre.Model.Device GetModel(string ID)
		{
			
			return dal.GetModel(ID);
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public TempCentre.Model.Device GetModel(string SN, string Tn)
        {
            // Quotes are doubled before the values are placed into the literals, so a serial "A'1"
            // becomes SerialNum='A''1'. No ordering is given, so when several rows match, the
            // first row the data layer returns is used.
            List<TempCentre.Model.Device> md = GetModelList(string.Format("  SerialNum='{0}' and TripNum='{1}'", EscapeSql(SN), EscapeSql(Tn)));
            // No matching device gives null rather than an exception.
            if (md == null || md.Count == 0)
                return null;
            else
                return md[0];

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote lets the value sit inside a '...' SQL literal; null stays
            // null, and string.Format then inserts it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        /// <summary>
        /// 将集合转换为一个设备集合的泛型
        /// </summary>
        public List<TempCentre.Model.Device> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is converted.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DT转化成泛型队列
        /// </summary>
        public List<TempCentre.Model.Device> DataTableToList(DataTable dt)
        {
            List<TempCentre.Model.Device> modelList = new List<TempCentre.Model.Device>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                TempCentre.Model.Device model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows that map to null are dropped from the result.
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
			return GetList("");
		}
        /// <summary>
        /// 计算出当前SN,TN对应的新的TN_XXX编号
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="tn"></param>
        /// <returns></returns>
        public int GetDeviceInfoNumber(string sn, string tn)
        {
            // Worked example: tn "T5_X2" is cut to "T5"; stored trip numbers T5, T5_X1 and T5_X3
            // give a maximum of 3, so 4 is returned. No matching rows returns 0; matches without
            // any "_X" suffix return 1.
            int retNum = 0;
            if (tn.IndexOf('_') != -1)
            {
                tn = tn.Substring(0, tn.IndexOf('_'));
            }
            // The filter also matches the plain base trip number, since it contains itself; the
            // order clause has no effect on the result because the maximum is taken over every
            // row.
            string strConn = string.Format("SerialNum='{0}' and TripNum Like '%{1}%' order by Id desc", EscapeSql(sn), EscapeSql(tn));
            //TN存在SN与TN相同的情况 也要计算出数量
            List<TempCentre.Model.Device> list = GetModelList(strConn);

            if (list != null && list.Count > 0)
            {
                int max = 0;
                foreach (Model.Device md in list)
                {

                    if (md.TripNum.Contains("_X"))
                    {
                        // Everything after "_X" must be an integer, or Convert.ToInt32 throws and
                        // the exception reaches the caller.
                        retNum = Convert.ToInt32(md.TripNum.Substring(md.TripNum.IndexOf("_X") + 2));
                        if (retNum > max)
                            max = retNum;
                    }
                }
                retNum = max + 1;
            }
            return retNum;
        }
        /// <summary>
        /// 修改记录名称
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="tn"></param>
        /// <param name="RecName"></param>
        /// <returns></returns>
        public string GetDeviceRecordName(string sn, string tn, string RecName,bool isEdit=false)
        {
            // Builds the name to store for a record. When a stored row with this exact serial and
            // trip number already uses RecName, isEdit gives that name plus tn from "_X" on
            // (RecName "Cold", tn "T5_X2" gives "Cold_X2"); otherwise it gives "Cold(1)".
            string recordname = "";
            string str = string.Format("SerialNum='{0}' and TripNum = '{1}' ", EscapeSql(sn), EscapeSql(tn));
            List<TempCentre.Model.Device> list = GetModelList(str);
            if (list != null && list.Count > 0)
            {
                // Each row overwrites recordname, so with several matching rows the last one
                // decides the result.
                foreach (Model.Device item in list)
                {
                    if (item.RecordName == RecName)
                    {
                        // With isEdit set, tn must contain "_X"; otherwise IndexOf returns -1 and
                        // Substring(-1) throws ArgumentOutOfRangeException.
                        int indexOfDevice = tn.IndexOf("_X");
                        if (isEdit)
                        {
                            recordname = item.RecordName + tn.Substring(indexOfDevice);
                        }
                        else
                        {
                            recordname = item.RecordName + "(1)";
                        }
                    }
                    else
                        recordname = RecName;
                }
            }
            else
                recordname = RecName;

            return recordname;
        }
        /// <summary>
        /// 计算出当前SN,TN对应的重命名最大的一个(1)的数量
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="tn"></param>
        /// <returns></returns>
        public int GetDeviceRenameNumber(string sn, string tn)
        {
            // Finds the next "(n)" number for a trip number. Worked example: tn "T5(2)" is cut to
            // "T5" and the filter looks for trip numbers containing "T5("; stored T5(1) and T5(3)
            // give a maximum of 3, so 4 is returned.
            int retNum = 0;
            if (tn.IndexOf('(') != -1)
            {
                tn = tn.Substring(0, tn.IndexOf('('));
            }
            // The "(" is appended before escaping, so only trip numbers that already carry a
            // bracketed suffix after the base match.
            string strConn = string.Format("SerialNum='{0}' and TripNum Like '%{1}%' order by Id desc", EscapeSql(sn), EscapeSql(tn + "("));
            //TN存在SN与TN相同的情况 也要计算出数量
            List<TempCentre.Model.Device> list = GetModelList(strConn);
            if (list != null && list.Count > 0)
            {
                int max = 0;
                foreach (Model.Device md in list)
                {

                    if (md.TripNum.Contains("("))
                    {
                        int substartIndex = md.TripNum.IndexOf("(") + 1;
                        // For "T5(3)": "(" is at index 2 and ")" at index 4, so the start is 3,
                        // the length is 4 - 2 - 1 = 1, and the text parsed is "3".
                        int substartLenth = md.TripNum.IndexOf(")") - md.TripNum.IndexOf("(");
                        retNum = Convert.ToInt32(md.TripNum.Substring(substartIndex,substartLenth-1));
                        if (retNum > max)
                            max = retNum;
                    }
                }
                retNum = max + 1;
            }
            else
            {
                // Unlike GetDeviceInfoNumber, which returns 0, no match here returns 1, so the
                // first rename is numbered (1).
                retNum = 1;
            }
            return retNum;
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
			// Filter, order and range go to the data layer unchanged.
			return dal.GetListByPage(strWhere,orderby, startIndex, endIndex);
		}

		#endregion  BasicMethod
	}
}
