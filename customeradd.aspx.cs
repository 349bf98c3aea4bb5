/*
 * Code-behind for a page that adds a contact. Page_Load must run first: it reads the logged-in
 * user from session into u, takes groupid from the request and loads the contact-permission record
 * into clientrights, and both getGroup and addcustomer depend on those three values. getGroup
 * builds the option list for the group dropdown. When action is "addcustomer", addcustomer builds
 * a Model.Client from the request fields, saves it, logs the outcome and writes back a script that
 * alerts and sends the parent frame to the contacts list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class customer_add : Common.Base
{
   public Model.Tblclientright clientrights;//联系人权限
    protected void Page_Load(object sender, EventArgs e)
    {

        // Session must hold a Model.user under "userinfo"; without one, the request is handed to
        // sessionin.aspx instead of continuing.
        object o = Session["userinfo"];
        if (o == null)
        {
            Server.Transfer("sessionin.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
        u = (Model.user)o;

        // If no groupid is sent, groupid stays "", so getGroup marks no option as selected.
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            groupid = Request["groupid"];
        }

        // If no permission record is found, an empty instance is used, so the permission checks
        // below still have an object to read.
        clientrights = (new BLL.TblclientrightBLL().GetUModel());
        if (clientrights == null)
        {
            clientrights = new Model.Tblclientright();
        }


        string action = Request["action"];
        // Only the exact value "addcustomer" triggers the save, and addcustomer ends the response
        // in both outcomes.
        if (!string.IsNullOrEmpty(action) && action.Equals("addcustomer"))
        {
            addcustomer();
        }



    }
    private Model.user _user;//用户



    public Model.user u
    {
        set { _user = value; }
        get { return _user; }
    }




    /// <summary>
    /// 获取组列表
    /// </summary>
    /// <returns></returns>
    public string getGroup()
    {
        string where = "";
        // When all four permission conditions hold, groups belong to the shared contactsuserid;
        // otherwise they belong to the current user. addcustomer applies the same test to
        // client.userid, so the two must stay in step.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0) {
            where = " (userid=" + clientrights.contactsuserid + " )";
        }
        else {
            where = " (userid=" + u.userid + " )";
        }        
        BLL.GroupBLL groupbll = new BLL.GroupBLL();
        string content = "";
        DataSet ds = groupbll.GetList(where);
        foreach (DataRow dr in ds.Tables[0].Rows)
        {

            // For example, with groupid "3" and rows 3 and 5, only row 3 gets selected='selected'.
            // Group names are HTML-encoded, but the ids are not.
            if (groupid.Equals(dr["groupid"].ToString()))
            {
                content += "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                content += "<option value=\"" + dr["groupid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
        }
        return content;
    }
    /// <summary>
    /// 添加联系人
    /// </summary>
    public void addcustomer()
    {
        Model.Client client = new Model.Client();
        if (!string.IsNullOrEmpty(Request["clientid"]))
        {
            // int.Parse throws if clientid is not numeric.
            client.clientid = int.Parse(Request["clientid"]);
        }

        if (!string.IsNullOrEmpty(Request["birthday"]))
        {
            // A birthday such as "5.20" is prefixed with the current year, giving that year plus
            // "-5-20". DateTime.Parse throws if the result is not a valid date.
            client.birthday = DateTime.Now.Year + "-" + Request["birthday"].Replace(".", "-");
            client.birthdaytime = DateTime.Parse(DateTime.Now.Year + "-" + Request["birthday"].Replace(".", "-"));
        }
        else
        {
            // An empty birthday stores a 1901-01-01 placeholder in both fields.
            client.birthday = "1901-01-01";
            client.birthdaytime = DateTime.Parse("1901-01-01");

        }


        client.clientname = Request["clientname"];
        client.call = Request["call"];
        //权限判断
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0) {
            client.userid = clientrights.contactsuserid;
        }
        else {
            client.userid = u.userid;
        }
        

        if(!string.IsNullOrEmpty(Request["groupid"])){
           // A missing groupid stores 0.
           client.groupid = int.Parse( Request["groupid"]);
        }else{
           client.groupid = 0;
        
        }
        client.qq = Request["qq"];
        client.mobile = Request["mobile"];
        client.email = Request["email"];
        client.post = Request["post"];
        client.company = Request["company"];
        client.compaymobile = Request["compaymobile"];
        client.address = Request["address"];
        client.remark = Request["remark"];
        client.identitysno = Request["identitysno"];
        client.usertypes = Request["usertypes"];
        client.userloadsname = Request["userloadsname"];
        client.userloadsno = Request["userloadsno"];
        client.usercommunity = Request["usercommunity"];
        client.userbuildings = Request["userbuildings"];
        client.userunits = Request["userunits"];
        client.userhousenos = Request["userhousenos"];
        client.usermachinenos = Request["usermachinenos"];
        client.gongnuanstatus = Request["gongnuanstatus"];
        
        //保存入库
        BLL.ClientBLL clientbll = new BLL.ClientBLL();
        // A result above 0 from Add counts as success. Both branches log the outcome with the
        // client IP and user, then send the browser back to contacts.aspx for the same groupid.
        if (clientbll.Add(client) > 0)
        {
            Model.Log log = new Model.Log();//添加日志
            log.ip = Common.Utils.GetIp();
            log.content = "添加联系人成功";
            log.userid = u.userid;
            BLL.LogBLL logBll = new BLL.LogBLL();
            logBll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加联系人成功');parent.locationhref('contacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            Response.End();
        }
        else 
        {
            Model.Log log = new Model.Log();//添加日志
            log.ip = Common.Utils.GetIp();
            log.content = "添加联系人失败";
            log.userid = u.userid;
            BLL.LogBLL logBll = new BLL.LogBLL();
            logBll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加联系人失败');parent.locationhref('contacts.aspx?groupid=" + Request["groupid"] + "');</script>");
            Response.End();
        }

    }
    /// <summary>
    /// Holds the requested group id and defaults to "" until Page_Load sets it.
    /// </summary>
    public string groupid = "";
   
}
