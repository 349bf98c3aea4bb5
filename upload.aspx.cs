/*
 * Imports a list of phone numbers from a text file posted by a logged-in user, then replies with a
 * script that shows the count and passes the numbers to the parent page. Page_Load checks the
 * session and fills u from it. When the action query value is non-empty, Page_Load calls doUpload.
 * doUpload reads file1 through ReadStreamPhones, logs the outcome under u's user id, drops short
 * and repeated entries, and writes its reply through WriteJs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Common;
using System.IO;
using Model;
using BLL;

public partial class upload : Common.Base
{
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    /// <summary>
    /// Filled from the session in Page_Load; doUpload reads its userid for the log records, so
    /// doUpload must run only after that assignment.
    /// </summary>
    public Model.user u = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否已经登陆
        object userinfo = Session["userinfo"];
        // Without a session user the request is transferred to session.aspx and ends here.
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        //获取登录用户相关信息
        u = (user)Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // Any non-empty action value starts an import, not only "upload".
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
    }

    /// <summary>
    /// 处理上传
    /// </summary>
    protected void doUpload()
    {
        try
        {
            //读取请求对象中的文件
            HttpPostedFile postedFile = file1.PostedFile;
            //类型转换为数据流类型
            Stream stream = postedFile.InputStream;
            //读取数据流中的数据
            string phones = ReadStreamPhones(stream);
            if (phones != null)
            {
                #region 记录日志
                Log logmodel = new Log();
                logmodel.ip = Utils.GetIp();
                logmodel.content = "导入号码成功分流";
                logmodel.userid = u.userid;
                new LogBLL().Add(logmodel);
                #endregion
                int importedCount = 0;
                //指定换行符
                string[] entries = phones.Replace("\r\n", ",").Split(",".ToCharArray());
                StringBuilder sb = new StringBuilder();
                sb.Append("");
                if (entries != null && entries.Length > 0)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    foreach (string entry in entries)
                    {
                        // An entry is kept only if it has at least 10 characters and has not been
                        // seen before. For "13800000000,123,13800000000" only the first entry is
                        // kept, importedCount is 1 and phones becomes "13800000000".
                        if (entry != null && entry.Length > 9)
                        {
                            if (dic.ContainsKey(entry)==false)
                            {
                                sb.Append(entry).Append(",");
                                importedCount++;
                            }
                        }
                        // Every entry is recorded here, short ones included, so any later copy of
                        // it is skipped.
                        dic[entry] = entry;
                    }
                }
                int trimmedLength = sb.Length-1;
                // If no entry was kept, sb is empty, trimmedLength is -1, and phones keeps the
                // whole comma-joined file text.
                if (trimmedLength>0)
                {
                    phones = sb.ToString().Substring(0, trimmedLength);
                }
                /***将分流出的号码进行回传给parent页中的输入框***/
                WriteJs("alert('共计导入" + importedCount + "个接受号码','');parent.setPhone('" + HttpUtility.JavaScriptStringEncode(phones) + "');");
            }
            else
            {
                #region 记录日志
                Log logmodel = new Log();
                logmodel.ip = Utils.GetIp();
                logmodel.content = "导入号码失败";
                logmodel.userid = u.userid;
                new LogBLL().Add(logmodel);
                #endregion
                WriteJs("alert('导入号码失败','');");
            }
        }
        catch (Exception ex)
        {
            // The message, source and full exception text are logged separately, and the user sees
            // only a generic alert.
            LogsHelper.Error("upload {0} # ", ex.Message);
            LogsHelper.Error("upload {0} # ", ex.Source);
            LogsHelper.Error("upload {0} # ", ex.ToString());
            WriteJs("alert('程序异常，上传失败。');");
        }
    }
    /// <summary>
    /// 将JavaScript代码包在script标签中输出到页面
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed as a composite format string.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }
    /// <summary>
    /// 读取数据流中的数据
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private string ReadStreamPhones(Stream stream)
    {
        //实例化流读取器，并绑定数据流
        StreamReader sr = new StreamReader(stream);
        //读取数据，并将数据存放到字符串
        string s = sr.ReadToEnd().Replace("\r\n",",");
        //关闭流读取器
        sr.Close();
        // The whole text is returned with each CRLF replaced by a comma; closing the reader also
        // closes the uploaded stream.
        return s;
    }
}
