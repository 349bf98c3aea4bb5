/*
 * Moves all child users of one user under another account, after checking that someone is logged
 * in and holds the transfer right. Page_Load copies the userid, account and transType request
 * values into properties, and calls trans only when action is "send". trans checks the target
 * account through UserBLL, reassigns the children with one update, logs the change, and replies
 * through WriteJs. Every branch of trans ends the response with an alert script, and on success it
 * also sends the parent frame to user.aspx or subuser.aspx.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;

public partial class userTransSub : Common.Base
{
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = Session["userinfo"];
        // With no session user, control passes to session.aspx, so nothing below runs for
        // anonymous requests.
        if (obj == null)
        {
            //没有登录
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Without the right, a deferred script alerts and redirects to Default.aspx, and
        // Response.End stops the page before any request values are read.
        if (!this.checkright((int)Common.EN_Rights.客户管理_转移下级))
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language='javascript' defer>");
            builder.AppendFormat("alert('{0}');", "无访问权限");
            builder.AppendFormat("location.href='{0}'", "Default.aspx");
            builder.Append("</script>");
            Response.Write(builder.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        // Both checks have passed by this point, so u holds the logged-in user that trans writes
        // into the log.
        u = (Model.user)Session["userinfo"];
        userid = Request["userid"];
        account = Request["account"];
        transType = Request["transType"];
        string act = Request["action"];
        // Any other action value, or none, leaves the page to load normally with nothing changed.
        if (!String.IsNullOrEmpty(act) && act.Equals("send"))
        {
            trans();
        }
    }

    private string _userid = "";
    public string userid
    {
        set { _userid = value; }
        get { return _userid; }
    }

    private string _account = "";
    public string account
    {
        set { _account = value; }
        get { return _account; }
    }

    private string _transType = "";
    public string transType
    {
        set { _transType = value; }
        get { return _transType; }
    }


    /// <summary>
    /// 转移下级客户给其他客户
    /// </summary>
    private void trans()
    {
        BLL.UserBLL ubll = new BLL.UserBLL();
        //检查账号是否存在
        if (ubll.AccountExists(account.Trim()))
        {
            int newparantuserid = ubll.GetUserId(account.Trim());
            Model.user newuser = ubll.GetModel(newparantuserid);
            // An id of zero or less counts as not found, even though AccountExists passed.
            if (newparantuserid <= 0)
            {
                WriteJs("alert('该账号不存在，无法转移给他','');");
                return;
            }
            else if (newparantuserid.ToString() == this.userid)
            {
                WriteJs("alert('自己的下级无需转换！','');");
                return;
            }
            else if (newuser.usertype != 4 && newuser.usertype != 5)
            {
                WriteJs("alert('只能将下级转换给客户！','');");
                return;
            }
            else
            {
                int olduserid;
                // A non-numeric userid gets the same message as a user with no children.
                if (!int.TryParse(this.userid, out olduserid))
                {
                    WriteJs("alert('转移失败！可能该账号没有下级客户！','');");
                    return;
                }
                // k counts the moved rows. If user 7 has children 3, 9 and 12 and the target is
                // 12, then 3 and 9 move under 12, while 12 stays under 7 so it does not become its
                // own parent, giving k=2.
                int k = ubll.ExecuteSql("update tbl_user set parentuserid=" + newparantuserid + " where parentuserid=" + olduserid + " and userid<>" + newparantuserid);
                if (k > 0)
                {
                    Model.Log log = new Model.Log();
                    log.ip = Common.Utils.GetIp();
                    log.content = u.account + "成功转移客户id" + this.userid + "的下级客户给客户" + account + "(" + newparantuserid + ")";
                    log.userid = u.userid;
                    (new BLL.LogBLL()).Add(log);

                    // A transType of "1" returns the parent frame to user.aspx, and any other
                    // value, including empty, returns it to subuser.aspx.
                    if (transType == "1")
                    {
                        WriteJs("alert('转移成功！','');parent.locationframehref('user.aspx');");
                    }
                    else
                    {
                        WriteJs("alert('转移成功！','');parent.locationframehref('subuser.aspx');");
                    }
                }
                else
                {
                    WriteJs("alert('转移失败！可能该账号没有下级客户！','');");
                }
            }
        }
        else
        {
            WriteJs("alert('该账号不存在，无法转移给他','');");
        }
    }

    #region 输出JS
    /// <summary>
    /// Ends the response, so code after a WriteJs call never runs. Because jsContent is passed as
    /// the format string, any braces in it are read as format items.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("<script language='javascript' type='text/javascript'>");
        builder.AppendFormat(jsContent);
        builder.Append("</script>");
        Response.Write(builder.ToString());
        Response.End();
    }
    #endregion
}
