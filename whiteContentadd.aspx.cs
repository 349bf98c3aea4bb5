/*
 * Adds an entry that links a content string to an existing customer account, and builds option
 * markup for the form. On the first request, Page_Load checks the session user and the add-content
 * right. It then stores the user in u and the posted account, and passes action=add to add().
 * add() validates the input, saves the record, writes a notification and a log entry, and replies
 * with an alert script. getInterface reads u, so it relies on Page_Load having set it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Model;
using BLL;
using System.Text;
using System.Data;
using Common;

public partial class _whiteContentadd : Base
{
    user _user;

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    /// <summary>
    /// Filled from the request in Page_Load before add() runs; add() rejects an empty value.
    /// </summary>
    public String account { get; set; }
    whiteContent _whiteinfo;
    public whiteContent _white
    {
        get { return _whiteinfo; }
        set { _whiteinfo = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The checks and the add action run only on the initial request, not on postbacks.
        if (!IsPostBack)
        {
            object userinfoobj = Session["userinfo"];
            if (userinfoobj == null)
            {
                //未登录
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Users without the right get an alert that sends them to Default.aspx, and
            // Response.End stops the rest of the page.
            if (!checkright((int)RIGHTCODE.QX_CONTENT_ADD))
            {
                //无权限
                StringBuilder jsinfo = new StringBuilder();
                jsinfo.Append("<script language='javascript' defer>");
                jsinfo.AppendFormat("alert('{0}');", "无访问权限");
                jsinfo.AppendFormat("location.href='{0}'", "Default.aspx");
                jsinfo.Append("</script>");
                Response.Write(jsinfo.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            // Must be set before add() is called, because add() writes u.userid into its log
            // entries.
            u = (user)userinfoobj;


            #region 接收表单信息

            string actiontype = Request["action"];
            account = Request["account"];
            #endregion
            if (!String.IsNullOrEmpty(actiontype))
            {
                if (actiontype.Equals("add"))
                {
                    add();
                }
            }


        }

    }


    #region 添加
    /// <summary>
    /// Each rejection writes an alert that steps the browser back one page and ends the response,
    /// so a later step runs only when every earlier check passed.
    /// </summary>
    public void add()
    {
        // The content comes from the form field named mobile.
        string whiteContent = Request["mobile"];

        if (DataSecurity.checkSqlStr(whiteContent) == false)
        {
            Response.Write("<script type='text/javascript'>alert('报备内容包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }

        if (String.IsNullOrEmpty(account))
        {
            Response.Write("<script type='text/javascript'>alert('添加报备客户失败，请输入需要添加的客户账号');history.go(-1);</script>");
            Response.End();
        }

        UserBLL ub = new UserBLL();
        if (!ub.AccountExists(account))
        {
            Response.Write("<script type='text/javascript'>alert('添加报备客户失败，该客户账号不存在，请确认');history.go(-1);</script>");
            Response.End();
        }
        WhiteContentBLL mobilewhitebll = new WhiteContentBLL();

        // A result of 0 is rejected below as an unknown account, even after AccountExists passed.
        int userId = ub.GetUserId(account);

        Model.whiteContent _M = new Model.whiteContent();
        _M.WhiteContent = whiteContent;

        // int.Parse throws if any of these three fields is missing or not a whole number.
        _M.ForceInterfaceYD = int.Parse(Request["forceInterfaceYD"]);
        _M.ForceInterfaceLT = int.Parse(Request["forceInterfaceLT"]);
        _M.ForceInterfaceDX = int.Parse(Request["forceInterfaceDX"]);

        _M.UserId = userId;
        if (userId == 0)
        {
            Response.Write("<script type='text/javascript'>alert('添加报备客户失败，该客户账号不存在，请确认');history.go(-1);</script>");
            Response.End();
        }
        // A return above zero counts as success. Both outcomes log the current user's id and send
        // the browser to whiteContent.aspx.
        if (mobilewhitebll.Add(_M) > 0)
        {

            //添加一条通知
            var _Blln = new NotifyBLL();
            _Blln.Add(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);


            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加免审报备客户成功";
            log.userid = u.userid;
            var bllw = new BLL.LogBLL();
            bllw.Add(log);

            Response.Write("<script type='text/javascript'>alert('添加免审报备客户成功');location.href='whiteContent.aspx';</script>");
            Response.End();
        }
        else
        {

            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加免审报备客户失败";
            log.userid = u.userid;
            var bllw = new BLL.LogBLL();
            bllw.Add(log);

            Response.Write("<script type='text/javascript'>alert('添加免审报备客户失败');location.href='whiteContent.aspx';</script>");
            Response.End();
        }
    }
    #endregion






    public string useradds()
    {
        StringBuilder sq = new StringBuilder();
        UserBLL ub = new UserBLL();

        // Offers only users who have no row in tbl_white_content yet.
        List<user> us = ub.GetModelList(" userid not in(select userid from tbl_white_content)");
        



        sq.Append("<select name=\"suisuse\" id=\"suisuse\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">");
        if (us != null && us.Count > 0)
        {
            foreach (Model.user user in us)
            {
                sq.Append("<option value=\"").Append(user.userid).Append("\">").Append(user.account).Append("</option>");
            }

        }
        else
        {
            // When no users remain, the page alerts and redirects instead of returning a list.
            Response.Write("<script type='text/javascript'>alert('所有用户已经存在了免审报备');location.href='whiteContent.aspx';</script>");
            Response.End();
        }
        sq.Append("</select>");
        return sq.ToString();
    }



    /// <summary>
    /// Returns bare option tags; the caller supplies the enclosing select.
    /// </summary>
    public string getInterface(string interfaceid, int interfacetype)
    {
        InterfaceBLL bll = new InterfaceBLL();
        // Types 0 and 1 are always included with the requested type, so interfacetype 2 gives
        // in(0,1,2).
        String where = " ismms=0 and errstatus=1 and interfacetype in(0,1," + interfacetype + ")";
        #region 版本限制
        var csonfig = base.getConfigInfo();
        // For anyone but the admin id, when the config's setuseagents is 1, the list narrows to
        // interfaces granted to this user in tbl_right.
        if (u.userid != (int)RIGHTCODE.ADMINRIGHT && csonfig != null && csonfig.setuseagents == 1)
        {
            //有版本限制
            where += (" and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ");
        }
        #endregion


        DataSet ds = bll.GetList(where);
        String strHtml = "";
        if (ds == null || ds.Tables.Count == 0) return "";
        // A null argument becomes empty so the Equals call below cannot throw. An option is
        // preselected only when its interfaceid text equals the argument.
        if (String.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                strHtml += "<option value=\"" + dr["interfaceid"] + "\" selected='selected'>" + dr["interfaceName"] + "</option>";
            }
            else
            {
                strHtml += "<option value=\"" + dr["interfaceid"] + "\">" + dr["interfaceName"] + "</option>";
            }
        }
        return strHtml;
    }


}
