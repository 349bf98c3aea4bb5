/*
 * Answers an AJAX request with a JavaScript statement that fills the element with id subsmstype
 * with a select list of SMS common types. Page_Load turns off caching and acts only when actions
 * is "smscommontypes". It then builds a filter from levels and ptype, loads matching types through
 * BLL.SmsBLL and writes the script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;

public partial class _getmodelstemplate : Common.Base
{
    public Model.user u = null;
    protected new void Page_Load(object sender, EventArgs e)
    {
        // Together with the no-cache headers, this stops the browser from reusing an earlier
        // script response.
        Response.Expires = -1;
        Response.AddHeader("Pragma", "no-cache");
        Response.AddHeader("Cache-Control", "no-cache");
        string actions = "";
        if (!string.IsNullOrEmpty(Request["actions"]))
        {
            actions = Request["actions"];
        }
        if (string.IsNullOrEmpty(actions)) { return; }

        if ("smscommontypes" == actions) { getsmscommonstypetemplate(); }

    }

    protected void getsmscommonstypetemplate()
    {
        StringBuilder Html = new StringBuilder();
        Html.Append("");
        string levelNum = Request["levels"];
        string ptype = Request["ptype"];
        BLL.SmsBLL bll = new BLL.SmsBLL();
        int level;
        // A missing or non-numeric levels value leaves level at 0, which gives the filter
        // "smslevel = 0".
        int.TryParse(levelNum, out level);
        string w = " smslevel = " + level;
        if (string.IsNullOrEmpty(ptype))
        {
            // An empty ptype matches rows whose type is null or empty.
            w += " and (smsptype is null or smsptype ='' )";
        }
        else
        {
            // Doubling quotes keeps ptype inside the SQL literal, so O'Neil becomes O''Neil.
            w = w + " and smsptype='" + ptype.Replace("'", "''") + "'";
        }
        List<Model.smscommontype> list = bll.GetModelTypeList(w);
        if (list != null && list.Count > 0)
        {
            Html.Append("<select name='subsmstype' style='line-height:30px;height:24px;padding-top:3px;margin-left:3px;padding-bottom:3px;'>");
            foreach (Model.smscommontype item in list)
            {
                string smstypeText = HttpUtility.HtmlEncode(item.smstype);
                Html.Append("<option value='").Append(smstypeText).Append("'>").Append(smstypeText).Append("</option>");
            }
            Html.Append("</select>");
        }
        // This is written even when nothing matches, which clears the target element.
        Response.Write("$('#subsmstype').html(\"" + HttpUtility.JavaScriptStringEncode(Html.ToString()) + "\");");
        Response.End();
    }


}
