/*
 * Code-behind for a page that lists, for one announcement picked by the newid query value, the
 * customers linked to it, limited by the role of the signed-in user. On first load Page_Load
 * checks the session user and checkright(68), loads the news model, and for action "show" stores
 * the HTML from getList in ViewState under "userList". getList builds a WHERE clause from the
 * user's type and the announcement's relation rows, fetches one page of users through UserBLL and
 * renders them as table rows. edit saves a new title and content for an announcement, logs the
 * outcome and sends the browser back to news.aspx.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BLL;
using Model;
using Common;

public partial class _newspreview : Common.Base
{
    /// <summary>
    /// With GetPageList, a page size of 1000 means up to 1000 linked users appear on one page.
    /// </summary>
    private int pageSize = 1000;
    private int pageIndex = 1;
    private string _pageStr = "";
    private Model.user _user;
    private Model.news _news;
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The session object is cast to Model.user and kept in u, which getList and edit read,
            // so it must be set before either runs.
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // When the check fails, a script alerts the message and sends the browser to
            // Default.aspx, and Response.End stops the rest of the request.
            if (!checkright(68))
            {
                StringBuilder strTemp = new StringBuilder("");
                strTemp.Append("<script language='javascript' defer>");
                strTemp.AppendFormat("alert('{0}');", "无访问权限");
                strTemp.AppendFormat("location.href='{0}'", "Default.aspx");
                strTemp.Append("</script>");
                Response.Write(strTemp.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)obj;
            // A newid that is present but not numeric makes int.Parse throw; a missing newid
            // redirects to news.aspx.
            if (!string.IsNullOrEmpty(Request["newid"]))
            {
                news = new NewsBLL().GetModel(int.Parse(Request["newid"]));
            }
            else
            {
                Response.Redirect("news.aspx");
                Response.End();
            }
            string action = Request["action"];
            // Only action "show" builds the list; any other value, including none, redirects to
            // news.aspx.
            if (!string.IsNullOrEmpty(action) && action.Equals("show") )
            {
                this.ViewState["userList"] = getList(int.Parse(Request["newid"]));
            }
            else
            {
                Response.Redirect("news.aspx");
                Response.End();
            }
        }
    }
    public string getList(int newid)
    {

        string StrHtml = "";
        // The base filter keeps undeleted users whose parentuserid is not zero.
        string strWhere = " 1=1 and isdelete=0 and parentuserid<>0 ";
        int count = 0;
        //权限查询判断
        if (u.usertype == UserType.business)
        {
            strWhere += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {
            strWhere += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)//管家经理
        {
            strWhere += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        // Keeps only users linked to this announcement in tbl_news_relation.
        strWhere += " and userid in (select userid from tbl_news_relation where newid=" + newid + ")";
        string fldName = "*";
        string ordbyName = "order by userid desc";
        UserBLL bll = new UserBLL();
        // The page query value is read through StrToInt with 1 as the fallback.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<user> list = bll.GetPageList(pageSize, PageIndex, strWhere, fldName, out count, ordbyName);
        if (list != null && list.Count > 0)
        {
            //读取通知用户
            foreach (user item in list)
            {
                user parentuser = bll.GetModel(item.parentuserid);
                string parentusername = "";
                if (parentuser != null)
                {
                    parentusername = parentuser.company;
                }
                // Each user becomes one row with two HTML-encoded cells: real name, then company.
                StrHtml += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(item.realname) + "</td><td>" + HttpUtility.HtmlEncode(item.company) + "</td></TR>";
            }
           
        }
        else
        {
            // A null or empty result gives a single row spanning both columns.
            StrHtml += "<TR><td colspan='2' style='padding-left:5px;'>暂无客户</td></TR>";
        }
        return StrHtml;
    }
    #region 属性
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public Model.news news//公告
    {
        get { return _news; }
        set { _news = value; }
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
    #endregion
    /// <summary>
    /// Builds the model from the newid, title and content request values, so newid must be numeric.
    /// </summary>
    public void edit()
    {
        Model.news n = new Model.news();
        n.newid = int.Parse(Request["newid"]);
        n.title = Request["title"];
        n.content = Request["content"];
        NewsBLL b = new NewsBLL();
        // An Update result above zero counts as success. Both branches log the IP, the title and
        // the user, then alert and return to news.aspx.
        if (b.Update(n) > 0)
        {
            Log l = new Log();
            l.ip = Utils.GetIp();
            l.content = "编辑公告(" + n.title + ")成功";
            l.userid = u.userid;
            new LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('编辑公告成功');location.href='news.aspx';</script>");
            Response.End();
        }
        else
        {
            Log l = new Log();
            l.ip = Utils.GetIp();
            l.content = "编辑公告(" + n.title + ")失败";
            l.userid = u.userid;
            new LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('编辑公告失败');location.href='news.aspx';</script>");
            Response.End();
        }
    }
}
