/*
 * Two plain ID-and-name pairs for list entries, one with an integer ID and one with a string ID.
 */
namespace TempCentre.DeviceManage.Models
{
    public    class ComboBoxSource
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
    public class ComboBoxItem {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
