/*
 * Handles login form posts: after a matching captcha for "login", or a matching user id for
 * "houtailogin", it checks the account and password through UserBLL, stores the user, feature
 * flags, tips and menu rights in session, writes a login log and sends a script redirecting to
 * Index.aspx. Every failure writes an alert script that returns the browser to login.aspx, and
 * Response.End stops the page there.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Model;
using BLL;
using Common;
/// <summary>
/// Session access is required because the captcha is read from session and the login state is
/// written back to it.
/// </summary>
public class chklogin : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing action becomes an empty string, so the Equals calls below cannot hit null and
        // any unknown value falls to the final else.
        String act = Request["action"];

        if (string.IsNullOrEmpty(act))
        {
            act = "";
        }

        // The account and caller IP are logged before any check, with a fixed mask in place of the
        // password.
        LogsHelper.Info("登陆IP # {0}, 登陆帐号={1}, 登陆密码={2}", Utils.GetIp(), Request["account"], "******");
        if (!act.Equals("") && act.Equals("login"))
        {
            
            //验证码
            Object Code = this.Session["Code"];
            // The stored captcha is removed before comparing, so each generated code serves one
            // attempt whether it matches or not.
            this.Session.Remove("Code");
            string Code1 = Request["code"] == null ? null : Request["code"].ToLower();
            // If either code is missing, Response.End ends the request, so the ToString call below
            // is never reached with a null session value.
            if (Code == null || Code1 == null || string.IsNullOrEmpty(Code.ToString()))
            {
                this.Session["Code"] = "";
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('导致验证码失效，请刷新验证码！');location.href='login.aspx'</script>");
                Response.End();
            }
            // Both sides are lowercased, which makes the captcha check case-insensitive.
            string strCode = Code.ToString().ToLower();
            if (strCode != Code1)
            {
                this.Session["Code"] = "";
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('验证码错误！');location.href='login.aspx'</script>");
                Response.End();
            }
            //验证用户名，密码
            string account = Request["account"];
            string password = Request["password"];
            string strusertype = Request["userdefinetype"];
            UserBLL userbll = new UserBLL();
            user userModel = null;
            // When userdefinetype is given, the lookup goes through GetTestModelType with that
            // value instead of the plain account and password lookup.
            if (string.IsNullOrEmpty(strusertype))
            {
                userModel = userbll.GetModel(account, password);
            }
            else
            {
                userModel = userbll.GetTestModelType(account, password, strusertype);
            }
            if (userModel == null)
            {
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('用户名或密码错误！');location.href='login.aspx'</script>");
                Response.End();
                return;
            }


            //是否开通短信彩信
            string[] copyId = ConfigurationManager.AppSettings["CopyID"].Split("-".ToCharArray());
            String issms = "D";
            String ismms = "D";
            String isvms = "D";
            String startWith = copyId[0];
            // CopyID is split on '-'. The first segment's leading "E" allows SMS and its trailing
            // "E" allows MMS, each only for the user ismms values listed. For example, with
            // "ED-a-b-E", ismms=2 and isvms=1, issms stays "D", ismms stays "D" and isvms becomes
            // "E".
            if (startWith.StartsWith("E"))
            {
                if (userModel.ismms == 0 || userModel.ismms == 1)
                {
                    issms = "E";
                }
            }
            if (startWith.EndsWith("E"))
            {
                if (userModel.ismms == 0 || userModel.ismms == 2)
                {
                    ismms = "E";
                }

            }
            // The VMS flag takes the fourth CopyID segment as is, and only when that segment
            // exists.
            if (copyId.Length > 3 && userModel.isvms == 1)
            {
                isvms = copyId[3];
            }


            Session["isSms"] = issms;
            Session["isMms"] = ismms;
            Session["isVms"] = isvms;


            //用户提醒

            Session["userTips"] = userbll.InterfaceUserTips(userModel.userid);


            Model.Log logModel = new Model.Log();
            logModel.ip = Utils.GetIp();
            logModel.content = "登陆成功";
            logModel.userid = userModel.userid;
            BLL.LogBLL logBll = new BLL.LogBLL();
            logBll.Add(logModel);

            //登陆进系统
            Session["userinfo"] = userModel;

            //保存管理信息
            Dictionary<int, int> userclientinfo = new UserBLL().GetMenuUserclientDics(" userid in (select userid from tbl_user where usertype in (4, 5)) and userid=" + userModel.userid);
            Session["userright"] = userclientinfo;


            Response.Write("<script language=\"javascript\" type=\"text/javascript\">location.href='Index.aspx'</script>");
            Response.End();
            return;
        }
        else if (act.Equals("houtailogin"))
        {
            
            //验证用户名，密码
            string account = Request["account"];
            string password = Request["password"];
            // This branch has no captcha. Instead, the request must carry the same user id as the
            // account that the credentials resolve to.
            string userid = Request["userid"];
            UserBLL userbll = new UserBLL();
            user userModel = userbll.GetModel(account, password);
            if (userModel == null)
            {
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('用户名或密码错误！');location.href='login.aspx'</script>");
                Response.End();
                return;
            }

            // IsNumber is checked first, so int.Parse only runs on numeric input and a non-numeric
            // id falls to the rejection branch.
            if ((DataValidate.IsNumber(userid) && int.Parse(userid) == userModel.userid))
            {
                
                //是否开通短信彩信
                string[] copyId = ConfigurationManager.AppSettings["CopyID"].Split("-".ToCharArray());
                String issms = "D";
                String ismms = "D";
                String isvms = "D";
                String startWith = copyId[0];
                if (startWith.StartsWith("E"))
                {
                    if (userModel.ismms == 0 || userModel.ismms == 1)
                    {
                        issms = "E";
                    }
                }
                if (startWith.EndsWith("E"))
                {
                    if (userModel.ismms == 0 || userModel.ismms == 2)
                    {
                        ismms = "E";
                    }

                }
                if (copyId.Length > 3 && userModel.isvms == 1)
                {
                    isvms = copyId[3];
                }


                Session["isSms"] = issms;
                Session["isMms"] = ismms;
                Session["isVms"] = isvms;


                //用户提醒

                Session["userTips"] = userbll.InterfaceUserTips(userModel.userid);


                Model.Log logModel = new Model.Log();
                logModel.ip = Utils.GetIp();
                logModel.content = "登陆成功";
                logModel.userid = userModel.userid;
                BLL.LogBLL logBll = new BLL.LogBLL();
                logBll.Add(logModel);

                //登陆进系统
                Session["userinfo"] = userModel;

                //保存管理信息
                Dictionary<int, int> userclientinfo = new UserBLL().GetMenuUserclientDics(" userid in (select userid from tbl_user where usertype in (4, 5)) and userid=" + userModel.userid);
                Session["userright"] = userclientinfo;


                Response.Write("<script language=\"javascript\" type=\"text/javascript\">location.href='Index.aspx'</script>");
                Response.End();
                return;


            }
            else
            {
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('非法登陆！');location.href='login.aspx'</script>");
                Response.End();
                return;
            }

        }
        else
        {
            // Any action other than "login" or "houtailogin", including an empty one, is sent back
            // to the login page.
            Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('请重新登录！');location.href='login.aspx'</script>");
            Response.End();
            return;
        }



    }
    //验证密码合法性
    public bool ispass(string str)
    {
        //至少包含字母和数字，并且长度为8-30
        return Regex.IsMatch(str, @"^(?![^a-zA-Z]+$)(?!\D+$).{8,30}$");
    }
}
