/*
 * Edits one field-mapping record chosen by the id request value, and does all of its work on the
 * first (non-postback) request. The page first needs a session user and a passing permission
 * check, then either saves or loads the record for display. Saving changes only the display name
 * and the enable flag, adds a log entry under the session user, and sends back a script alert that
 * moves the browser to numberfield.aspx. Without an id, the browser is sent to numbercity.aspx.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using Model;
using BLL;
using Common;

public partial class numberfieldedit : Common.Base
{
    private Model.user _user;
    private Model.FieldMapping _numberCity;



    public numberfieldedit()
    {

    }
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            object tempUserInfo = Session["userinfo"];

            if (tempUserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // When the check fails, the page writes an alert and a redirect to Default.aspx
            // instead of its own content, then stops.
            if (!checkright(2113))
            {
                StringBuilder errStr = new StringBuilder(); //错误消息
                errStr.Append("<script language='javascript' defer>");
                errStr.AppendFormat("alert('{0}');", "无访问权限");
                errStr.AppendFormat("location.href='{0}'", "Default.aspx");
                errStr.Append("</script>");
                Response.Write(errStr.ToString());
                Response.End();
                return;
            }
            // u must be set before save() runs, because save() writes u.userid into the log.
            u = (Model.user)tempUserInfo;
            string action = Request["action"];
            if (!String.IsNullOrEmpty(action) && action.Equals("save"))
            {
                // save() ends the response, so the record lookup below runs only when no save was
                // requested.
                save();
            }
            if (!String.IsNullOrEmpty(Request["id"]))
            {
                // int.Parse throws if id is not a whole number.
                CurrentFieldMapping = new FieldMappingBLL().GetModel(int.Parse(Request["id"]));
            }
            else
            {
                Response.Redirect("numbercity.aspx"); Response.End(); return;
            }



        }
    }
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }


    public Model.FieldMapping CurrentFieldMapping
    {
        get { return _numberCity; }
        set { _numberCity = value; }
    }

    public void save()
    {

        int id = int.Parse(Request["id"]);
        FieldMappingBLL dc = new FieldMappingBLL();
        // Reloading the stored record keeps every column except CNName and IsEnable as it was.
        FieldMapping model = dc.GetModel(id);
        model.CNName = Request["CNName"];

        model.IsEnable = DataConverter.StrToBool(Request["IsEnable"]);
        dc.Update(model);
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "修改扩展(" + model.Name + ")成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        // The log text is JavaScript-escaped so that a field name containing quotes cannot break
        // the alert string.
        Response.Write("<script type='text/javascript'>alert('" + System.Web.HttpUtility.JavaScriptStringEncode(log.content) + "');location.href='numberfield.aspx';</script>");
        Response.End();
    }
    /// <summary>
    /// Wraps the given script in a script element, writes it and ends the response, so nothing
    /// after a call runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder returnValue = new StringBuilder();
        returnValue.Append("<script language='javascript' type='text/javascript'>");
        returnValue.Append(jsContent);
        returnValue.Append("</script>");
        Response.Write(returnValue.ToString());
        Response.End();
    }

}
