/*
 * Merges phone numbers from an uploaded text file into one stored white-list record and reports
 * the outcome to the browser as an alert script. Page_Load checks the session and runs doUpload
 * when the query string carries an action. doUpload reads the file through ReadStreamPhones,
 * merges it with the record's existing numbers and saves the result. Each outcome is logged and
 * ends the response through WriteJs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class importwhite : Common.Base
{
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session sends the request to session.aspx before anything else runs.
        object obj = Session["userinfo"];
        if (null == obj)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // Any non-empty action value starts the import. The import always ends the response, so
        // the id parse below runs only when there is no action.
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
        id = int.Parse(Request["id"]);
    }

    private int _id;
    public int id { get { return _id; } set { _id = value; } }

    /// <summary>
    /// 上传
    /// </summary>
    protected void doUpload()
    {
        try
        {
            HttpPostedFile uploadFile = file1.PostedFile;
            Stream streamtope = uploadFile.InputStream;
            // The text comes back with CRLF line breaks already turned into commas.
            string phones = ReadStreamPhones(streamtope);

            //查询白名单
            Model.white mdl = new BLL.WhiteBLL().GetModel(int.Parse(Request["id"]));
            string oldphone = "";
            if (mdl != null)
                oldphone = mdl.mobile;

            // Bare LF breaks also become commas, and underscores, dashes and spaces are removed,
            // so "138-0013 8000" becomes "13800138000".
            phones = phones.Replace("\r\n", ",").Replace("\n", ",").Replace("_", "").Replace("-", "").Replace(" ", "");

            // Only one trailing comma is cut. An empty upload throws here and falls into the
            // general catch.
            string last = phones.Substring(phones.Length - 1);
            if (last.Equals(","))
                phones = phones.Substring(0, phones.Length - 1);
            if (oldphone == "")
                oldphone = phones;
            else
                oldphone = oldphone + "," + phones;

            // The stored list comes first, so old numbers keep their order ahead of new ones.
            string[] phonelist = oldphone.Split(",".ToCharArray());

            int cnt = 0;
            string key="";

            // Builds a comma list without empty entries or repeats. Wrapping both sides in commas
            // makes the match whole-number only. Old "a,b" plus new "b,,c" gives "a,b,c".
            for (int j = 0; j < phonelist.Length; j++)
            {
                if (phonelist[j] != "" && ("," + key + ",").IndexOf("," + phonelist[j] + ",") == -1)
                {
                    if (cnt == 0)
                    {
                        key = phonelist[j];
                        cnt++;
                    }
                    else
                    {
                        key = key + "," + phonelist[j];
                        cnt++;
                    }
                }
            }

            Model.white model = new Model.white();
            model.mobile = key;
            // If no record matched the id, mdl is null and this throws into the general catch.
            model.id = mdl.id;

            int result = new BLL.WhiteBLL().Update(model);
            if (result > 0)
            {
                //记录日志
                Model.Log logmodel = new Model.Log();
                logmodel.ip = Common.Utils.GetIp();
                logmodel.content = "导入白名单成功";
                logmodel.userid = u.userid;
                new BLL.LogBLL().Add(logmodel);

                WriteJs("alert('导入白名单成功','');parent.locationframehref('white.aspx');");
            }
            else
            {
                //记录日志
                Model.Log logmodel = new Model.Log();
                logmodel.ip = Common.Utils.GetIp();
                logmodel.content = "导入白名单失败";
                logmodel.userid = u.userid;
                new BLL.LogBLL().Add(logmodel);

                WriteJs("alert('导入白名单失败','');parent.locationframehref('white.aspx');");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            //记录日志
            Model.Log logmodel = new Model.Log();
            logmodel.ip = Common.Utils.GetIp();
            logmodel.content = "导入白名单程序异常";
            logmodel.userid = u.userid;
            new BLL.LogBLL().Add(logmodel);
            WriteJs("alert('程序异常，上传失败。" + ex.Message + "','');parent.locationframehref('white.aspx');");
        }
    }

    /// <summary>
    /// Wraps the given script in a script tag, writes it and ends the response, so nothing after a
    /// call to it runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        //实例化javascript调用用的StringBuilder
        System.Text.StringBuilder WriteOut = new System.Text.StringBuilder();
        //写入javascript的开始标签
        WriteOut.Append("<script language='javascript' type='text/javascript'>");
        //调用的JavaScript内容
        WriteOut.AppendFormat(jsContent);
        //写入javascript的结束标签
        WriteOut.Append("</script>");
        //输出整个StringBuilder内容
        Response.Write(WriteOut.ToString());
        Response.End();
    }

    /// <summary>
    /// Reads the whole upload as one string with the reader's default encoding.
    /// </summary>
    private string ReadStreamPhones(System.IO.Stream stream)
    {
        System.IO.StreamReader sr = new StreamReader(stream);
        string content = sr.ReadToEnd().Replace("\r\n", ",");
        sr.Close();
        return content;
    }
}
