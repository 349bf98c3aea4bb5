/*
 * Loads or updates one member group, picked by the action request value. Page_Load first needs a
 * session user and a passing checkright(50101) call, then stores that user in u. With action
 * "edit" it saves the posted fields through TblMemberGroupBLL and ends the response with an alert
 * script. With action "init" and a custgroupid it loads that group into client for the page.
 */
using System;
using System.Web;
using System.Web.UI;
using Model;
using BLL;
using System.Text;
using System.Web.UI.HtmlControls;

public partial class membergroupedit : Common.Base
{
    #region  变量

    /// <summary>
    /// Filled only by init, so it stays null unless action is "init" and custgroupid is non-empty.
    /// </summary>
    private TblMemberGroup _client;
    private string _custgroupid;
    private user _user;
    #endregion

    #region 属性

    public TblMemberGroup client
    {
        get { return _client; }
        set { _client = value; }
    }

    public string custgroupid
    {
        set { _custgroupid = value; }
        get { return _custgroupid; }
    }

    public user u
    {
        set { _user = value; }
        get { return _user; }
    }

    #endregion
    #region 事件

    //页面初化
    protected void Page_Load(object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!checkright(50101))
        {
            StringBuilder js = new StringBuilder();
            js.Append("<script language='javascript' defer>");
            js.AppendFormat("alert('{0}');", "无访问权限");
            js.AppendFormat("location.href='{0}'", "Default.aspx");
            js.Append("</script>");
            Response.Write(js.ToString());
            Response.End();
        }
        // Must run before edit, since edit reads u.userid for the log entry.
        u = (user)userinfo;
        //判断是什么操作（edit-修改）
        string action = Request["action"];
        if (!string.IsNullOrEmpty(action))
        {
            if (action.Equals("edit"))
            {
                // edit always ends the response, so the init branch below is reached only for
                // other actions.
                edit();
            }
        }
        //存储ID
        custgroupid = Request["custgroupid"];
        //初始化数据
        if (!string.IsNullOrEmpty(custgroupid))
        {
            if (!string.IsNullOrEmpty(action))
            {
                if (action.Equals("init"))
                {
                    init();
                }
            }
        }
    }
    #endregion

    #region 函数

    //初始化
    protected void init()
    {
        TblMemberGroupBLL tmgbll = new TblMemberGroupBLL();
        // int.Parse throws on a non-numeric custgroupid such as "abc".
        client = tmgbll.GetModel(int.Parse(custgroupid));
    }

    public void edit()
    {
        //参数存储
        TblMemberGroup client = new TblMemberGroup();
        client.groupname = Request["custgroupname"];
        client.groupgreet = Request["custgroupdesc"];
        client.groupid = int.Parse(Request["custgroupid"]);

        TblMemberGroupBLL custbll = new TblMemberGroupBLL();
        // A result above zero counts as success; zero or less shows the failure alert and writes
        // no log.
        int code = custbll.Update(client);
        if (code > 0)
        {
            //记录操作日志
            Log log = new Log();
            log.ip = Common.Utils.GetIp();
            log.content = "编辑会员群组(" + client.groupname + ")成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            // Both outcomes send the parent frame back to membergroup.aspx through
            // locationframehref.
            Response.Write("<script type='text/javascript'>alert('编辑会员群组成功');parent.locationframehref('membergroup.aspx');</script>");
            Response.End();
            return;
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('编辑会员群组失败');parent.locationframehref('membergroup.aspx');</script>");
            Response.End();
            return;
        }
    }

    #endregion
}
