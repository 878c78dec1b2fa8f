using System.Windows;
using ElroTia;
using DordaRelCommon;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Asked when an imported file holds a record whose serial and trip number the database already
    /// has: import it as another copy (under a new trip number), skip it, or import it over the
    /// stored one. True with the choice in TempCentreMessageResult, and in isChecked whether the
    /// same choice applies to the other files of the import.
    /// </summary>
    public partial class RepeatMessageBox : Window
    {
        public RepeatMessageBox(ISuperDevice Tag)
        {
            InitializeComponent();
            txtMessage.Text = string.Format("The record {0}_{1} is already in the database.", Tag.SerialNumber, Tag.TripNumber);
        }

        /// <summary>
        /// FirstButtonAnother, TempMessageBoxSkip or Three.
        /// </summary>
        public TempCentreMessageBoxType TempCentreMessageResult { get; private set; }

        /// <summary>
        /// The choice applies to the other files of the import too.
        /// </summary>
        public bool isChecked
        {
            get { return chkAll.IsChecked == true; }
        }

        private void btnAnother_Click(object sender, RoutedEventArgs e)
        {
            Choose(TempCentreMessageBoxType.FirstButtonAnother);
        }

        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            Choose(TempCentreMessageBoxType.TempMessageBoxSkip);
        }

        private void btnOverwrite_Click(object sender, RoutedEventArgs e)
        {
            Choose(TempCentreMessageBoxType.Three);
        }

        private void Choose(TempCentreMessageBoxType result)
        {
            TempCentreMessageResult = result;
            DialogResult = true;
            Close();
        }
    }
}
