/*
 * Serves XML picked by the "action" request value: "query" checks the account and userid values,
 * then writes an XML list of users, and any other action writes an error status XML. Each branch
 * writes its XML straight to the response and ends the request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Security.Cryptography;
using BLL;
using Model;

public partial class userApi : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            // A missing action becomes empty, so the Equals call below does not throw on null and
            // the request falls to the "参数不正确" error branch.
            action = "";
        }
        String account = Request["account"];
        String password = Request["password"];

        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        // Clear drops any buffered output so the body holds only the XML written below.
        Response.Clear();
        String request_userid = Request["userid"];
        //验证操作，不同的动作可能值方法不一样
        if (action.Equals("query"))
        {//校验传过来的用户id是不是可访问的用户。

            string resposeInfo = "";
            int isError = 1;//0--无错;1--有错
            if (isError == 1 || String.IsNullOrEmpty(account) || account != "YOUR_API_ACCOUNT" || String.IsNullOrEmpty(request_userid) || request_userid != "1234512")
            {
                resposeInfo = CreateResponseXml.getErrorStatusXml("1", "用户名或密码错误");
                Response.Write(resposeInfo);
                // Response.End stops the request here, so the user list is never appended after
                // the error XML.
                Response.End();
            }

            String strWhere = "";
            UserBLL userBll = new UserBLL();
            // An empty filter with a cap of 10000 rows, sorted by userid descending.
            List<Model.user> listUser = userBll.GetModelList(10000, strWhere, " userid desc");
            resposeInfo = BLL.CreateResponseXml.getUserXml(listUser);

            Response.Write(resposeInfo);
            Response.End();



           
        }
        else
        {
                string errorxml = CreateResponseXml.getErrorStatusXml("4", "参数不正确");
                Response.Write(errorxml);
                Response.End();
        }
    }
}
