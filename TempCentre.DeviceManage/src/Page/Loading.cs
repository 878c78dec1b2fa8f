/*
 * Loading progress window that listens to the static OnLoadingPercentNotic events of
 * RightdataViewModel, DatabaseLeftViewModel and ConfigViewModel. It shows the reported percent in
 * the bar and the title, and it closes once the percent passes 99. A TimeOutTask started in the
 * constructor closes the window after 10000 ms unless a notice with a positive percent stops it
 * first. Each notice is handled on the window's dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TempCentre.DeviceManage.ViewModels;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// Loading.xaml 的交互逻辑
    /// </summary>
    public partial class Loading : Window
    {
        private string strTitle = "";
        private int Percent = 0;


        /// <summary>
        /// 带参构造函数
        /// </summary>
        /// <param name="title">加载栏标题</param>
        public Loading(string title = "")
        {
            InitializeComponent();

            if (!string.IsNullOrWhiteSpace(title))
            {
                this.Title = title;
            }
            // The base title is captured once, so each notice rebuilds the title instead of
            // appending to it.
            strTitle = this.Title;
            // One handler serves all three sources, so whichever view model reports drives the
            // same bar.
            RightdataViewModel.OnLoadingPercentNotic += RightdataViewModel_OnLoadingPercentNotic;
            DatabaseLeftViewModel.OnLoadingPercentNotic += RightdataViewModel_OnLoadingPercentNotic;
            ConfigViewModel.OnLoadingPercentNotic += RightdataViewModel_OnLoadingPercentNotic;
            // All three subscriptions are removed on close, because the static events would
            // otherwise keep the closed window alive and keep calling it.
            this.Closed += (s, e) =>
            {
                RightdataViewModel.OnLoadingPercentNotic -= RightdataViewModel_OnLoadingPercentNotic;
                DatabaseLeftViewModel.OnLoadingPercentNotic -= RightdataViewModel_OnLoadingPercentNotic;
                ConfigViewModel.OnLoadingPercentNotic -= RightdataViewModel_OnLoadingPercentNotic;
            };
            // If no positive progress arrives within 10 s, the window closes itself. The timer
            // runs on a background thread, so the close has to go through the Dispatcher.
            TOT = new TimeOutTask();
            TOT.SetRun(() =>
           {
               this.Dispatcher.Invoke(new Action(() =>
               {
                   try
                   {
                       this.Close();
                       System.GC.Collect();
                   }
                   catch
                   {
                       this.Close();
                   }
               }));
           }, 10000);// 超时无响应则自动完成跳过
        }

        /// <summary>
        /// 订阅加载进度通知
        /// </summary>
        /// <param name="percent"></param>
        void RightdataViewModel_OnLoadingPercentNotic(int percent)
        {
            try
            {
                Action a = new Action(() =>
                {
                    progressBar1.Value = percent;
                    // The title uses the bar's value; for example, title "Loading" with percent 42
                    // becomes "Loading  42%".
                    Title = strTitle + "  " + progressBar1.Value.ToString() + "%";
                    if (percent > 99)
                    {
                        Close();
                        System.GC.Collect();
                    }
                    // Only a positive percent cancels the timeout; notices of 0 leave it running.
                    // Once it is cancelled, the window stays open until a notice above 99 arrives.
                    if (percent > 0)
                    {
                        TOT.SetStop();
                    }
                });
                this.Dispatcher.Invoke(a);
            }
            catch
            {
                Close();
            }
        }

        private TimeOutTask TOT { get; set; } // 超时任务，例如加载的时候

        /// <summary>
        /// 代替监听线程完成加载
        /// </summary>
        /// <param name="func"></param>
        /// <param name="c"></param>
        private void DoAction(Action func, Control c)
        {
            c.Dispatcher.Invoke(new Action<Action, Control>(DoAction), func, c);
        }
    }
}
