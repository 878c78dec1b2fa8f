using System.ComponentModel;

namespace TempCentre.DeviceManage.Models
{
    /// <summary>
    /// The sort the user chose by clicking a column header of the record list.
    /// </summary>
    public class SortedStatus
    {
        public string SortColumnName { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}
