/*
 * Builds, for a signed-in user, a checkbox tree of contact groups and a comma-joined list of
 * mobile numbers, and keeps both in ViewState. Page_Load loads the session user and the client
 * rights first, because getGroup and getList both read them to choose whose contacts to use. Both
 * methods read the same request fields: "checkbox" holds a comma list of group ids and "checkbox1"
 * set to "-2" selects the whole address book. The tree keeps those choices checked when the page
 * is posted again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class _import : Common.Base
{
    #region 变量声明
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    public Model.user u;
    public Model.Tblclientright clientrights;
    #endregion

    //定义分页参数
    int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private int recordCount = 0;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    /// <summary>
    /// Needs a session user; without one the request is transferred to session.aspx and ends before
    /// any list is built.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();

        clientrights = new BLL.TblclientrightBLL().GetUModel();
        // A new default model has zero in its int fields, so the shared-owner test in getGroup and
        // getList fails and the user's own id is used.
        if ( clientrights == null )
        {
            clientrights = new Model.Tblclientright();
        }
        u = (Model.user)Session["userinfo"];
        string g = Request["groupid"];
        if (string.IsNullOrEmpty(g))
        {
            g = "";
        }
        // The group tree markup and the mobile list are built on every load, including postbacks.
        ViewState["group"] = getGroup(g);
        ViewState["client"] = getList();
    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(@"<script language=""JavaScript"" type=""text/javascript"" src=""res/layerDialog.js""></script>");
        builder.Append("<script type='text/javascript'>");
        builder.AppendFormat(jsContent);
        builder.Append("</script>");
        Response.Write(builder.ToString());
        Response.End();
    }
    private string ReadStreamPhones(System.IO.Stream stream)
    {
        System.IO.StreamReader reader = new System.IO.StreamReader(stream);
        string val = reader.ReadToEnd().Replace("\r\n", ",");
        reader.Close();
        return val;
    }

    /// <summary>
    /// Writes an HTML table holding a dTree script: root node 0, node -2 "通讯录组" under it, and each
    /// group row as a child of -2, followed by the query and import buttons.
    /// </summary>
    private string getGroup(string groupid)
    {
        BLL.GroupBLL gBLL = new BLL.GroupBLL();
        int puserid = u.userid;
        // Example: contactsused=1, contactstype=1, contactsalluse=1 and contactsuserid=57 list
        // user 57's groups; if any flag differs or contactsuserid is 0, the user's own id is used.
        if ( clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0 )
        {
            puserid = clientrights.contactsuserid;
        }
        else
        {
            puserid = u.userid;
        }

        // puserid is an int, so the filter text gets only digits from it.
        DataSet gds = gBLL.GetList(" userid=" + puserid);

        string html = "<TABLE style='border:1px solid #cccccc;' border='0' ><TBODY><TR><td width='80'><label>通讯录组：</label></td><td style='line-height:17px;'><script type='text/javascript'>";
        html = html + "d = new dTree('d');";
        html = html + "d.add(0,-1,'',' 通讯录组');";
        // Node -2 is checked only when checkbox1 equals exactly "-2".
        if (!string.IsNullOrEmpty(Request["checkbox1"]) && Request["checkbox1"] == "-2")
        {
            html = html + "d.add(-2,0,'checked=\"checked\"','通讯录组','','','rightFrame','groupFrame','mainFrame');";
        }
        else
        {
            html = html + "d.add(-2,0,'','通讯录组','','','rightFrame','groupFrame','mainFrame');";
        }

        string groupid_s = "";
        if (!string.IsNullOrEmpty(Request["checkbox"]))
        {
            groupid_s = Request["checkbox"];
        }
        // The list is wrapped in commas so IndexOf matches whole ids: "3,15" becomes ",3,15,",
        // which contains ",15," but not ",5,".
        groupid_s = "," + groupid_s + ",".Replace(" ", "");
        if (gds != null && gds.Tables.Count > 0)
        {
            foreach (DataRow dr in gds.Tables[0].Rows)
            {
                if (groupid_s.IndexOf("," + dr["groupid"].ToString() + ",") != -1)
                {
                    // Group names come from the database, so they are encoded before going into
                    // the single-quoted script argument.
                    html = html + "d.add(" + dr["groupid"].ToString() + ",-2,'checked=\"checked\"','" + EncodeTreeText(dr["groupname"].ToString()) + "','','','rightFrame','groupFrame','mainFrame');";
                }
                else
                {
                    html = html + "d.add(" + dr["groupid"].ToString() + ",-2,'','" + EncodeTreeText(dr["groupname"].ToString()) + "','','','rightFrame','groupFrame','mainFrame');";
                }

            }
        }

        html = html + "document.write(d);";
        html = html + "</script></td></tr><tr><td colspan=\"2\"><input name=\"btnAdd\" ID=\"submit2\" class=\"button\" type=\"submit\" value=\" 查询 \" />    &nbsp;<input name=\"btnAdd\" ID=\"Button2\" class=\"button\" type=\"button\" onclick=\"OK()\" value=\" 导入 \" /></td></tr></TBODY></TABLE>";
        return html;
    }

    private string EncodeTreeText(string text)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(text));
    }

    /// <summary>
    /// Keeps only entries that parse as int, in their normal digit form: "3, x,15" gives "3,15". If
    /// nothing parses, "NULL" keeps "in(NULL)" valid SQL that matches no rows.
    /// </summary>
    private string ToSafeIdList(string ids)
    {
        List<string> safeIds = new List<string>();
        foreach (string id in ids.Split(','))
        {
            int n;
            if (int.TryParse(id.Trim(), out n))
            {
                safeIds.Add(n.ToString());
            }
        }
        return safeIds.Count > 0 ? string.Join(",", safeIds.ToArray()) : "NULL";
    }

    /// <summary>
    /// Picks a case from the two request fields. With groups only, it reads the mobiles of those
    /// groups. With checkbox1 set, alone or together with groups, it reads every contact of the
    /// owner and does not apply the group list. With neither field, it returns an empty string.
    /// </summary>
    public string getList()
    {
        string stringMobile = "";
        // Starting with "1=1" lets each added clause begin with "and".
        string query = " 1=1 "; ;
        string groupid = Request["checkbox"];
        string groupid2 = Request["checkbox1"];

        if (string.IsNullOrEmpty(groupid))
        {
            groupid = "";
        }
        if (string.IsNullOrEmpty(groupid2))
        {
            groupid2 = "";
        }


        int puserid = u.userid;
        if ( clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0 )
        {
            puserid = clientrights.contactsuserid;
        }
        else
        {
            puserid = u.userid;
        }

        if (groupid != "" && groupid2 == "")
        {
            // Example: checkbox "3,15" and owner 57 give " 1=1  and groupid in(3,15)  and
            // userid=57".
            query = query + " and groupid in(" + ToSafeIdList(groupid) + ") ";
            query = query + " and userid=" + puserid;
            DataSet ds = new BLL.ClientBLL().GetModelListMobile(query);
            int cont = ds.Tables[0].Rows.Count;
            if (ds != null && cont > 0)
            {
                int mobileCount = 0;
                for (int i = 0; i < cont; i++)
                {
                    // The counter puts commas only between numbers, so three rows give "a,b,c"
                    // with no leading or trailing comma.
                    if (mobileCount == 0)
                    {
                        stringMobile += ds.Tables[0].Rows[i]["mobile"].ToString();
                    }
                    else
                    {
                        stringMobile = stringMobile + "," + ds.Tables[0].Rows[i]["mobile"].ToString();
                    }
                    mobileCount = mobileCount + 1;
                }
            }

        }
        else if (groupid == "" && groupid2 != "")
        {

            query = query + " and  userid=" + puserid + " ";
            List<Model.Client> tabs = new BLL.ClientBLL().GetModelList(query);
            if (tabs != null && tabs.Count > 0)
            {
                int mobileCount = 0;
                foreach (Model.Client c in tabs)
                {
                    if (mobileCount == 0)
                    {
                        stringMobile = stringMobile + c.mobile;
                    }
                    else
                    {
                        stringMobile = stringMobile + "," + c.mobile;
                    }
                    mobileCount = mobileCount + 1;
                }
            }

        }
        else if (groupid != "" && groupid2 != "")
        {
            query = query + " and  userid=" + puserid + " ";
            List<Model.Client> tabs = new BLL.ClientBLL().GetModelList(query);
            if (tabs != null && tabs.Count > 0)
            {
                int mobileCount = 0;
                foreach (Model.Client c in tabs)
                {
                    if (mobileCount == 0)
                    {
                        stringMobile = stringMobile + c.mobile;
                    }
                    else
                    {
                        stringMobile = stringMobile + "," + c.mobile;
                    }
                    mobileCount = mobileCount + 1;
                }
            }
        }

        // Empty when no case matched or no rows came back.
        return stringMobile;
    }
}
