using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ElroTia;
using DordaRelCommon;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// The record screen's list of readings: number, local time, temperature and humidity of each
    /// reading of the shown record, marks as rows without a number.
    /// </summary>
    public partial class DataTable : UserControl
    {
        public DataTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the readings of the device; a null device empties the list.
        /// </summary>
        public void SetData(ISuperDevice device)
        {
            List<DataTableRow> rows = new List<DataTableRow>();
            if (device != null)
            {
                List<TempCentreData> list = GetDataList(device, true);
                if (list != null)
                {
                    foreach (TempCentreData data in list)
                    {
                        rows.Add(DataTableRow.Create(data, device.TempUnit));
                    }
                }
                colRH.Visibility = device.IsHumidity ? Visibility.Visible : Visibility.Collapsed;
            }
            dataGrid.ItemsSource = rows;
        }

        /// <summary>
        /// The readings of the device in time order (UTC), numbered from 1 with TimeInterval in
        /// seconds from the first (number minus one, times the log interval); with isIsMark the
        /// marks are kept as rows with a time only, otherwise they are left out. Null when the
        /// device has no readings.
        /// </summary>
        public List<TempCentreData> GetDataList(ISuperDevice device, bool isIsMark)
        {
            return ReadDataList(device, isIsMark);
        }

        /// <summary>
        /// GetDataList's list, for the lists that show several records.
        /// </summary>
        public static List<TempCentreData> ReadDataList(ISuperDevice device, bool isIsMark)
        {
            if (device == null || device.tempList == null || device.tempList.Count == 0)
                return null;

            List<PointKeyValue> temps = device.tempList.OrderBy(p => p.PointTime).ToList();
            List<PointRHKeyValue> rhs = device.IsHumidity && device.RHList != null ? device.RHList.OrderBy(p => p.PointTime).ToList() : null;
            double logInterval = Convert.ToDouble(device.LogInterval);
            List<TempCentreData> list = new List<TempCentreData>();
            int number = 1;
            for (int i = 0; i < temps.Count; i++)
            {
                if (temps[i].IsMark)
                {
                    if (isIsMark)
                        list.Add(new TempCentreData() { IsMark = true, PointTime = temps[i].PointTime, SerialNumber = device.SerialNumber, TripNumber = device.TripNumber });
                    continue;
                }
                TempCentreData data = new TempCentreData();
                data.DataNamu = number;
                data.IsMark = false;
                data.TimeInterval = (number - 1) * logInterval;
                data.PointTime = temps[i].PointTime;
                data.PointTemp = temps[i].PointTemp;
                if (rhs != null && i < rhs.Count)
                    data.PointRH = rhs[i].PointRH;
                data.SerialNumber = device.SerialNumber;
                data.TripNumber = device.TripNumber;
                number++;
                list.Add(data);
            }
            return list;
        }
    }

    /// <summary>
    /// One shown row of a list of readings, as text.
    /// </summary>
    public class DataTableRow
    {
        public string Record { get; set; }
        public string Index { get; set; }
        public string Time { get; set; }
        public string Temperature { get; set; }
        public string Humidity { get; set; }

        /// <summary>
        /// The row of one reading: local time in the user's format, values with the user's decimal
        /// symbol; a mark shows its time only.
        /// </summary>
        public static DataTableRow Create(TempCentreData data, string tempUnit)
        {
            DataTableRow row = new DataTableRow();
            row.Time = data.PointTime.ToLocalTime().GetFormattedDateTime(GlobalCommon.GlobalProfile.DateTimeFormator);
            if (data.IsMark)
                return row;
            row.Index = data.DataNamu.ToString();
            row.Temperature = DordaRelHelper.SetSymbol(data.PointTemp, GlobalCommon.GlobalProfile.symbol) + "°" + tempUnit;
            if (data.PointRH.HasValue)
                row.Humidity = DordaRelHelper.SetSymbol(data.PointRH.Value, GlobalCommon.GlobalProfile.symbol) + "%";
            return row;
        }
    }
}
