/*
 * Manages the blacklist text files kept in the clientsite\black\black folder under
 * PubConstant.Path. Page_Load first requires a session user and right 622. It then uses the
 * "action" request value to either save an uploaded .txt file and write a log entry, or delete a
 * named file; both branches redirect back to blackFile.aspx. On a first, non-action load,
 * getList's HTML table of the folder's files is stored in ViewState. Helpers also remove
 * blacklisted numbers through BlackBLL and add valid mobile numbers read from a stream.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Net.Mail; 
using System.IO;
using BLL;
using Model;
using System.Web;
using Common;
public partial class _blackFile : Common.Base
{
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    private string _mobile = "";
    public user u;
    protected void Page_Load(object sender, EventArgs e)
	{
      
        // A missing session user is sent to session.aspx before any rights check.
        object userinfo = Session["userinfo"];
			if (userinfo == null)
			{
                Server.Transfer("session.aspx"); //验证SESSION是否已经过期
                Response.End();
			}
            StringBuilder tip;
            // Without right 622 a script alerts and redirects to Default.aspx, and Response.End
            // stops the rest of the page.
            if (!checkright(622))
            {
                tip = new StringBuilder();
                tip.Append("<script language='javascript' defer>");
                tip.AppendFormat("alert('{0}');", "无访问权限");
                tip.AppendFormat("location.href='{0}'", "Default.aspx");
                tip.Append("</script>");
                Response.Write(tip.ToString());
                Response.End();
            }
			DataSecurity.ProcessRequest();//安全认证
            u = (user)Session["userinfo"];//读取session
            string action = Request["action"]; //读取客户端操作
            // A missing action becomes "" so the Equals calls below cannot hit null.
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("add"))
            {
                HttpPostedFile f = file1.PostedFile;
                string fileExt = System.IO.Path.GetExtension(f.FileName);
                // GetExtension gives "" for names without an extension, and the comparison ignores
                // case, so "list.TXT" is accepted.
                if (fileExt == null || fileExt == "" || fileExt.ToLower() != ".txt")
                {
                    tip = new StringBuilder();
                    tip.Append("<script language='javascript' defer>");
                    tip.AppendFormat("alert('{0}');", "只允许上传txt类型的文件！");
                    tip.Append("history.back();");
                    tip.Append("</script>");
                    Response.Write(tip.ToString());
                    Response.End();
                }
                // Path.GetFileName drops any directory part the client sent, so only the bare name
                // is joined to the folder.
                f.SaveAs(PubConstant.Path + "clientsite\\black\\black\\" + Path.GetFileName(f.FileName));
                Log ll = new Log();
                ll.ip = Utils.GetIp();
                ll.content = "黑名单文件" + f.FileName + "上传成功";
                ll.userid = u.userid;
                new LogBLL().Add(ll);
                // Redirecting after the save means a browser refresh does not resend the upload.
                Response.Redirect("blackFile.aspx");
                Response.End();
            }
            else if (action.Equals("del"))
            {
                FileName = Request["FileName"];
                // Deletion needs right 6222, a non-empty name with no '\\', '/' or ':' so it stays
                // inside the folder, and an existing file; otherwise the page just redirects.
                if (checkright(6222) && !String.IsNullOrEmpty(FileName) && FileName.IndexOfAny(new char[] { '\\', '/', ':' }) < 0
                    && File.Exists(PubConstant.Path + "clientsite\\black\\black\\" + FileName))
                {
                    File.Delete(PubConstant.Path + "clientsite\\black\\black\\" + FileName);
                }
                Response.Redirect("blackFile.aspx");
                Response.End();
            }
            // The list is built only on the first load; postbacks reuse the ViewState copy.
            if (!IsPostBack)
            {
                ViewState["fileList"] = getList();
            }
    }
    /// <summary>
    /// Builds one table row per .txt file directly in the folder, with the name HTML-encoded, a
    /// URL-escaped download link and, for right 6222, a delete link that calls the client-side
    /// delblack.
    /// </summary>
    public string getList()
    {
        StringBuilder sb = new StringBuilder();
        DirectoryInfo sub = new DirectoryInfo(PubConstant.Path + "clientsite\\black\\black\\");
        foreach (FileInfo fi in sub.GetFiles("*.txt", SearchOption.TopDirectoryOnly))
        {
            sb.Append("<TR><td>").Append(HttpUtility.HtmlEncode(fi.Name)).Append("</td>");
            sb.Append("<td><a href='").Append(Common.PubConstant.Url).Append("black/black/").Append(HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(fi.Name))).Append("' title='请使用右键另存为'>下载文件</a>");
            if (checkright(6222))
            {
                sb.Append("|<a href='#' onclick='delblack(\"").Append(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(fi.Name))).Append("\");'>删除</a>");
            }
            sb.Append("</td></TR>");
        }
        return sb.ToString();
    }
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
	public void delBlack(string mobile) 
	{
        BlackBLL lff = new BlackBLL();
        lff.Delete(mobile);
	}
    public void delBlacks(string mobiles) 
	{
        if (String.IsNullOrEmpty(mobiles))
        {
            return;
        }
        StringBuilder list = new StringBuilder();
        foreach (string item in mobiles.Split(','))
        {
            // Keeps only digits and '+', so " 138-0013x" becomes "1380013"; entries left empty are
            // skipped, and "1,2" becomes '1','2' in the IN list.
            string number = new string(item.Where(ch => char.IsDigit(ch) || ch == '+').ToArray());
            if (number.Length == 0)
            {
                continue;
            }
            if (list.Length > 0)
            {
                list.Append(",");
            }
            list.Append("'").Append(number).Append("'");
        }
        // If no entry has any digits, no delete statement is sent.
        if (list.Length == 0)
        {
            return;
        }
        BlackBLL lff = new BlackBLL();
        lff.Deletes("delete from tbl_black where mobile in(" + list.ToString() + ")");
	}
    protected void WriteJs(string jsContent)
    {
        StringBuilder tip = new StringBuilder();
        tip.Append("<script language='javascript' type='text/javascript'>");
        tip.AppendFormat(jsContent);
        tip.Append("</script>");
        Response.Write(tip.ToString());
        // Response.End stops the page right after the script is written.
        Response.End();
    }
    private string _fileName;
    public string FileName
    {
        set { _fileName = value; }
        get { return _fileName; }
    }
    /// <summary>
    /// 读取流中的手机号码
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private int ReadStreamPhones(Stream stream)
    {
        int ret;
        StreamReader streamReader = new StreamReader(stream);
        string xh = "";
        int xj = 1;
        // Each non-empty line that passes DataValidate.IsMobile is added as its own blacklist
        // record; the method returns 0 whatever was added.
        while ((xh = streamReader.ReadLine()) != null)
        {
            if (!String.IsNullOrEmpty(xh))
            {
                if (DataValidate.IsMobile(xh))
                {
                    Model.black a = new Model.black();
                    a.mobile = xh;
                    new BlackBLL().Add(a);
                }
            }
            xj++;
        }
        // Closing the reader also closes the underlying stream.
        streamReader.Close();
        ret = 0;
        return ret;
    }
}
