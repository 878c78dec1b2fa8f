/*
 * Progress window for exports. It listens to the static MainWindowViewModel.OnExportPercentNotic
 * event and moves each notice onto its UI thread. There it shows the notice text in the title and
 * the percent in the bar, and it closes itself once the percent passes 99.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Exporting.xaml 的交互逻辑
    /// </summary>
    public partial class Exporting : Window
    {
        private string strTitle = "";

        public Exporting(string title = "")
        {
            InitializeComponent();

            if (!string.IsNullOrWhiteSpace(title))
            {
                this.Title = title;
            }
            // The base title is kept after the optional override, so each notice rebuilds the
            // title from it instead of appending to the previous text.
            strTitle = this.Title;
            MainWindowViewModel.OnExportPercentNotic += MainWindowViewModel_OnExportPercentNotic;
            // The handler is removed on Closed because the static event would otherwise keep a
            // reference to the closed window and keep calling it.
            Closed += (s, e) => MainWindowViewModel.OnExportPercentNotic -= MainWindowViewModel_OnExportPercentNotic;
        }

        /// <summary>
        /// 输出进度通知
        /// </summary>
        /// <param name="percent"></param>
        void MainWindowViewModel_OnExportPercentNotic(string Content, int percent)
        {
            Action a = new Action(() =>
           {
               Title = strTitle + ": " + Content;
               progressBar1.Value = percent;
               // Any percent above 99 closes the window; closing unsubscribes the handler from the
               // static event.
               if (percent > 99)
               {
                   Close();
               }
           });
            // Invoke is synchronous, so the thread that raised the event waits until the UI
            // update, and any close, has finished.
            this.Dispatcher.Invoke(a);
        }
    }
}
