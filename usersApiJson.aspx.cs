/*
 * Answers a JSON request that checks a user by the account, password and userid request values.
 * The action value picks the reply. "query" returns a status plus real name, remaining points and
 * company. "validate" returns only a status, and any other action gets status 4. Both actions look
 * the user up through UserBLL.GetModel: status 1 when any credential is empty, 2 when no user
 * matches, 0 on a match.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Common;
using Model;
using BLL;

public partial class usersApiJson : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            // A missing action becomes empty so the Equals calls below work and fall through to
            // the status-4 branch.
            action = "";
        }

        string userid = Request["userid"];
        string account = Request["account"];
        string pwd = Request["password"];

        Response.ContentType = "text/json";
        Response.Charset = "UTF-8";
        // Clear drops anything already buffered so the body holds only the JSON string.
        Response.Clear();

        if (action.Equals("query"))
        {
            string json = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(userid))
            {

                json = CreateResponseJson.getUsersStatusJson("1", "用户名或密码不能为空", "", "", "");
              
                Response.Write(json);
                // Response.End ends the request by aborting the thread, so the lookup below is not
                // reached with empty credentials.
                Response.End();
            }

           user user= new UserBLL().GetModel(account, pwd, userid);
           if (user == null)
           {

               json = CreateResponseJson.getUsersStatusJson("2", "用户名或密码错误", "", "", "");
               Response.Write(json);
               Response.End();
               return;
           }

           // Remaining points are point minus isusedpoint, sent as text; for example 100 and 30
           // give "70".
           json = CreateResponseJson.getUsersStatusJson("0", "用户已经存在", user.realname,(user.point-user.isusedpoint).ToString(),user.company);
            Response.Write(json);
            Response.End();
            return;
        }
        else if (action.Equals("validate"))
        {
            string json = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(userid))
            {
                json = CreateResponseJson.getCommonsStatusJson("1", "用户名或密码不能为空");
                Response.Write(json);
                Response.End();
            }

            user user = new UserBLL().GetModel(account, pwd, userid);
            if (user == null)
            {
                json = CreateResponseJson.getCommonsStatusJson("2", "用户名或密码错误");
                Response.Write(json);
                Response.End();
                return;
            }
            json = CreateResponseJson.getCommonsStatusJson("0", "用户已经存在");
            Response.Write(json);
            Response.End();
            return;

        }
       
        else
        {
            string json = CreateResponseJson.getCommonsStatusJson("4", "参数不正确");

            Response.Write(json);
            Response.End();
        }
    }


}
