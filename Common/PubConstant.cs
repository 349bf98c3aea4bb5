using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;

namespace Common
{
    /// <summary>
    /// 站点配置(Web.config)：数据库连接串与 appSettings 中的路径、地址
    /// </summary>
    public class PubConstant
    {
        /// <summary>
        /// 数据库连接串：connectionStrings 的 ConnectionString
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ConnectionString"];
                return setting == null ? "" : setting.ConnectionString;
            }
        }

        /// <summary>
        /// 站点所在的目录(物理路径，以分隔符结尾；站点目录即其下的 clientsite，Url 是它的地址)：appSettings 的 Path，
        /// 未配置时为站点根目录的上级目录
        /// </summary>
        public static string Path
        {
            get
            {
                string path = ConfigurationManager.AppSettings["Path"];
                return string.IsNullOrEmpty(path) ? Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).FullName + System.IO.Path.DirectorySeparatorChar : path;
            }
        }

        /// <summary>
        /// 平台地址(以/结尾)：appSettings 的 Url
        /// </summary>
        public static string Url
        {
            get { return ConfigurationManager.AppSettings["Url"] ?? ""; }
        }

        /// <summary>
        /// 客户站点地址(以/结尾)：appSettings 的 WwwneUrl
        /// </summary>
        public static string WwwneUrl
        {
            get { return ConfigurationManager.AppSettings["WwwneUrl"] ?? ""; }
        }

        /// <summary>
        /// 检测授权码。Stand-in: the authority that validates the licence token is not in this repository,
        /// so the check always refuses (the web services' CheckRadius and help.aspx act on that).
        /// </summary>
        public static bool CheckToken()
        {
            return false;
        }
    }

    /// <summary>
    /// 日志：按类别写入 日志目录/类别/yyyyMMdd.log，日志目录为 appSettings 的 LogPath，
    /// 未配置时为站点的 App_Data/logs
    /// </summary>
    public class LogsHelper
    {
        private static readonly object _lock = new object();

        public static void Error(Exception ex)
        {
            Write("error", ex == null ? "" : ex.ToString(), null);
        }

        public static void Error(string format, params object[] args)
        {
            Write("error", format, args);
        }

        public static void Info(string format, params object[] args)
        {
            Write("info", format, args);
        }

        /// <summary>
        /// 临时/调试信息
        /// </summary>
        public static void Temps(string format, params object[] args)
        {
            Write("temps", format, args);
        }

        /// <summary>
        /// 接口短信提交
        /// </summary>
        public static void Smsi(string format, params object[] args)
        {
            Write("smsi", format, args);
        }

        /// <summary>
        /// 接口状态报告获取
        /// </summary>
        public static void Status(string format, params object[] args)
        {
            Write("status", format, args);
        }

        /// <summary>
        /// 接口上行回复获取
        /// </summary>
        public static void Call(string format, params object[] args)
        {
            Write("call", format, args);
        }

        private static string LogDir
        {
            get
            {
                string dir = ConfigurationManager.AppSettings["LogPath"];
                if (string.IsNullOrEmpty(dir))
                {
                    string root = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
                    dir = System.IO.Path.Combine(root, "App_Data", "logs");
                }
                return dir;
            }
        }

        private static void Write(string category, string format, object[] args)
        {
            try
            {
                string message = format ?? "";
                if (args != null && args.Length > 0)
                {
                    try
                    {
                        message = string.Format(message, args);
                    }
                    catch (FormatException)
                    {
                        message = message + " # " + string.Join(" # ", args);
                    }
                }
                string dir = System.IO.Path.Combine(LogDir, category);
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine;
                lock (_lock)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(System.IO.Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), line, Encoding.UTF8);
                }
            }
            catch
            {
                // 日志写入失败不影响业务
            }
        }
    }
}
