/*
 * Handles a page for editing one agent record chosen by the clientid request value, on requests
 * that are not postbacks. It requires a signed-in user in session and the right checked by
 * checkright, otherwise it stops and redirects. It then loads the agent into userinfo. When action
 * is "edit", edit() copies the submitted fields onto the stored record, saves it, logs the outcome
 * under the session user, and ends with a browser alert and redirect.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using Common;
using Model;
using BLL;

public class _agentsedit : global::Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private Model.user _user;
    private Model.agents _userinfo;
    /// <summary>
    /// DefaultProfile 的自动属性。
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// global_asax 的自动属性。
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // Session "userinfo" holds the signed-in Model.user; Server.Transfer ends this page's
            // execution, so nothing below runs without it.
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // On a failed check the page emits a script that alerts and sends the browser to
            // Default.aspx, and Response.End stops further processing.
            if (!checkright(1010503))//检查权限
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();

            }
            DataSecurity.ProcessRequest();
            // u is set only after both checks pass; edit() reads realname and userid from it for
            // the log entry.
            u = (Model.user)obj;

            // A missing or empty clientid sends the user back to agents.aspx; a non-numeric one
            // makes int.Parse throw.
            if (!String.IsNullOrEmpty(Request["clientid"]))
            {
                userinfo = new agentsBLL().GetModel(int.Parse(Request["clientid"]));
            }
            else
            {
                Response.Redirect("agents.aspx");
                Response.End();
            }


            string action;
            action = Request["action"];
            // Because this block sits inside !IsPostBack, edit runs only for non-postback requests
            // carrying exactly the lowercase action "edit".
            if (!String.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }


        }

    }

    public Model.user u
    {
        set
        {
            this._user = value;
        }
        get
        {
            return _user;
        }
    }

    public Model.agents userinfo
    {
        set
        {
            this._userinfo = value;
        }
        get
        {
            return _userinfo;
        }
    }
    public void edit()
    {
        agentsBLL bll=new agentsBLL();
		// The record is reloaded from storage, so fields not copied from the request below keep
		// their stored values.
		Model.agents model=bll.GetModel(int.Parse(Request["clientid"]));
		
		model.clientid=  int.Parse(Request["clientid"]);
        model.clientname = Request["clientname"];
		model.mobile=Request["mobile"];
		model.clientip=Request["clientip"];
		model.clientaccount=Request["clientaccount"];
		model.clientpwd=Request["clientpwd"];
		model.birthday=Request["birthday"];
		model.call=Request["call"];
		model.qq=Request["qq"];
		model.address=Request["address"];
		model.post=Request["post"];
		model.company=Request["company"];
		model.compaymobile=Request["compaymobile"];
		model.email=Request["email"];
		model.remark=Request["remark"];

        Model.Log l;
		
		// An Update result above zero counts as success; either branch writes a log entry before
		// ending the response.
		if ( bll.Update(model)>0 )
		{
            l = new Model.Log();

            l.ip = Utils.GetIp();
            l.content = u.realname + "编辑代理商信息成功";
            l.userid = u.userid;
            new LogBLL().Add(l);


            Response.Write("<script type='text/javascript'>alert('编辑代理商成功');location.href='agents.aspx';</script>");
            Response.End();
		}
        else
        {

            l = new Model.Log();

            l.ip = Utils.GetIp();
            l.content = u.realname + "编辑代理商信息失败";
            l.userid = u.userid;
            new LogBLL().Add(l);


            // history.go(-1) returns the browser to the form it submitted.
            Response.Write("<script type='text/javascript'>alert('编辑代理商失败');history.go(-1);</script>");
            Response.End();
        }
    }

}
