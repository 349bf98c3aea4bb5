/*
 * Serves an edit form for one segment-sorting record. On the first request it checks the session
 * and a permission, then loads the record named by the id parameter; when action=edit it saves the
 * posted content and interface choice. getInterface renders option tags for a drop-down of
 * interfaces, marking the current one selected. Page_Load must assign u before calling edit,
 * because edit logs with u.userid.
 */
using System;
using System.Data;
using System.Text;
using Common;
using BLL;
using Model;


public partial class _configsegsortsedit : Base
    {

    private user _user = null;

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    private TblConfigSegsorts _whiteinfo = null;

    public TblConfigSegsorts _white
    {
        get { return _whiteinfo; }
        set { _whiteinfo = value; }
    }




    protected void Page_Load(object sender, EventArgs e)
    {
        // All the work happens only on the initial request; postbacks do nothing here.
        if (!IsPostBack)
        {
            object _userinfo = Session["userinfo"];
            if (_userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Users failing the right check get a script alert and are sent to Default.aspx before
            // any record is loaded.
            if (!this.checkright(6018) )
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("<script language='javascript' defer>");
                sb1.AppendFormat("alert('{0}');", "无访问权限");
                sb1.AppendFormat("location.href='{0}'", "Default.aspx");
                sb1.Append("</script>");
                Response.Write(sb1.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            this.u = (user)_userinfo;
            // A missing id sends the user back to the list page; a non-numeric id makes int.Parse
            // throw.
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                TblConfigSegsortsBLL whiteBLL = new TblConfigSegsortsBLL();
                _white = whiteBLL.GetModel(int.Parse(Request["id"]));
            }
            else
            {
                Response.Redirect("configsegsorts.aspx");
                Response.End();
            }

            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
        }
    }
    public string getInterface(string interfaceid, int interfacetype)
    {
        
        InterfaceBLL ibll = new InterfaceBLL();
        // This text is passed to GetList as the filter condition, so only matching interfaces
        // become options.
        string strwh = " ismms=0 and errstatus=1 ";

        DataSet idt = ibll.GetList(strwh);

        string str = "";
        // With no data set or no table, the method returns an empty string, so the drop-down gets
        // no options.
        if (idt == null || idt.Tables.Count == 0)
        {
            return "";
        }

        // Treating null as empty lets Equals run without a null check; in that case no row is
        // marked selected.
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }

        foreach (DataRow row in idt.Tables[0].Rows)
        {
            if (interfaceid.Equals(row["interfaceid"].ToString()))
            {
                str += "<option value=\"" + row["interfaceid"].ToString() + "\" selected='selected'>" + row["interfaceName"].ToString() + "</option>";
            }
            else
            {
                str += "<option value=\"" + row["interfaceid"].ToString() + "\">" + row["interfaceName"].ToString() + "</option>";
            }
        }
        return str;
    }
    public void edit()
    {
        string mobile = Request["mobile"];
        
        // The id is read again from the request rather than taken from _white.
        int id = int.Parse(Request["id"]);
   

        if (!DataSecurity.checkSqlStr(mobile))
        {
            Response.Write("<script type='text/javascript'>alert('" + "号段强制分流包含非法注入字符" + "');history.go(-1);</script>");
            Response.End();
        }

        TblConfigSegsortsBLL whitebll = new TblConfigSegsortsBLL();
        // Only the content, the forced interface and the id are set on this new model before
        // Update.
        TblConfigSegsorts whiteinfo = new TblConfigSegsorts();
        whiteinfo.whiteContent = StringHelper.getTextAreaDotSegMobileStr(mobile);
        whiteinfo.forceInterfaceYD = int.Parse(Request["forceInterfaceYD"]);
        whiteinfo.id = id;

        
        // A positive count from Update counts as success: a notify record is added, a success
        // entry is logged and the user returns to the list. Otherwise only a failure entry is
        // logged before the same redirect.
        if (whitebll.Update(whiteinfo) > 0)
        {
        	
			NotifyBLL bll = new NotifyBLL();
            bll.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);
            
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "编辑号段强制分流内容成功";
            log.userid = u.userid;
            LogBLL logbll = new LogBLL();
            logbll.Add(log);

            Response.Write("<script type='text/javascript'>alert('" + "编辑号段强制分流内容成功" + "');location.href='configsegsorts.aspx';</script>");
            Response.End();
        }
        else
        {
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "编辑号段强制分流内容失败";
            log.userid = u.userid;
            LogBLL logbll = new LogBLL();
            logbll.Add(log);

            Response.Write("<script type='text/javascript'>alert('" + "编辑号段强制分流内容失败" + "');location.href='configsegsorts.aspx';</script>");
            Response.End();
        }
       
    }
}
