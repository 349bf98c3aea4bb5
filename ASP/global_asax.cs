/*
 * Loads configuration and keyword data into application state at startup, then keeps them current
 * from a background thread. Application_Start calls Initialize, caches both values under the
 * "config" and "keyword" keys, and starts ThreadChild. ThreadChild polls the config object and
 * reloads whichever value reports a change, locking application state around each write. The
 * static thread field lets a restart or Application_End abort the running poller, and lets the
 * poller replace itself after an exception. Unhandled request errors are logged and cleared.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Threading;
using BLL;
using Common;

namespace ASP
{
    public class global_asax : System.Web.HttpApplication
    {
        /// <summary>
        /// Static, so every HttpApplication instance and the polling thread share one config
        /// object.
        /// </summary>
        public static AppConfigBLL configBll = new AppConfigBLL();

        /// <summary>
        /// Holds the single polling thread, so a later Application_Start can abort it before
        /// starting another.
        /// </summary>
        public static Thread thread = null;

        /// <summary>
        /// 程序启动中，启动线程检查配置信息，配置变更则更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Application_Start(object sender, EventArgs e)
        {
            LogsHelper.Info("Application_Start");
            Application["txtIndex"] = 0;
            Application["runningToken"] = "";
            // Initialize runs before the first getConfig and getKeyword reads.
            configBll.Initialize();
            Application["config"] = configBll.getConfig();
            Application["keyword"] = configBll.getKeyword();
            if (thread != null)
            {
                thread.Abort();
                LogsHelper.Info("Application_Start发现线程在运行，先中止");
            }
            thread = new Thread(new ThreadStart(ThreadChild));
            thread.Start();
        }

        void Application_End(object sender, EventArgs e)
        {
            LogsHelper.Info("Application_End");
            if (thread != null)
            {
                thread.Abort();
            }
        }

        void Application_Error(object sender, EventArgs e)
        {
            LogsHelper.Info("Application_Error:" + e.ToString());
            // GetBaseException returns the innermost exception, so the logged message is the root
            // cause rather than a wrapper.
            Exception ex = Server.GetLastError().GetBaseException();
            string errorInfo = "发生异常页: " + Request.Url.ToString() + " <br>";
            errorInfo += "异常信息: " + ex.Message + " <br>";
            // Clearing the error stops ASP.NET from going on to its own error page for this
            // request.
            Server.ClearError();
            LogsHelper.Info(errorInfo);
        }

        void Session_Start(object sender, EventArgs e)
        {
            // 在新会话启动时运行
        }

        void Session_End(object sender, EventArgs e)
        {
            // 在会话结束时运行。 
            // 注意: 只有在 Web.config 文件中的 sessionstate 模式设置为
            // InProc 时，才会引发 Session_End 事件。如果会话模式 
            // 设置为 StateServer 或 SQLServer，则不会引发该事件。

        }

        /// <summary>
        /// 更新配置线程
        /// </summary>
        public void ThreadChild()
        {
            //后台线程开启时间
            DateTime thread_startTime = DateTime.Now;
            try
            {
                while (true)
                {
                    // Start at t=0: elapsed is under 5s, so it sleeps to t=10, scans and resets;
                    // the next pass again sleeps 10s, so scans happen about every 10 seconds.
                    if (DateTime.Now - thread_startTime > new TimeSpan(0, 0, 5))   //每隔5秒读取一次配置文件变化，若无变化不影响程序性能
                    {
                        thread_startTime = DateTime.Now;
                        if (configBll.ScanConfigNotify())
                        {
                            // Lock keeps request threads from reading application state while the
                            // value is replaced.
                            Application.Lock();
                            Application["config"] = configBll.getConfig();
                            Application.UnLock();
                        }
                        if (configBll.ScanKeywordNotify())
                        {
                            Application.Lock();
                            Application["keyword"] = configBll.getKeyword();
                            Application.UnLock();
                        }
                    }
                    else
                    {
                        Thread.Sleep(10000);    //10秒进行一次检查
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogsHelper.Error("Globals # ThreadChild # {0} ", ex.Message);
                LogsHelper.Error("Globals # ThreadChild # {0} ", ex.Source);
                LogsHelper.Error("Globals # ThreadChild # {0} ", ex.ToString());
                LogsHelper.Error("thread Error");
                LogsHelper.Error(ex);
                //服务器守护线程
                try
                {
                    // The loop only ends by exception; any message other than the checked text
                    // starts a fresh thread and overwrites the static field.
                    if (ex.Message != "正在中止线程。")
                    {
                        LogsHelper.Error("thread Error重启线程！！");
                        thread = new Thread(new ThreadStart(ThreadChild));
                        thread.Start();
                    }
                }
                catch (System.Exception ex1)
                {
                    LogsHelper.Error("Globals # ThreadChild # {0} ", ex1.Message);
                    LogsHelper.Error("Globals # ThreadChild # {0} ", ex1.Source);
                    LogsHelper.Error("Globals # ThreadChild # {0} ", ex1.ToString());
                    LogsHelper.Error("thread Error");
                    LogsHelper.Error(ex1);
                }
            }
        }
    }
}
