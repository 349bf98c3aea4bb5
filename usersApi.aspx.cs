/*
 * Answers an HTTP request with an XML status document chosen by the action parameter. Both query
 * and validate need account, password and userid, look the user up through UserBLL.GetModel with
 * all three, and reply with code 1 when any is missing, 2 when no user matches, or 0 on a match.
 * Only query adds the name, remaining points and company to its reply. Any other action, including
 * a missing one, gets code 4.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;

public partial class usersApi : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            // Replacing null with an empty string lets the Equals calls below run without a null
            // check, so a missing action reaches the code 4 reply.
            action = "";
        }
        string userid = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];

        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        // Clears any output already buffered, so the XML written below is the whole body.
        Response.Clear();

        //验证参数
        if (action.Equals("query"))
        {
            string result = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)||string.IsNullOrEmpty(userid))
            {
                result = CreateResponseXml.getUsersStatusXml("1", "用户名或密码不能为空", "", "", "");
                Response.Write(result);
                Response.End();
                return;
            }
            //验证信息正确性
            Model.user userinfo = new BLL.UserBLL().GetModel(account, password, userid);
            if (userinfo == null)
            {
                result = CreateResponseXml.getUsersStatusXml("2", "用户名或密码错误", "", "", "");
                Response.Write(result);
                Response.End();
                return;
            }
            else
            {
                // Remaining points are total minus used, appended to an empty string to make text:
                // 100 and 30 give "70".
                result = CreateResponseXml.getUsersStatusXml("0", "用户已经存在", userinfo.realname, (userinfo.point - userinfo.isusedpoint) + "", userinfo.company);
                Response.Write(result);
                Response.End();
                return;
            }
        }
        else if (action.Equals("validate"))
        {
            string result = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                result = CreateResponseXml.getCommonsStatusXml("1", "用户名或密码不能为空");
                Response.Write(result);
                Response.End();
                return;
            }
            //验证信息正确性
            Model.user userinfo = new BLL.UserBLL().GetModel(account, password, userid);
            if (userinfo == null)
            {
                result = CreateResponseXml.getCommonsStatusXml("2", "用户名或密码错误");
                Response.Write(result);
                Response.End();
                return;
            }
            else
            {
                result = CreateResponseXml.getCommonsStatusXml("0", "用户已经存在");
                Response.Write(result);
                Response.End();
                return;
            }
        }
        //参数不对
        string data = CreateResponseXml.getCommonsStatusXml("4", "参数不正确");
        Response.Write(data);
        Response.End();
    }
}
