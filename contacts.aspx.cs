/*
 * Serves the client list page: it checks that a session user exists, then stores group and client
 * lists for the chosen group in ViewState. When called with action=del it first deletes one
 * client. Deletion runs a stored procedure whose output parameter returns a message, and only an
 * empty message lets the client's file be removed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class _contacts : Pagecz.renvalix.users
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the browser reload the page after 1800 seconds (30 minutes).
        Response.AddHeader("Refresh", "1800");
        if (Convert.ToString(Session["user"]) == "")
        {
            string script = "<script language='JavaScript'> resourceNotFound();</script>";
            Response.Write(script);
            // A missing or empty session user converts to "", so the page stops here before any
            // list is built.
            return;
        }
        groupid = getIntFromInput(Request["groupid"], 0);
        if (IsPostBack == false)
        {
            // groupid is passed by ref, so getgroupList can change it before getclientList reads
            // it below.
            string groupstr = getgroupList(ref groupid);
            this.ViewState["getgroupList"] = groupstr;
        }
        string action = getTrimString(Request["action"]);
        if (action == "del")
        {
            delclient();
        }
        
        string getclientListstr = getclientList(groupid);
        this.ViewState["getclientList"] = getclientListstr;
        filepath = Request["file"];
        uploadgroupid = getIntFromInput(Request["uploadgroupid"], 0);
        uploadtitle = getHtmlEncodeString(Request["uploadtitle"], false);
        uploadstep = getIntFromInput(Request["uploadstep"], 0);
       
    }
    /// <summary>
    /// 删除客户
    /// </summary>
    private void delclient()
    {
        int clientid = getIntFromInput(Request["clientid"], 0);
        if (checknewright(110105))
        {
            gogroupsubno gogroupsub = new gogroupsubno();

            // The path is taken before the procedure runs so that deletefile can use it
            // afterwards.
            string clientfpath = getclientfpath(clientid.ToString());


            gogroupsub.checkclientid(ref clientid);
            SqlParameter[] parameters = {
						        new SqlParameter("@cust_id",SqlDbType.Int,4),
						        new SqlParameter("@cust_loginname",SqlDbType.VarChar,20)};
            parameters[0].Value = clientid;
            parameters[1].Value = Session["user"];
            // The session user name goes in through this parameter and the procedure's message
            // comes back in it.
            parameters[1].Direction = ParameterDirection.InputOutput;


            renvalix.ExecuteNoQuery(CommandType.StoredProcedure, "proc_delclient1", parameters);


            if (parameters[1].Value.ToString() != "")
            {
                Response.Write("<script language='JavaScript'>alert('" + parameters[1].Value + "');</script>");
                Response.Write("<script language='JavaScript'> window.location ='contacts.aspx?canshu=1';</script>");
            }
            gogroupsub.checkoldclientid(ref clientid);
            // With a non-empty message the file is kept, and the script written above sends the
            // browser back to the list.
            if (parameters[1].Value.ToString() != "")
            {
                return;
            }
            deletefile(clientfpath);
            Response.Redirect("contacts.aspx?canshu=1");
        }
        else
        {
            Response.Write("<script language='JavaScript'>alert('没有权限操作！0101');window.opener=null;window.close();</script>");
        }

    }


}
