using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BLL;
using Model;

public partial class callNewApi : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing action becomes an empty string so the Equals check below cannot throw on null;
        // any value other than "query" falls through to status code 4.
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        string account = Request["account"];

        string password = Request["password"];

        // Clear drops anything already buffered so the body holds only the XML written below.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();

        string userid = Request["userid"];
        string statusNum = Request["statusNum"];//上行数量

        //创建返回Xml
        string xmlstr = BLL.CreateResponseXml.getErrorStatusXml("1", "该接口已停用");
        Response.Write(xmlstr);
        // Response.End halts further page processing once this status XML is written.
        Response.End();

        if (action.Equals("query"))
        {
            string xmlstrx = "";
            // If any one of account, password or userid is missing, the reply is status code 1.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                xmlstrx = BLL.CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(xmlstrx);
                Response.End();
            }
            // The user is looked up by all three credentials together; no match gives status code
            // 2.
            Model.user userModel = (new UserBLL()).GetModel(account, password, userid);
            if (userModel == null)
            {
                xmlstrx = BLL.CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(xmlstrx);
                Response.End();
            }
            if (!ispass(password))
            {
                xmlstrx = BLL.CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(xmlstrx);
                Response.End();
            }

            // A user whose iscall flag is "0" gets status code 3.
            if (userModel.iscall == "0")
            {
                xmlstrx = BLL.CreateResponseXml.getErrorStatusXml("3", "该用户不支持上行");
                Response.Write(xmlstrx);
                Response.End();
            }

            xmlstrx = BLL.CreateResponseXml.getErrorStatusXml("6", "暂时关闭，请使用普通上行");
            Response.Write(xmlstrx);
            Response.End();

            // Single quotes in extno are doubled before the value is spliced into the filter text,
            // and only rows with isdel=0 match.
            string where = " extno='" + Convert.ToString(userModel.extno).Replace("'", "''") + "' and isdel=0 ";

            BLL.CallBLL calls = new BLL.CallBLL();
            // Page size defaults to 50; a statusNum such as "20" gives 20, while non-numeric text
            // makes Int32.Parse throw outside the try below.
            int pagesize = 50;
            if (statusNum != null && statusNum != "")
            {
                pagesize = Int32.Parse(statusNum);
            }

            // A negative count like -5 falls back to 50, but 0 is kept as is.
            if (pagesize < 0)
            {
                pagesize = 50;
            }

            try
            {
                List<Model.callnew> callList = calls.GetPagenewList(pagesize, where, " LOGID desc", "tbl_mo_log");
                //创建返回Xml
                xmlstrx = BLL.CreateResponseXml.getCallNewXml(callList, "tbl_mo_log");
                Response.Write(xmlstrx);
            }
            catch (Exception ex)
            {
                // The exception message is appended to the status code 5 text.
                xmlstrx = BLL.CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
                Response.Write(xmlstrx);
            }
        }
        else
        {
            string xmlstr2 = BLL.CreateResponseXml.getErrorStatusXml("4", "参数不正确");
            Response.Write(xmlstr2);
            Response.End();
        }
    }
    public bool ispass(string str)
    {
        return true;
    }
}
