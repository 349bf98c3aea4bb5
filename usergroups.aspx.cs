/*
 * Manages the signed-in user's SMS groups. On a request that is not a postback, Page_Load checks
 * the session and runs the authorization check, then branches on the "action" request value to
 * delete, add or edit a group. It then renders the user's groups as HTML table rows into
 * ViewState. Add and edit log their outcome and end the response with an alert script, while
 * delete falls through to the listing. Every method reads the field u, so Page_Load must assign it
 * before any of them runs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;
using Model;
using System.Collections;
using System.Collections.Generic;
using BLL;

public partial class usergroups : Base
{
    /// <summary>
    /// Session user set in Page_Load; its userid scopes every query, insert and log entry on this
    /// page.
    /// </summary>
    public user u;

    private int pageIndex = 1; //页码
    int recordCount;//总条数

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

    private IDictionary map = new Dictionary<String, String>(); //参数映射表
    public IDictionary ParmMap { get { return map; } set { map = value; } }

    private string _pageStr = "";
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    private string _groupname;
    public string groupname
    {
        get { return _groupname; }
        set { _groupname = value; }
    }

    private string _groupgreet;
    public string groupgreet
    {
        get { return _groupgreet; }
        set { _groupgreet = value; }
    }

    private string _greettime;
    public string greettime
    {
        get { return _greettime; }
        set { _greettime = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判断session是否存在
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Hands the request to session.aspx, and the following End stops this page so
                // nothing below runs without a user.
                Server.Transfer("session.aspx");
                Response.End();
            }

            //鉴权
            DataSecurity.ProcessRequest();

            u = (user)Session["userinfo"];
            string action = Request["action"];
            // A missing action becomes empty so the Equals calls below cannot throw and no branch
            // matches.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            
            if (action.Equals("del"))
            {
                // int.Parse throws on a missing or non-numeric groupid, so only a number reaches
                // the SQL text built in deletegroup and ownsgroup.
                int groupid = int.Parse(Request["groupid"]);
                deletegroup(groupid);
            }
            else if (action.Equals("add"))
            {
                addgroup();
            }
            else if (action.Equals("edit"))
            {
                editgroup();
            }
            // Only reached after a delete or no action, because add and edit end the response
            // themselves.
            ViewState["newsList"] = getList();
        }
    }

    public void addgroup()
    {
        Group g = new Group();
        g.groupname=Request["groupname"];
        g.groupgreet=Request["groupgreet"];
        g.userid=u.userid;
        GroupBLL bll=new GroupBLL();
        // A result of -1 is treated as failure; any other value counts as success.
        int ret = bll.Add(g);
        if (ret == -1)
        {
            Log l = new Log();
            l.ip = Utils.GetIp();
            l.content = "添加建立群组失败";
            l.userid = u.userid;
            LogBLL lbll = new LogBLL();
            lbll.Add(l);
            // history.go(-1) sends the browser back to the form it came from.
            Response.Write("<script type='text/javascript'>alert('添加建立群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        Log ll = new Log();
        ll.ip = Utils.GetIp();
        ll.content = "添加建立群组成功";
        ll.userid = u.userid;
        LogBLL logBll = new LogBLL();
        logBll.Add(ll);
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">" + "alert('添加建立群组成功！');location='usergroups.aspx'" + "</script>");
        Response.End();
    }
    
    public void deletegroup(int groupid)
    {
        // The log entry is written before the ownership check, so attempts on another user's group
        // are also recorded.
        Log l = new Log();
        l.ip = Utils.GetIp();
        l.content = "删除通讯组(" + groupid + ")";
        l.userid = u.userid;
        LogBLL lbll = new LogBLL();
        lbll.Add(l);
        if (ownsgroup(groupid))
        {
            // Client rows go first, filtered by both ids, then the group row; groupid 7 and userid
            // 3 give "delete from tbl_client where groupid=7 and userid=3".
            Common.DbHelperSQL.ExecuteSql("delete from tbl_client where groupid=" + groupid + " and userid=" + u.userid);
            new GroupBLL().Delete(groupid);
        }
    }

    private bool ownsgroup(int groupid)
    {
        // True when at least one group row has this groupid and the session userid.
        List<Group> gl = new GroupBLL().GetModelList(" groupid=" + groupid + " and userid=" + u.userid);
        return gl != null && gl.Count > 0;
    }


    public void editgroup() 
    {
        Group g = new Group();
        g.groupname = Request["groupname"];
        g.userid = u.userid;
        g.groupid = int.Parse(Request["groupid"]);
        g.groupgreet = Request["groupgreet"];
        GroupBLL bll = new GroupBLL();
        // A group the user does not own yields -1 and takes the same failure path as a failed
        // update.
        int ret = ownsgroup(g.groupid) ? bll.Update(g) : -1;
        if (ret == -1)
        {
            Log l = new Log();
            l.ip = Utils.GetIp();
            l.content = "修改群组失败";
            l.userid = u.userid;
            LogBLL lbll = new LogBLL();
            lbll.Add(l);
            Response.Write("<script type='text/javascript'>alert('修改群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        Log ll = new Log();
        ll.ip = Utils.GetIp();
        ll.content = "修改群组成功";
        ll.userid = u.userid;
        LogBLL logBll = new LogBLL();
        logBll.Add(ll);
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">" + "alert('修改群组成功！');location='usergroups.aspx'" + "</script>");
        Response.End();
    }

    public string getList() 
    {
        string str = "";
        // The constant " 1=1 " lets the user filter be appended with a leading "and".
        string strWhere = " 1=1 ";
        strWhere = strWhere + " and ( userid=" + u.userid + " )";
        GroupBLL bll = new GroupBLL();
        List<Group> gl = bll.GetModelList(strWhere);
        if (gl != null && gl.Count > 0)
        {
            // A fixed default-group row with groupid=0 is prepended, but only when the user has at
            // least one group; it has no delete or edit links.
            str += "<TR><td style='padding-left:5px;'>默认分组</td><td>亲爱的%name%，生日快乐，愿你天天快乐，年年好运</td><td><a href='send.aspx?action=group&groupid=0'>发短信</a></td></TR>";
            foreach (Group rv in gl)
            {
                str += "<TR><td style='padding-left:5px;'>";
                // Name and greeting are HTML-encoded before output; groupid is an int and is
                // written as is.
                str += HttpUtility.HtmlEncode(rv.groupname);
                str += "</td><td>";
                str += HttpUtility.HtmlEncode(rv.groupgreet);
                str += "</td><td><a href='#' onclick='delgroup(";
                str += rv.groupid;
                str += ")'>删除</a>|<a href='#' onclick='editgroup(";
                str += rv.groupid;
                str += ")'>编辑</a>|<a href='send.aspx?action=group&groupid=";
                str += rv.groupid;
                str += "'>发短信</a></td></TR>";
            }
        }
        else
        {
            // Placeholder row shown when the user has no groups.
            str += "<TR><td colspan='12' style='padding-left:5px;'>暂无信息</td></TR>";
        }
        return str;
    }
}
