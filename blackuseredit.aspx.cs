/*
 * Edits the mobile-number list of one blacklist record. On the first request it requires a session
 * user, checks access rights and loads the record named by the id query value. When action is
 * edit, it cleans and deduplicates the submitted numbers, saves them, logs the outcome and returns
 * to the blacklist page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using BLL;
using Model;
using Common;
using System.Text;

public class _blackuseredit : Base, System.Web.SessionState.IRequiresSessionState
{
    private Model.user _user;
    public Model.user u
    {
        get { return this._user; }
        set { this._user = value; }
    }

    private Model.Blackuser _Blackuserinfo;
    public Model.Blackuser _Blackuser
    {
        get { return this._Blackuserinfo; }
        set { this._Blackuserinfo = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work, including saving, happens only on the first request, so a postback of this
        // page does nothing.
        if (!IsPostBack)
        {
            Object _user = Session["userinfo"];
            if (_user == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(6017))
            {
                System.Text.StringBuilder _str = new System.Text.StringBuilder();
                _str.Append("<script language='javascript' defer>");
                _str.AppendFormat("alert('{0}');", "无访问权限");
                _str.AppendFormat("location.href='{0}'", "Default.aspx");
                _str.Append("</script>");
                Response.Write(_str.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();

            // u must be set before edit runs, because edit reads u.userid for the log entry.
            u = (Model.user)_user;
            //判断ID不为空
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // An id that is not an integer makes int.Parse throw here.
                _Blackuser = new BlackuserBLL().GetModel(int.Parse(Request["id"]));
            }
            else
            {
                Response.Redirect("blackuser.aspx");
                Response.End();
            }
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                string _action = Request["action"];
                if (!string.IsNullOrEmpty(_action) && _action.Equals("edit"))
                {
                    edit();
                }
            }
        }
    }
    public void edit()
    {
        // Line breaks become commas, and underscores, hyphens and spaces are removed, so
        // "12-34\r\n56 78" becomes "1234,5678". The ",," replacement runs once, so three commas in
        // a row still leave two.
        string mobiles = Request["mobile"].Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        int id = int.Parse(Request["id"]);

        if (!Common.DataSecurity.checkSqlStr(mobiles))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        var mobilearr = mobiles.Split(",".ToCharArray()); //手机号
        int mobilearr_count = mobilearr.Length; //总的号码数量
        string mobile_tmp = ""; //每次比较一个号码
        StringBuilder sb = new StringBuilder(); //去重后的号码
        // The dictionary records numbers already kept, so repeats are skipped and first-seen order
        // is preserved.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        for (int i = 0; i < mobilearr_count; i++)
        {
            mobile_tmp = mobilearr[i].Trim();
            if (DataValidate.IsMobileSegm(mobile_tmp) && !dic.ContainsKey(mobile_tmp))
            {
                sb.Append(",").Append(mobile_tmp);
                dic[mobile_tmp] = mobile_tmp;
            }
        }
        string mobile = "";
        // Each kept number was prefixed with a comma, so Substring(1) turns ",A,B" into "A,B". If
        // none passed the check, mobile stays empty and the record is saved with no numbers.
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
            mobile = sb.ToString().Substring(1);
        }

        Model.Blackuser _black = new Model.Blackuser();
        _black.mobile = mobile;
        _black.id = id;

        // Any positive result from Update counts as success. Both branches log the client IP and
        // user id, then alert and go back to blackuser.aspx.
        if (new BlackuserBLL().Update(_black) > 0)
        {
            Model.Log l = new Model.Log();
            l.ip = Utils.GetIp();
            l.content = "编辑id" + id + "黑名单成功";
            l.userid = u.userid;
            new LogBLL().Add(l);

            Response.Write("<script type='text/javascript'>alert('编辑黑名单成功');location.href='blackuser.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log l = new Model.Log();
            l.ip = Utils.GetIp();
            l.content = "编辑id" + id + "黑名单失败";
            l.userid = u.userid;
            new LogBLL().Add(l);

            Response.Write("<script type='text/javascript'>alert('编辑黑名单失败');location.href='blackuser.aspx';</script>");
            Response.End();
        }
    }
}
