/*
 * Answers a script request with jQuery statements that fill an interface form from a stored
 * template. Page_Load requires a session and right 611 before calling gettemplate. That method
 * loads the template named by the "template" request value, builds hidden inputs and a table of
 * text inputs, and writes three statements that inject the HTML and set the remark box's height
 * and text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;
public partial  class _getinterfacetemplate : Common.Base, System.Web.SessionState.IRequiresSessionState {
    public Model.user u;
    protected void Page_Load(Object sender, EventArgs e) {
        // Expiry and no-cache headers make each request return fresh script.
        Response.Expires = -1;
        Response.AddHeader("Pragma", "no-cache");
        Response.AddHeader("Cache-Control", "no-cache");

        object session = Session["userinfo"];
        if (session == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Users without right 611 get an alert script and are sent to Default.aspx instead of the
        // template script.
        if (!checkright(611))
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
        gettemplate();
    }
    protected void gettemplate() {
        int height = 35;
        string formHtml = "";
        Model.Template tempmodel = new Model.Template();

        string remark = "";
        string templateid = Request["template"];
        // With no template value, the form HTML and remark stay empty, so the script clears the
        // form area and resets the remark height to 35.
        if (string.IsNullOrEmpty(templateid)) {
            templateid = "0";
        } else {
            tempmodel = new BLL.TemplateBLL().GetModel(int.Parse(templateid));
            formHtml = "<input id='classname'  type='hidden' value='" + HttpUtility.HtmlEncode(tempmodel.classname.Replace("\r\n", "").Replace("\n", "")) + "' name='classname' />"
            + "<input id='dllpath'  type='hidden' value='" + HttpUtility.HtmlEncode(tempmodel.dllpath.Replace("\r\n", "").Replace("\n", "")) + "' name='dllpath' />";
            string basicname = tempmodel.basicname.Replace("\r\n", "").Replace("\n", "");
            if (!string.IsNullOrEmpty(basicname)) {
                formHtml += "<table cellpadding='3' style='width:500px;'>";
                // The entry list is "|"-separated, and each entry is a "label,key,value" triple.
                // So "Host,h,x|Port,p,80" makes two rows and a height of 35 + 2×33 = 101.
                string[] settings = basicname.Split(("|").ToCharArray());
                if (settings != null && settings.Length > 0) {
                    foreach (string setting in settings) {
                        string[] parts = setting.Replace("\r\n", "").Replace("\n", "").Split((",").ToCharArray());
                        // Field ids and names are prefixed with "bc_". parts[0] is the label,
                        // parts[1] the key and parts[2] the default value.
                        formHtml += "<tr><td style='width:100px;'>" + HttpUtility.HtmlEncode(parts[0]) + "：</td><td style='padding-left:5px;padding-right:5px;'><input id='bc_" + HttpUtility.HtmlEncode(parts[1]) + "' style='width:95%' type='text' name='bc_" + HttpUtility.HtmlEncode(parts[1]) + "' value='" + HttpUtility.HtmlEncode(parts[2]) + "' ></td></tr>";
                        height += 33;
                    }
                }
                formHtml += "</table>";
            }
            // Line breaks, quotes and backslashes are escaped so the remark stays within its
            // script string literal.
            remark = HttpUtility.JavaScriptStringEncode(tempmodel.remark);
        }
        // The HTML is JavaScript-encoded because it goes inside a double-quoted string literal.
        Response.Write("$('#showtemplate').html(\"" + HttpUtility.JavaScriptStringEncode(formHtml) + "\");");
        Response.Write("$('#interfaceRemark').height(" + height + ");");
        Response.Write("$('#interfaceRemark').val(\"" + remark + "\");");
        Response.End();
    }
}
