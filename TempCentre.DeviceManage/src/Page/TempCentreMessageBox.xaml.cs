using System.Windows;
using ElroTia;
using DordaRelCommon;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Asked when a record read from a logger is saved while the database already holds a record of
    /// its serial and trip number: save it as a new record (under a new trip number), update the
    /// stored one, or overwrite it. True with the choice in TempCentreMessageResult; Cancel gives
    /// false.
    /// </summary>
    public partial class TempCentreMessageBox : Window
    {
        public TempCentreMessageBox(ISuperDevice Tag)
        {
            InitializeComponent();
            txtMessage.Text = string.Format("The record {0}_{1} is already in the database.", Tag.SerialNumber, Tag.TripNumber);
        }

        /// <summary>
        /// SaveNew, Updata or Overlap.
        /// </summary>
        public TempCentreMessageBoxType TempCentreMessageResult { get; private set; }

        private void btnSaveNew_Click(object sender, RoutedEventArgs e)
        {
            Choose(TempCentreMessageBoxType.SaveNew);
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Choose(TempCentreMessageBoxType.Updata);
        }

        private void btnOverlap_Click(object sender, RoutedEventArgs e)
        {
            Choose(TempCentreMessageBoxType.Overlap);
        }

        private void Choose(TempCentreMessageBoxType result)
        {
            TempCentreMessageResult = result;
            DialogResult = true;
            Close();
        }
    }
}
