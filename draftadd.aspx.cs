/*
 * Saves a text-message draft for the signed-in user. On a first (non-postback) load, Page_Load
 * checks that session key "userinfo" holds a user and that checkright(14) passes, stores that user
 * in u, and calls add when the action parameter is "add". add checks the sms parameter, marks
 * drafts longer than 70 characters as long, saves through DraftBLL, and writes a log entry with
 * the client IP whether or not the save works. It answers with an alert script that returns to
 * draft.aspx, and every outcome ends the response.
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
using Common;
using System.Text;

public class _draftadd : Common.Base
{
    private user _user;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(14))
            {
                StringBuilder jsStr = new StringBuilder();
                jsStr.Append("<script language='javascript' defer>");
                jsStr.AppendFormat("alert('{0}');", "无访问权限");
                jsStr.AppendFormat("location.href='{0}'", "Default.aspx");
                jsStr.Append("</script>");
                Response.Write(jsStr.ToString());
                Response.End();
            }
            // Must be set before add runs, because add reads u.userid for both the draft and the
            // log entry.
            this.u = (user)obj;
            string action = Request["action"];
            // Request[...] looks in the query string, form, cookies and server variables, so
            // action may come from any of them.
            if (!String.IsNullOrEmpty(action) && action.Equals("add"))
            {
                this.add();
            }
        }
    }
    
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public void add()
    {
        _draft dd = new _draft();
        if(String.IsNullOrEmpty(Request["sms"]))
        {
            Response.Write("<script type='text/javascript'>alert('短信内容不能为空');location.href='draft.aspx';</script>");
            Response.End();
        }
        dd.content = Request["sms"];
        // Length counts UTF-16 code units: a 70-character message gives islong 0, and 71
        // characters give 1.
        if(dd.content.Length > 70)
        {
            dd.islong = 1;
        }
        else
        {
            dd.islong = 0;
        }
        dd.userid = u.userid;
        DraftBLL dbll = new DraftBLL();
        // Only a result above zero counts as saved; zero or less takes the failure branch.
        if(dbll.Add(dd) > 0)
        {
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "添加草稿成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加短信成功');location.href='draft.aspx';</script>");
            Response.End();
        }
        else
        {
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "添加草稿失败";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加短信失败');location.href='draft.aspx';</script>");
            Response.End();
        }
    }
    
    /// <summary>
    /// Wraps jsContent in a script element, writes it and ends the response, so nothing after a
    /// call runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strJs = new StringBuilder();
        strJs.Append("<script language='javascript' type='text/javascript'>");
        strJs.AppendFormat(jsContent);
        strJs.Append("</script>");
        Response.Write(strJs.ToString());
        Response.End();
    }
}
