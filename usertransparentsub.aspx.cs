/*
 * Moves a customer under a new parent account. Page_Load sends visitors without a session user to
 * session.aspx, and those without the right checked by checkright to a script that alerts and
 * redirects. Otherwise it copies userid, account and transType from the request into the
 * properties and calls trans only when action is "send". trans looks up the target account through
 * UserBLL, rejects invalid targets, rewrites the source user's parentuserid, logs the change and
 * answers through WriteJs, which ends the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.SessionState;
using Common;
using Utils = Common.Utils;
using DataSecurity = Common.DataSecurity;
using Model;
using BLL;
public partial class userTransParentSub : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Replaced by the session user in Page_Load, then used by trans for the log's account and
    /// userid.
    /// </summary>
    public user u = new user();
    protected void Page_Load(object sender, EventArgs e)
    {
            // A null value under "userinfo" means no one is logged in.
            object loginuser = Session["userinfo"];
            if (loginuser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
          
              //检查访问权限
        if (!this.checkright((int)EN_Rights.客户管理_转移下级))
        {
            // Builds a script that shows an alert and then loads Default.aspx; Response.End keeps
            // the rest of Page_Load from running.
            StringBuilder sbtexttip = new StringBuilder();
            sbtexttip.Append("<script language='javascript' defer>");
            sbtexttip.AppendFormat("alert('{0}');", "无访问权限");
            sbtexttip.AppendFormat("location.href='{0}'","Default.aspx");
            sbtexttip.Append("</script>");
            Response.Write(sbtexttip.ToString());
            Response.End(); 
        }

        DataSecurity.ProcessRequest();

        u = (Model.user)Session["userinfo"];
        // userid is the customer being moved, account is the login of the new parent, and
        // transType picks the page reloaded afterwards.
        userid=Request["userid"]; 
        account=Request["account"];
        transType = Request["transType"]; 
        string action = Request["action"];
         // Equals is case-sensitive, so only the exact value "send" performs the change; any other
         // request only renders the page.
         if (!string.IsNullOrEmpty(action) && action.Equals("send"))
            {
           trans();
        }
    }

    #region Properties
    private string _userid = "";
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
    private string _account = "";
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _transType = "";
    public string transType
    {
        get { return _transType; }
        set { _transType = value; }
    }
    #endregion
    private void trans() {
         UserBLL bll=new UserBLL();
        
        if (bll.AccountExists(account.Trim())) {
            int userIDTarget = bll.GetUserId(account.Trim());
            user model = bll.GetModel(userIDTarget);
            if (userIDTarget <= 0) {
                WriteJs("alert('该账号不存在，无法切换给他','');");
                return;
            }
            // Compares the target id as text with the raw userid string, so a customer cannot
            // become its own parent.
            if (userIDTarget.ToString() == userid) {
                WriteJs("alert('自己不能切换自己为上级！','');");
                return;
            }
            // Rejects a target whose current parent is the customer being moved, since that would
            // make the two each other's parent.
            if (userid == model.parentuserid.ToString()) {
                WriteJs("alert('不能切换自己的下级客户为自己的上级！','');");
                return;
            }
            // The target must have usertype 4 or 5.
            if (model.usertype!=4 && model.usertype != 5)
            {
                WriteJs("alert('只能将上级切换为客户！','');");
                return;
            }
            int sourceUserId;
            // A non-numeric userid stops here, before it is placed into the SQL text.
            if (!int.TryParse(userid, out sourceUserId)) {
                WriteJs("alert('切换失败！','');");
                return;
            }
            int i = bll.ExecuteSql("update tbl_user set parentuserid=" + userIDTarget + " where userid=" + sourceUserId);
            // Any positive result from ExecuteSql counts as success.
            if (i > 0) {
                Log l = new Model.Log();
                l.ip = Utils.GetIp();
                l.content = u.account  + "成功切换客户id" + userid + "的上级客户为" + account + "(" + userIDTarget + ")";
                l.userid = u.userid;
                new LogBLL().Add(l);
                // A transType of "1" reloads user.aspx in the parent frame; any other value,
                // including empty, reloads subuser.aspx.
                if (transType == "1")
                {
                    WriteJs("alert('切换成功！','');parent.locationframehref('user.aspx');");
                }
                else
                {
                    WriteJs("alert('切换成功！','');parent.locationframehref('subuser.aspx');");
                }
                
            } else {
                WriteJs("alert('切换失败！','');");
            }
        } else {
            WriteJs("alert('该账号不存在，无法切换给他','');");
        }
    }
    /// <summary>
    /// jsContent is passed to AppendFormat as a format string, so it must contain no unescaped
    /// braces.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sbjcon = new StringBuilder();
        sbjcon.Append("<script language='javascript' type='text/javascript'>");
        sbjcon.AppendFormat(jsContent);
        sbjcon.Append("</script>");
        Response.Write(sbjcon.ToString());
        Response.End();
    }
}
