/*
 * Serves an XML endpoint that returns a user's stored reply SMS records. The userid, account and
 * password request values are decoded with DESDecode3 and the local key. For action "query", the
 * user is checked in a fixed order: all three values present, a matching user from UserBLL, then
 * ispass, then the iscall flag. Each failed check writes an error or status XML and ends the
 * response. If all pass, up to fetchCount rows for that user are read from tbl_sms_call_temp in id
 * order, rendered as XML, logged when non-empty and written out; any other action gets error code
 * 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using Common;
using BLL;

public class call_api : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string keyword = "CHANGEME";

        string action = Request["action"];
        // A missing action becomes "" so the Equals call below cannot throw on null.
        string da = action ?? "";
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        // Clearing the buffer keeps anything written earlier out of the XML body.
        Response.Clear();

        //以下这些参数都是加密过的，需要传参数的时候需要做相同的加密处理
        string userid = Request["userid"];
        string account = Request["account"];
        string passwords = Request["password"];
        //解密数据
        string UUid = SECEncryptDecrypt.DESDecode3(userid, keyword);
        string Username = SECEncryptDecrypt.DESDecode3(account, keyword);
        string Password = SECEncryptDecrypt.DESDecode3(passwords, keyword);

        string statusNum = Request["statusNum"];//获取上行数量   默认50条


        if (da.Equals("query")) //根据action值，调用不同的接口
        {
            string result = "";
            if (String.IsNullOrEmpty(Username) || String.IsNullOrEmpty(Password) || String.IsNullOrEmpty(UUid))
            {
                result = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(result);
                // Response.End stops the page here, so the null model is never used by the checks
                // below; keep this order when adding checks.
                Response.End();
            }
            Model.user model = new BLL.UserBLL().GetModel(Username, Password, UUid);
            if (model == null)
            {
                result = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(Password))
            {
                result = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(result);
                Response.End();
            }
            if (model.iscall == "0")
            {
                result = CreateResponseXml.getErrorStatusXml("3", "该用户不支持上行");
                Response.Write(result);
                Response.End();
            }

            long uid;
            // A non-numeric UUid leaves uid at 0, giving the filter " userid=0 ".
            long.TryParse(UUid, out uid);
            string strWhere = " userid=" + uid + " ";
            BLL.CallBLL bll = new BLL.CallBLL();

            //获取上行短信，默认50条
            int fetchCount = 50;
            if (statusNum != null && statusNum != "")
            {
                // "abc" fails parsing and falls back to 50; "-3" parses and is reset to 50 below;
                // "0" is kept as 0.
                if (!int.TryParse(statusNum, out fetchCount)) fetchCount = 50;
            }
            if (fetchCount < 0) fetchCount = 50;
            try{
                List<tempcall> modelList = bll.GetTempModelList(fetchCount, strWhere, " id asc","tbl_sms_call_temp");
                result = CreateResponseXml.getCallXml(modelList, "tbl_sms_call_temp");
                // Only non-empty results are logged, with the full XML that was sent.
                if (modelList != null && modelList.Count > 0)
                {
                    LogsHelper.Call("短信回复 # 输出信息 # 输出回复 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), UUid, Username, modelList.Count, result);
                }
                Response.Write(result);
            }catch(Exception ex){
                LogsHelper.Error("api/call_api # {0}", ex.Message);
                LogsHelper.Error("api/call_api # {0}", ex.Source);
                LogsHelper.Error("api/call_api # {0}", ex.ToString());
                LogsHelper.Error(ex);
                // The exception message is appended to the error text the client receives.
                result = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" +ex.Message);
                Response.Write(result);
            }
            finally{
                // This ends the response on both the success and the error path.
                Response.End();
            }


        }
        else 
        {
            //格式不正确
            string errorStatusXml = CreateResponseXml.getErrorStatusXml("4", "参数不正确");
            Response.Write(errorStatusXml);
            Response.End();
        }




    }

    public  bool ispass(string str)
    {
         // Returns true for every argument, so Page_Load never sends the change-password response.
         return true;
    }
}
