/*
 * Runs an action once after a delay on a background thread. SetRun stores the action and the
 * timeout, raises a generation counter and starts a thread that polls every millisecond. That
 * thread calls Run once the elapsed time reaches TimeOut, unless SetStop has cleared Runable or a
 * newer SetRun has changed the generation. SSetControlValue is a separate static helper that runs
 * an action on a control's dispatcher thread.
 */
using System;
using System.Windows.Controls;

namespace TempCentre.DeviceManage.Page
{
    /// <summary>
    /// 超时任务
    /// </summary>
    public class TimeOutTask
    {
        public TimeOutTask()
        {
            Runable = false;
        }

        /// <summary>
        /// 通知线程开始跑了
        /// </summary>
        /// <param name="timeout"></param>
        public void SetRun(Action run, int timeout = 1000)
        {
            Run = run;
            TimeOut = timeout;
            // Runable is set before the thread starts, so the loop does not exit on its first
            // check.
            Runable = true;
            // Each call gets a new number, and any older thread sees the mismatch and exits, so
            // only the latest SetRun fires. For example, after two calls the first thread holds 1
            // while _generation is 2, so it returns.
            int generation = ++_generation;
            System.Threading.Thread td = new System.Threading.Thread(() => Do(generation));
            td.IsBackground = true;
            td.Start();
        }

        /// <summary>
        /// 没有超时时可以调用这个函数通知结束线程继续运行
        /// </summary>
        public void SetStop()
        {
            // The flag is shared by all threads, so this cancels whichever run is pending; a later
            // SetRun sets it again.
            Runable = false;
        }

        /// <summary>
        /// Volatile so the polling threads see each increment.
        /// </summary>
        private volatile int _generation;

        public void Do()
        {
            // Runs the loop on the caller's thread with the current generation and blocks until
            // the timeout ends or the run is stopped.
            Do(_generation);
        }

        private void Do(int generation)
        {
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    if (!Runable || generation != _generation)
                        return;
                    // Timeout is measured as elapsed wall-clock milliseconds, polled with Sleep(1).
                    System.Threading.Thread.Sleep(1);
                    if (sw.ElapsedMilliseconds >= TimeOut)
                    {
                        // The checks run again after the timeout, so a stop during the last sleep
                        // still keeps Run from firing.
                        if (!Runable || generation != _generation)
                            return;
                        // Run executes on the timer thread, not the UI thread; Loading marshals
                        // its close through the Dispatcher for this reason.
                        Run();
                        return;
                    }
                }
                catch
                {
                    // Any exception, including one thrown by Run, ends the loop without reporting
                    // it.
                    return;
                }
            }
        }


        /// <summary>
        /// 超时时间
        /// </summary>
        public int TimeOut { set; get; }
        /// <summary>
        /// 任务要执行的内容
        /// </summary>
        public Action Run { set; get; }
        public bool Runable { set; get; }

        #region 设备控件公用的方法
        private delegate void SetControlValueCallback(Control c, Action setValueFunc);
        /// <summary>
        /// Off the owning thread, this method calls itself again through Dispatcher.Invoke; there
        /// CheckAccess is true, so the action runs directly. Exceptions from the marshalled call
        /// are discarded.
        /// </summary>
        public static void SSetControlValue(Control c, Action setValueFunc)
        {
            if (!c.CheckAccess())
            {
                try
                {
                    SetControlValueCallback uiControl = SSetControlValue;
                    c.Dispatcher.Invoke(uiControl, c, setValueFunc);
                }
                catch
                { }
            }
            else
            {
                setValueFunc();
            }
        }
        #endregion
    }
}
