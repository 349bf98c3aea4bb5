/*
 * Serves a GB2312-encoded XML endpoint. For action=query it checks account, password and userid,
 * then returns up to statusNum rows (50 by default) from tbl_sms_call_temp for that user, newest
 * id first. Each failed check writes an error XML with its own status code and ends the response,
 * so later steps run only after every earlier check has passed. Any other action value gets the
 * parameter error with code 4.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Security.Cryptography;
using Common;
using System.Net.Sockets;
using BLL;
using Model;


/// <summary>
/// Implementing IRequiresSessionState gives this page read-write session access.
/// </summary>
public class callApiGBK : Base, System.Web.SessionState.IRequiresSessionState
{
    #region  强类型访问属性
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion 

    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }

        
        string account = Request["account"];   //账号
        string password = Request["password"];   //密码
       
        // Content type and charset are set, and buffered output is cleared, before any branch
        // writes, so every reply, whether error or data, goes out as gb2312 XML.
        Response.ContentType = "text/xml";
        Response.Charset = "gb2312";
        Response.Clear();

        string userid = Request["userid"];
        string statusNum = Request["statusNum"];
       
        if (action.Equals("query"))
        {

            string data = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                data = CreateGbkResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(data);
                // Response.End stops the request here; without it, execution would continue into
                // the user lookup with missing credentials.
                Response.End();
            }
            UserBLL userBLL = new UserBLL();
            user user = userBLL.GetModel(account, password, userid);
            if (user ==null)
            {
                data = CreateGbkResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(data);
                Response.End();
            }
            if (!ispass(password))
            {
                data = CreateGbkResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(data);
                Response.End();
            }
            if (user.iscall=="0")  //是否开启短信回复
            {
                data = CreateGbkResponseXml.getErrorStatusXml("3", "该用户不支持上行");
                Response.Write(data);
                Response.End();
            }
            long useridValue;
            // Parsing userid to long before building strWhere means only a number is placed into
            // the where text. A non-numeric userid is reported with code 2, the same as a failed
            // login.
            if (!long.TryParse(userid, out useridValue))
            {
                data = CreateGbkResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(data);
                Response.End();
            }
            string strWhere = " userid=" + useridValue + " ";
            CallBLL bll = new CallBLL();
            int count = 50;    //单次返回记录
            // An absent or empty statusNum keeps the default of 50, and a non-integer value
            // returns code 4. Negative values fall back to 50 below, so statusNum=-3 requests 50
            // rows, while 0 passes through unchanged.
            if (statusNum != null && statusNum != "")
            {
                if (!int.TryParse(statusNum, out count))
                {
                    data = CreateGbkResponseXml.getErrorStatusXml("4", "参数不正确");
                    Response.Write(data);
                    Response.End();
                }
            }
            if (count < 0)
            {
                count = 50;
            }

            try
            {
                var strsql = bll.GetTempModelList(count, strWhere, " id desc", "tbl_sms_call_temp");

                data = CreateGbkResponseXml.getCallXml(strsql, "tbl_sms_call_temp");
                // Only non-empty results are logged, so a poll that finds no replies leaves no log
                // entry.
                if (strsql != null && strsql.Count > 0)
                {
                    LogsHelper.Call("短信回复 # 输出信息 # 输出回复 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userid, account, strsql.Count, data);
                }
                Response.Write(data);
            }
            catch (Exception error)
            {
                LogsHelper.Error("mos # {0}", error.Message);
                LogsHelper.Error("mos # {0}", error.Source);
                LogsHelper.Error("mos # {0}", error.ToString());
                LogsHelper.Error("mos # {0}", error);
             
                // The error reply uses code 5, with the exception message appended to the fixed
                // text.
                data = CreateGbkResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + error.Message);
                Response.Write(data);
            }

        }
        else
        {
            string notspport = CreateGbkResponseXml.getErrorStatusXml("4", "参数不正确");
            Response.Write(notspport);
            Response.End();
        }
    }


    public bool ispass(string str)
    {
        return true;
    }
}
