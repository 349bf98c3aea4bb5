/*
 * Adds a news item on this page's first load and assigns it to recipient users. Page_Load requires
 * a session user and a permission check, stores the user in u, and calls add when the request's
 * action is "add". add saves the item, writes one relation row per recipient, logs the action and
 * ends with an alert script that redirects. Recipients come from a comma-separated userid field;
 * when it is empty, they are queried from the user table, narrowed by the current user's type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;

public class _newsadd : Common.Base
{
    #region 请求UID
    /// <summary>
    /// Set from the session in Page_Load before add runs; add reads its userid and usertype.
    /// </summary>
    private Model.user _user;
    public Model.user u
    {
        get
        {
            return this._user;
        }
        set
        {
            this._user = value;
        }
    }

    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip both the checks and add.
        if (!IsPostBack)
        {

            object o = Session["userinfo"];
            //没有登录
            if (o == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            System.Text.StringBuilder sb;
            // Users failing check 68 get an alert and a script redirect to Default.aspx;
            // Response.End stops the request before u is set.
            if (!checkright(68))
            {
                sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");

                Response.Write(sb.ToString());
                Response.End();
            }
            u = (Model.user)o;
            string action = Request["action"];
            // The comparison is case-sensitive, so only exactly "add" triggers saving.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }
    public void add()
    {
        Model.news model = new Model.news();
        model.title = Request["title"];
        string userids = Request["userid"];
        model.content = Request["content"];
        // int.Parse throws when issees is absent or non-numeric, before anything is saved.
        model.issees = int.Parse(Request["issees"]);
        model.optuserid = u.userid;

        BLL.NewsBLL bll = new BLL.NewsBLL();
        int result = bll.Add(model);
        // The result is used as the new news id; relation rows are written only when it is
        // positive.
        if (result > 0)
        {
            // This single instance is reused, and only userid changes between Add calls, so every
            // row shares newid, optuserid and isact 1.
            Model.newsRelation model1 = new Model.newsRelation();
            model1.newid = result;
            model1.optuserid = u.userid;
            model1.isact = 1;
            BLL.NewsRelationBLL bll1 = new BLL.NewsRelationBLL();
            if (!string.IsNullOrEmpty(userids))
            {
                // Entries failing IsNumber are skipped, so "3,,5" adds rows for users 3 and 5
                // only.
                string[] ids = userids.Split(",".ToCharArray());
                for (int i = 0; i < ids.Length; i++)
                {
                    if (Common.DataValidate.IsNumber(ids[i]))
                    {
                        model1.userid = int.Parse(ids[i]);
                        bll1.Add(model1);
                    }
                }
            }
            else
            {
               //都不选
                string strWhere = " 1=1 and isdelete=0 and parentuserid<>0 ";
                // Business, service and manager users keep only users whose matching column holds
                // their own userid; other types use the base filter alone.
                if (u.usertype == Common.UserType.business)
                {
                    strWhere += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
                }
                else if (u.usertype == Common.UserType.service)
                {
                    strWhere += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
                }
                else if (u.usertype == Common.UserType.manager)
                {
                    strWhere += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
                }
                int recordCount = 0;
                BLL.UserBLL userBll = new BLL.UserBLL();
                List<Model.user> list = userBll.GetPageList(100000, 1, strWhere, "*", out recordCount, "order by userid desc");
                // A null or empty list adds no relation rows.
                if (list != null && list.Count > 0)
                {
                    foreach (Model.user item in list)
                    {
                        model1.userid = item.userid;
                        bll1.Add(model1);
                    }
                }
            }
        }

        //添加日志信息
        Model.Log model2 = new Model.Log();
        // The log entry and success alert run whether or not the insert returned a positive id.
        model2.ip = Common.Utils.GetIp();
        model2.content = "添加公告(" + model.title + ")成功";
        model2.userid = u.userid;
        BLL.LogBLL bll2 = new BLL.LogBLL();
        bll2.Add(model2);
        // The alert shows, then the browser goes to news.aspx; Response.End sends nothing further.
        Response.Write("<script type='text/javascript'>alert('添加公告成功');location.href='news.aspx';</script>");

        Response.End();
    }
    /// <summary>
    /// Wraps jsContent in a script element, writes it and ends the response, so code after a call
    /// never runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder strScript = new System.Text.StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        strScript.Append(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());

        Response.End();
    }
}
