/*
 * Builds an HTML table of stored common SMS messages, one page at a time, for a logged-in user who
 * holds right 13, and lets top-level accounts delete entries. On the first request, Page_Load
 * checks the session and the right, then runs request filtering. It then stores the session user
 * in CurrentUser and handles an optional action=del. Last, it calls getList and keeps the row
 * markup in ViewState["smsList"]. getList reads CurrentUser and also fills RecordCount and
 * pageStr, so it must run after CurrentUser is set.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using BLL;
using Model;

public class CommonSmsPage : Common.Base
{
    public Model.user CurrentUser;
    /// <summary>
    /// Rows per page; the same value goes to both the data query and the pager.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _pageStr = "";
    private int recordCount = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            object obj = this.Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // A user without the right gets a script alert and a redirect, and Response.End stops
            // the page before any list is built.
            if (!checkright(13))
            {

                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            CurrentUser = (Model.user)this.Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) { action = ""; }
            // Only accounts with parentuserid 0 may delete; getList uses the same check to show
            // the delete and edit links. int.Parse throws if smsid is missing or not numeric.
            if (action.Equals("del") && CurrentUser.parentuserid == 0)
            {
                deleteSms(int.Parse(Request["smsid"]));
            }
            // The markup is built only on the first request, so ViewState carries it across
            // postbacks.
            this.ViewState["smsList"] = getList();
        }
    }
    public void deleteSms(int smsid)
    {
        // The log entry is written before the delete runs.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "删除常用短信成功";
        log.userid = CurrentUser.userid;
        new BLL.LogBLL().Add(log);

        BLL.SmsBLL bll = new BLL.SmsBLL();
        bll.Delete(smsid);
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    /// <summary>
    /// 获取常用短信列表
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        String str = "";
        string strWhere = " 1=1 ";
        // This local shadows the field; it receives the total count from GetPageList and is copied
        // to RecordCount below.
        int recordCount = 0;
        string columns = "*";
        string orderby = "order by smsid desc";
        BLL.SmsBLL smsBLL = new BLL.SmsBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model._sms> list = smsBLL.GetPageList(pageSize, PageIndex, strWhere, columns, out recordCount, orderby);
        if (list != null && list.Count > 0)
        {
            foreach (var model in list)
            {
                // The text is URL-encoded for the query and then attribute-encoded for the href,
                // so "a&b" becomes send.aspx?sms=a%26b.
                string sendUrl = HttpUtility.HtmlAttributeEncode("send.aspx?sms=" + HttpUtility.UrlEncode(Convert.ToString(model.sms)));
                str += "<TR><td style='padding-left:5px;width:100px;'>" + HttpUtility.HtmlEncode(model.smstype) + "</td><td style='width:100px;'>" + HttpUtility.HtmlEncode(model.subsmstype) + "</td><td style='width:600px;word-break:break-all;'><a href='" + sendUrl + "' title='点击发送'>" + HttpUtility.HtmlEncode(model.sms) + "</a></td><td style='padding-left:10px;'>";
                if(CurrentUser.parentuserid == 0){
                    str+="<a href='common.aspx?action=del&smsid=" + model.smsid + "'>删除</a> | <a href='commonedit.aspx?smsid="+model.smsid+"'>编辑</a> |";
                }
                str +=" <a href='" + sendUrl + "'>发短信</a></td></TR>";
            }

        }
        else
        {

            // An empty or null list gives one placeholder row spanning the four columns.
            str += "<TR><td colspan='4' style='padding-left:5px;'>暂无常用短信</td></TR>";
        }
        RecordCount = recordCount;

        // The same page value is parsed again, so page and PageIndex match.
        int page = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "", "", "", "个信息");

        return str;
    }
}
