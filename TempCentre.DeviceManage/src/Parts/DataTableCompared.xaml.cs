using System.Collections.Generic;
using System.Windows.Controls;
using ElroTia;
using TempCentre.DeviceManage.Models;

namespace TempCentre.DeviceManage.Parts
{
    /// <summary>
    /// The readings of every compared record, record after record, each row naming its record.
    /// </summary>
    public partial class DataTableCompared : UserControl
    {
        public DataTableCompared()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the readings (marks left out) of the compared devices; null empties the list.
        /// </summary>
        public void CompareDataList(List<ISuperDevice> devicelist)
        {
            List<DataTableRow> rows = new List<DataTableRow>();
            if (devicelist != null)
            {
                foreach (ISuperDevice device in devicelist)
                {
                    List<TempCentreData> list = DataTable.ReadDataList(device, false);
                    if (list == null)
                        continue;
                    foreach (TempCentreData data in list)
                    {
                        DataTableRow row = DataTableRow.Create(data, device.TempUnit);
                        row.Record = device.RecordName;
                        rows.Add(row);
                    }
                }
            }
            dataGrid.ItemsSource = rows;
        }
    }
}
