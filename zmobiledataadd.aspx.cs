/*
 * Adds a mobile data record whose file is an uploaded zip or rar archive. On the first,
 * non-postback load, Page_Load checks for a session user and right 101, and calls add only when
 * the action parameter is "add". add validates the form fields and the file extension, saves the
 * file under a time-stamped name, fills a zmobiledata record and hands it to ZmobiledataBLL. It
 * then logs the outcome and writes a script that alerts and redirects. Each failed check writes an
 * alert script and ends the response, so nothing after it runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using System.Text;
using Common;
using System.IO;


public class _zmobiledataadd : Common.Base
{
    /// <summary>
    /// File input control; add saves its posted file.
    /// </summary>
    protected HtmlInputFile file1;

    #region 权限公共参数
    private user _user;

    /// <summary>
    /// Session user, set in Page_Load before add runs; add reads its userid for the record and the
    /// log entries.
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session user, the request goes to session.aspx; the right check and
                // the cast below need a logged-in user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user without right 101 gets an alert and is sent to Default.aspx.
            if (!checkright(101))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            u = (user)obj;
            string action = Request["action"];
            // The comparison is exact and case-sensitive, so "Add" does not trigger an insert.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }

        }


        }
    public void add()
    {
        zmobiledata t = new zmobiledata();
        // An empty name alerts and reloads this page, ending the request before any file is saved.
        if (Request["zmname"] == "")
        {
            Response.Write("<script type='text/javascript'>alert('数据名称不能为空');location.href='zmobiledataadd.aspx';</script>");
            Response.End();
        }
        if (Request["phones"] == "")
        {
            Response.Write("<script type='text/javascript'>alert('号码不能为空');location.href='zmobiledataadd.aspx';</script>");
            Response.End();
        }
        HttpPostedFile file = file1.PostedFile;

        // The extension is lower-cased before the check, so "a.ZIP" passes; a name with no
        // extension yields an empty string and is rejected.
        string fileExrension = System.IO.Path.GetExtension(file.FileName);
        //上传文件类型判断
        if (string.IsNullOrEmpty(fileExrension) || (fileExrension.ToLower() != ".rar" && fileExrension.ToLower() != ".zip"))
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<script language='javascript' defer>");
            sb1.AppendFormat("alert('{0}');", "只允许上传zip或rar类型的文件！");
            sb1.Append("history.back();");
            sb1.Append("</script>");
            Response.Write(sb1.ToString());
            Response.End();
        }
        //上传路径判断，如果上传路径不存在，就创建
        string savePath = "";
        string savepath = "clientsite\\sendfile\\mobilefile\\";
        // The folder sits under PubConstant.Path and is created on the first upload if it is
        // missing.
        savePath = PubConstant.Path + savepath;
        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }
        //根据时间创建文件名
        string fileName = GetSaveFilePath()+ Path.GetFileName(file.FileName);//获得文件名，带扩展名
        
        //保存文件物理路径
        string filePhysicalPath = savePath + fileName;
        //数据库保存文件路径，URL路径
        string fileUrl = PubConstant.Url + "sendfile/mobilefile/" + fileName;
        //保存文件物理路径
        file.SaveAs(filePhysicalPath);
        // The record keeps both the physical path on disk and the URL built from PubConstant.Url.
        // The saved name is the 18-digit stamp from GetSaveFilePath followed directly by the
        // original name, with no separator, so "a.zip" is stored as that stamp plus "a.zip".
        t.filepath = filePhysicalPath;
        t.urlpath = fileUrl;
        t.zmname = Request["zmname"];
        t.zmdocs = Request["zmdocs"];
        t.userid = u.userid;
        t.mobile = "";
        t.pid = 0;
        // num must be present and pass DataValidate.IsNumber before int.Parse runs on it.
        if (string.IsNullOrEmpty(Request["num"]) || !DataValidate.IsNumber(Request["num"]))
        {
            Response.Write("<script type='text/javascript'>alert('号码数量不能为空且必须为整数');location.href='zmobiledataadd.aspx';</script>");
            Response.End();
        }
        t.num = int.Parse(Request["num"]);
        // voucher is checked the same way as num before it is parsed.
        if (string.IsNullOrEmpty(Request["voucher"]) || !DataValidate.IsNumber(Request["voucher"]))
        {
            Response.Write("<script type='text/javascript'>alert('下载扣量不能为空且必须为整数');location.href='zmobiledataadd.aspx';</script>");
            Response.End();
        }
        t.voucher = int.Parse(Request["voucher"]);

        ZmobiledataBLL bll = new ZmobiledataBLL();
        // A result above zero from Add is treated as success; any other result takes the failure
        // branch.
        if (bll.Add(t) > 0)
        {
            // The log entry records the client IP, the user and the outcome text.
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = "添加数据成功";
            l.userid = u.userid;
                     BLL.LogBLL bll1 = new BLL.LogBLL();
                     bll1.Add(l); 
                     
            
            Response.Write("<script type='text/javascript'>alert('添加数据成功');location.href='zmobiledata.aspx';</script>");
            Response.End();
        }


        else
        {
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = "添加数据失败";
            l.userid = u.userid;
            BLL.LogBLL bll1 = new BLL.LogBLL();
            bll1.Add(l); 
            Response.Write("<script type='text/javascript'>alert('添加数据失败');location.href='zmobiledata.aspx';</script>");
            Response.End();
        }
    }
    //获取文件扩展名
    private string GetExtension(string fileName)
    {
        try
        {
            // Without a dot, pos is -1 and Substring throws, which sends control to the catch.
            int pos = fileName.LastIndexOf(".");
            string ltp = fileName.Substring(pos, fileName.Length - pos);
            ltp = ltp.ToLower();
            if (".rar,.zip".IndexOf(ltp) == -1)
            {
                WriteJs("alert('尊敬的用户，你好，你所导入的文件格式不正确，只能导入 rar、zip 等类型的文件！');" +
                "location.href='zmobiledataadd.aspx';");
                return string.Empty;
            }
            return ltp;
        }
        catch (Exception exp)
        {
            WriteJs("alert('" + exp.Source + "');hostory.go(-1);");
            return string.Empty;
        }
    }

    //重命名文件后输出文件名
    private string GetSaveFilePath()
    {
        // The format uses "hh", a 12-hour clock, followed by four fractional-second digits.
        string filename = string.Empty;
        try
        {
            //重命名文件
            filename = DateTime.Now.ToString("yyyyMMddhhmmssffff");
        }
        catch (Exception exp)
        {

            // The message, the source and the full exception text are logged as three separate
            // entries.
            Common.LogsHelper.Error("zmobiledataadd {0} # ", exp.Message);
            Common.LogsHelper.Error("zmobiledataadd {0} # ", exp.Source);
            Common.LogsHelper.Error("zmobiledataadd {0} # ", exp.ToString());
            WriteJs("alert('程序异常，上传未成功。');" +
                    "location.href='zmobiledataadd.aspx';");
            filename = string.Empty;
        }
        return filename;
    }

    //写入Js输出到页面
    //jsContent Js脚本
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Ending the response here stops the page after the script is written.
        Response.End();
    }
}
