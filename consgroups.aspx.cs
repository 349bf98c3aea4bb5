/*
 * Serves a page that manages one owner's tree of contact groups. On a first (non-postback) request
 * it checks the session and an access right, loads the client rights record and the requested
 * group, and runs the add, delete, rename or number-transfer action named in the query. Unless
 * that action already ended the response, it then stores the group tree HTML in ViewState. Every
 * query and ownership check uses the same owner id: clientrights.contactsuserid when contactsused,
 * contactstype and contactsalluse are all 1 and that id is non-zero, otherwise the session user's
 * userid. Groups nest through parentscodees and levels, and deletion walks down that nesting
 * recursively.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class _consgroups : Base
{
    /// <summary>
    /// Set in Page_Load from Session["userinfo"]; the other methods read its userid, so they depend
    /// on Page_Load having run first.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Group named by the request's groupid. getgroupList copies its groupid, codees and levels
    /// into the add form's URL, and update2 replaces it with the group being renamed.
    /// </summary>
    public Model.TblGroupstreet checkg = null;
    /// <summary>
    /// Never left null after Page_Load, because a missing record is replaced by a new
    /// Tblclientright, so the owner condition can always read its flags.
    /// </summary>
    public Model.Tblclientright _clientrights;
    private String _groupname;
    private String _groupid;
    public string clientname = "";
    public string mobile = "";
    public string codees = "";
    public string levels = "";
    public string parentscodees = "";
    /// <summary>
    /// Both default to "0" and are replaced from the request only on the changegroupnum action;
    /// changegroupnum also maps empty values back to "0".
    /// </summary>
    public string srcgroupid = "0";
    public string resgroupid = "0";
    public string srcnumgroupid = "0";
    private int recordCount;
    /// <summary>
    /// Overwritten in getgroupList from Request["page"], falling back to 1.
    /// </summary>
    private int pageIndex = 1;//当前页
    private IDictionary map = new Dictionary<String, String>();
    private string _pageStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        // All work happens on the first request only; postbacks of this page run none of it.
        if (!IsPostBack)
        {
            Object tmpUserObj = Session["userinfo"];
            if (tmpUserObj == null)
            {
                // A missing session sends control to session.aspx before any user data is read.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A failed right check writes an alert script that redirects to logins.html and ends
            // the response, so nothing below runs for that user.
            if (!checknewright(1301))
            {
                StringBuilder tmpSb = new StringBuilder();
                tmpSb.Append("<script language='javascript' defer>");
                tmpSb.AppendFormat("alert('{0}');", "无访问权限");
                tmpSb.AppendFormat("location.href='{0}'", "logins.html");
                tmpSb.Append("</script>");
                Response.Write(tmpSb.ToString());
                Response.End();
            }
            u = (Model.user)tmpUserObj;
            DataSecurity.ProcessRequest();
            // The owner condition in every method below reads these flags.
            clientrights = new BLL.TblclientrightBLL().GetUModel();
            if (clientrights == null)
            {
                clientrights = new Tblclientright();
            }
            // Starting from "" keeps later groupid.Equals comparisons from hitting null. A
            // non-numeric groupid makes Int32.Parse throw.
            groupid = "";
            if (!string.IsNullOrEmpty(Request["groupid"]))
            {
                groupid = Request["groupid"];
                checkg = new BLL.TblGroupstreetBLL().GetModel(Int32.Parse(groupid));
            }
            // groupname changes only when the group exists and has a non-empty name.
            if (checkg != null && !string.IsNullOrEmpty(checkg.groupname))
            {
                groupname = checkg.groupname;
            }
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) { action = ""; }
            // addgroup and update2 end the response themselves. delgroup clears groupid and
            // groupname afterwards, so the tree is rendered with no group selected.
            if (action.Equals("addgroup"))
            {
                addgroup();
            }
            else if (action.Equals("delgroup"))
            {
                // The id is parsed again from the raw request, so a non-numeric value throws here
                // as well.
                deletegroup(Int32.Parse(Request["groupid"]));
                groupid = "";
                groupname = "";
            }
            else if (action.Equals("editsgroup"))
            {
                update2();
            }
            // This is a separate if, but the action values are distinct strings, so at most one
            // branch runs. changegroupnum does not end the response, so the tree below is still
            // built.
            if (action.Equals("changegroupnum"))
            {
                if (!string.IsNullOrEmpty(Request["srcgroupid"])) { srcgroupid = Request["srcgroupid"]; }
                if (!string.IsNullOrEmpty(Request["resgroupid"])) { resgroupid = Request["resgroupid"]; }
                changegroupnum();
            }
            // The tree markup is kept in ViewState under this key; it is rebuilt on every first
            // request.
            ViewState["getgroupList"] = getgroupList();
        }
    }

    public string usercommunity
    {
        get { return _usercommunity; }
        set { _usercommunity = value; }
    }

    public string usermachinenos
    {
        get { return _usermachinenos; }
        set { _usermachinenos = value; }
    }

    public String address
    {
        get { return _address; }
        set { _address = value; }
    }

    public String filepath
    {
        get { return _filepath; }
        set { _filepath = value; }
    }

    public String uploadgroupid
    {
        get { return _uploadgroupid; }
        set { _uploadgroupid = value; }
    }
    public String uploadtitle
    {
        get { return _uploadtitle; }
        set { _uploadtitle = value; }
    }
    public String uploadstep
    {
        get { return _uploadstep; }
        set { _uploadstep = value; }
    }

    /// <summary>
    /// The owner condition in each method reads contactsused, contactstype, contactsalluse and
    /// contactsuserid from this object.
    /// </summary>
    public Model.Tblclientright clientrights
    {
        get { return _clientrights; }
        set { _clientrights = value; }
    }
    /// <summary>
    /// Builds option tags for every group of the owner and marks as selected the one whose id
    /// equals groupid. For example, with groupid "5" and rows 3 and 5, only option 5 gets
    /// selected='selected'. The name is HTML-encoded for both the text and the single-quoted title.
    /// This list fills the source select of the transfer block.
    /// </summary>
    public string getAllGroupCheck()
    {
        String strWhere = "";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " (userid=" + u.userid + " )";
        }
        TblGroupstreetBLL bll1 = new TblGroupstreetBLL();
        String returnHTML1 = "";
        DataSet ds1 = bll1.GetList(strWhere);
        foreach (DataRow dr in ds1.Tables[0].Rows)
        {
            String encodedName = HttpUtility.HtmlEncode(dr["groupname"].ToString());
            if (groupid.Equals(dr["groupid"].ToString()))
            {
                returnHTML1 = returnHTML1 + "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected' title='" + encodedName + "'>" +
                                        encodedName + "</option>";
            }
            else
            {
                returnHTML1 = returnHTML1 + "<option value=\"" + dr["groupid"].ToString() + "\" title='" + encodedName + "'>" + encodedName + "</option>";
            }
        }
        return returnHTML1;
    }

    /// <summary>
    /// Same option list as getAllGroupCheck but with no selected entry and a double-quoted title.
    /// It fills the target select of the transfer block.
    /// </summary>
    public string getAllGroupInit()
    {
        String strWhere = " ";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " (userid=" + u.userid + " )";
        }
        TblGroupstreetBLL bll1 = new TblGroupstreetBLL();
        String returnHTML1 = "";
        DataSet ds1 = bll1.GetList(strWhere);
        foreach (DataRow dr in ds1.Tables[0].Rows)
        {
            String encodedName = HttpUtility.HtmlEncode(dr["groupname"].ToString());
            returnHTML1 = returnHTML1 + "<option value=\"" + dr["groupid"].ToString() + "\" title=\"" + encodedName + "\">" + encodedName + "</option>";
        }
        return returnHTML1;
    }

    /// <summary>
    /// Creates a group owned by the owner id, placed under the group given by the codees and levels
    /// query values that getgroupList wrote into the form URL. Both success and failure are logged
    /// and then end the response with an alert script.
    /// </summary>
    public void addgroup()
    {
        TblGroupstreetBLL bll = new TblGroupstreetBLL();
        Model.TblGroupstreet model = new Model.TblGroupstreet();
        model.groupname = Request["groupname"];
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            model.userid = clientrights.contactsuserid;
        }
        else
        {
            model.userid = u.userid;
        }
        model.groupgreet = "";
        String codees = Request["codees"];
        String levels = Request["levels"];
        // A missing value or codees "-2" makes a top-level group with parent 0 and level 1.
        // Otherwise the parent is codees and the level is one deeper: codees=7, levels=2 gives
        // parentscodees 7 and levels 3. With no group selected the form sends codees=0 and
        // levels=0, which also yields parent 0 and level 1.
        if (string.IsNullOrEmpty(codees) || string.IsNullOrEmpty(levels) || "-2".Equals(codees))
        {
            model.parentscodees = 0;
            model.levels = 1;
        }
        else
        {
            model.parentscodees = Int32.Parse(codees);
            model.levels = Int32.Parse(levels) + 1;
        }
        int count = bll.Add(model);
        // bll.Add signals failure with -1. The failure path returns to the previous page through
        // history.go(-1), while success reloads consgroups.aspx.
        if (-1 == count)
        {
            Model.Log logmodel1 = new Model.Log();
            logmodel1.ip = Utils.GetIp();
            logmodel1.content = "添加建立群组失败";
            logmodel1.userid = u.userid;
            new LogBLL().Add(logmodel1);
            Response.Write("<script type='text/javascript'>alert('添加建立群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }

        Model.Log logmodel = new Model.Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "添加建立群组成功";
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('添加建立群组成功！');location='consgroups.aspx'</script>");
        Response.End();
    }

    /// <summary>
    /// Renames a group. targetcode stays -1, which is reported as failure, when either request
    /// value is empty, the group is not found, it belongs to another owner, or Update returns -1.
    /// Both outcomes are logged with the new name and end the response.
    /// </summary>
    public void update2()
    {
        TblGroupstreetBLL bll = new TblGroupstreetBLL();
        String editgroupid = "";
        String editgroupname = "";
        if (!string.IsNullOrEmpty(Request["groupname"]))
        {
            editgroupname = Request["groupname"];
        }
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            editgroupid = Request["groupid"];
        }
        int targetcode = -1;
        if (!string.IsNullOrEmpty(editgroupid) && !string.IsNullOrEmpty(editgroupname))
        {
            // checkg is replaced here, and only a group that passes isOwnGroup is changed.
            checkg = bll.GetModel(Int32.Parse(editgroupid));
            if (checkg != null && isOwnGroup(checkg))
            {
                checkg.groupname = editgroupname;
                targetcode = bll.Update(checkg);
            }
        }
        if (targetcode == -1)
        {
            Model.Log logmodel1 = new Model.Log();
            logmodel1.ip = Utils.GetIp();
            logmodel1.content = "编辑群组失败—" + editgroupname;
            logmodel1.userid = u.userid;
            new LogBLL().Add(logmodel1);
            Response.Write("<script type='text/javascript'>alert('编辑群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        Model.Log logmodel = new Model.Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "编辑群组成功—" + editgroupname;
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('编辑群组成功！');location='consgroups.aspx'</script>");
        Response.End();
    }

    /// <summary>
    /// Deletes a group and then its descendants through deletecgroups. The log entry is written
    /// before the lookup, so denied or unknown ids are logged too. A group that is not found or
    /// belongs to another owner makes the method return quietly without deleting anything.
    /// </summary>
    public void deletegroup(int groupid)
    {
        Model.Log logmodel = new Model.Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "删除通讯组(" + groupid + ")";
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);
        Model.TblGroupstreet target = new BLL.TblGroupstreetBLL().GetModel(groupid);
        if (target == null || !isOwnGroup(target))
        {
            return;
        }
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            // The SQL delete also filters on the owner id, and the BLL Delete by id follows it.
            Common.DbHelperSQL.ExecuteSql("delete from tbl_groupstreet where groupid=" + groupid + " and userid=" + clientrights.contactsuserid);
        }
        else
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_groupstreet where groupid=" + groupid + " and userid=" + u.userid);
        }
        new BLL.TblGroupstreetBLL().Delete(groupid);
        // Direct children are the rows whose parentscodees equals this groupid. Each child is
        // removed by deletecgroups, which recurses further. Deleting 4 with children 9 and 10,
        // where 10 has child 12, removes 4, 9, 10 and 12.
        string wherestr = "parentscodees=" + groupid;
        List<Model.TblGroupstreet> glist = new BLL.TblGroupstreetBLL().GetModelList(wherestr);
        if (null != glist && glist.Count > 0)
        {
            foreach (Model.TblGroupstreet m in glist)
            {
                deletecgroups(m.groupid);
            }
        }

    }

    /// <summary>
    /// True when the group's userid equals the owner id, chosen by the same four-flag condition
    /// used in the queries.
    /// </summary>
    private bool isOwnGroup(Model.TblGroupstreet g)
    {
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            return g.userid == clientrights.contactsuserid;
        }
        return g.userid == u.userid;
    }

    /// <summary>
    /// Repeats the logged, owner-filtered SQL delete and the BLL delete for one child group, then
    /// recurses into that group's children. The recursion stops at groups that no row names as
    /// parent, so its depth follows the height of the tree.
    /// </summary>
    public void deletecgroups(int groupid)
    {
        Model.Log logmodel = new Model.Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "删除社区群组(" + groupid + ")";
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_groupstreet where groupid=" + groupid + " and userid=" + clientrights.contactsuserid);
        }
        else
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_groupstreet where groupid=" + groupid + " and userid=" + u.userid);
        }
        new BLL.TblGroupstreetBLL().Delete(groupid);
        string wherestr = "parentscodees=" + groupid;
        List<Model.TblGroupstreet> glist = new BLL.TblGroupstreetBLL().GetModelList(wherestr);
        if (null != glist && glist.Count > 0)
        {
            foreach (Model.TblGroupstreet m in glist)
            {
                deletecgroups(m.groupid);
            }
        }

    }

    /// <summary>
    /// Moves every tbl_clientstreet row from the source group to the target group. The move happens
    /// only when both ids parse, both groups exist, and both belong to the owner. The attempt is
    /// logged first, and the success alert is written whatever the outcome. The redirect keeps the
    /// current groupid, so an empty groupid yields "consgroups.aspx?groupid=".
    /// </summary>
    public void changegroupnum()
    {
        Model.Log logmodel = new Model.Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "社区群组整组号码转移(从" + srcgroupid + "到" + resgroupid + ")";
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);
        if (string.IsNullOrEmpty(srcgroupid))
        {
            srcgroupid = "0";
        }
        if (string.IsNullOrEmpty(resgroupid))
        {
            resgroupid = "0";
        }
        int srcid;
        int resid;
        if (int.TryParse(srcgroupid, out srcid) && int.TryParse(resgroupid, out resid))
        {
            Model.TblGroupstreet srcg = new BLL.TblGroupstreetBLL().GetModel(srcid);
            Model.TblGroupstreet resg = new BLL.TblGroupstreetBLL().GetModel(resid);
            if (srcg != null && resg != null && isOwnGroup(srcg) && isOwnGroup(resg))
            {
                String sql = "update tbl_clientstreet set groupid=" + resid + " where groupid=" + srcid;
                DbHelperSQL.ExecuteSql(sql);
            }
        }
        Response.Write("<script type='text/javascript'>alert('社区群组整组号码转移成功！');location.href='consgroups.aspx?groupid=" + groupid + "';</script>");
    }


    /// <summary>
    /// Builds the HTML table holding a dTree script of the owner's groups, then the add form, a
    /// hidden edit form and, when allowed, the number-transfer selects. Groups are read one page at
    /// a time, ordered by codees. If the requested page comes back empty, a placeholder group
    /// (codees -2, parent 0, level 1) is added for the owner and the page is read again.
    /// </summary>
    public String getgroupList()
    {
        TblGroupstreet allmodel = new Model.TblGroupstreet();
        allmodel.groupname = "不归属组";
        allmodel.codees = -2;
        allmodel.parentscodees = 0;
        allmodel.levels = 1;
        StringBuilder strTree = new StringBuilder();
        String strWhere = " 1=1 ";//where条件
        String backtotal = "";
        strWhere += " ";
        int totalCount = 0;//总条数
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            allmodel.userid = clientrights.contactsuserid;
            strWhere += " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            allmodel.userid = u.userid;
            strWhere += " and (userid=" + u.userid + " )";
        }
        String filedOrder = "*";//所有字段
        String order = "order by codees asc";//排序
        TblGroupstreetBLL bll = new TblGroupstreetBLL();
        //当前页码重新计算
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // The page size comes from CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S, and
        // totalCount receives the total row count.
        List<Model.TblGroupstreet> glist = bll.GetPageList(CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S, PageIndex, strWhere, filedOrder, out totalCount, order);
        if (null == glist || glist.Count == 0)
        {
            bll.Add(allmodel);
            glist = bll.GetPageList(CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S, PageIndex, strWhere, filedOrder, out totalCount, order);
        }
        strTree.Append("<TABLE style='border:1px solid #cccccc;' border='0' >");
        strTree.Append("<TBODY>");
        strTree.Append("<TR>");
        strTree.Append("<td colspan='2' style='line-height:17px;'>");
        strTree.Append("<script type='text/javascript'>");
        strTree.Append("d = new dTree('d');");
        // The root node has id 0 and parent -1. Groups with parentscodees 0 therefore attach
        // directly under it.
        strTree.Append("d.add(0,-1,0,' 社区群组','consgroups.aspx?levels=0','','send.aspx?action=groupststreet&types=groups&groupid=all');");
        if (null != glist && glist.Count > 0)
        {
            foreach (TblGroupstreet tblgroupstreet in glist)
            {
                String gname = tblgroupstreet.groupname;
                // Names longer than 6 characters are cut for the label: an 8-character name shows
                // its first 6 characters plus "...". The full name goes into the title argument
                // further on.
                if (tblgroupstreet.groupname.Length > 6)
                {
                    gname = tblgroupstreet.groupname.Substring(0, 6) + "...";
                }
                // Each node passes its id and parent id, then the label, HTML-encoded and then
                // JavaScript-string-encoded so it fits inside the single-quoted literal, then a
                // link that carries groupid, codees, parentscodees and levels back to this page.
                strTree.Append("d.add(")
                    .Append(tblgroupstreet.groupid).Append(", ")
                    .Append(tblgroupstreet.parentscodees).Append(", ")
                    .Append(tblgroupstreet.groupid).Append(", ")
                    .Append("'").Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(gname))).Append("', ")
                    .Append("'consgroups.aspx?groupid=").Append(tblgroupstreet.groupid)
                    .Append("&codees=").Append(tblgroupstreet.codees).Append("")
                    .Append("&parentscodees=").Append(tblgroupstreet.parentscodees).Append("")
                    .Append("&levels=").Append(tblgroupstreet.levels).Append("', ");
                // A delete link is emitted only with right 130102, and never for the placeholder
                // group with codees -2; the other cases pass an empty string in that slot.
                if (checknewright(130102))
                {
                    if (tblgroupstreet.codees == -2)
                    {
                        strTree.Append("'', ");
                    }
                    else
                    {
                        strTree.Append("'consgroups.aspx?action=delgroup&groupid=").Append(tblgroupstreet.groupid).Append("', ");
                    }
                }
                else
                {
                    strTree.Append("'', ");
                }
                strTree.Append("'send.aspx?action=groupststreet&types=groups&groupid=").Append(tblgroupstreet.groupid).Append("', ")
                    .Append("'").Append(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(tblgroupstreet.groupname))).Append("', ")
                    .Append("'', ")
                    .Append("'', ")
                    .Append("'');");
            }
            // The transfer block is built only with right 110103 and only when at least one group
            // exists. Its button calls a client-side changegroupnum function with the two select
            // values.
            if (checknewright(110103))
            {
                backtotal = "<tr><td colspan='2' align='center' style='border-bottom: none;'>"
                    + "社区群组整组号码转移从<br/>"
                    + "<select name='srcgroupid' id='srcgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>" + getAllGroupCheck() + "</select>"
                    + "<br/>"
                    + "<input name=\"btnchangegroup\" ID=\"btnchangegroup\" type=\"button\" class='button' style='margin:2px 0 2px 0;' onclick='changegroupnum();' value=\" 转到 \" />"
                    + "<br/>"
                    + "<select name='resgroupid' id='resgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>"
                    + getAllGroupInit() + "</select>"
                    + "</td></tr>";
            }
        }

        // These locals hide the same-named members. They stay 0 when no group was loaded, so the
        // form posts codees=0 and levels=0.
        int groupid = 0;
        int codees = 0;
        int levels = 0;
        if (null != checkg)
        {
            groupid = checkg.groupid;
            codees = checkg.codees;
            levels = checkg.levels;
        }
        strTree.Append("document.write(d);");
        strTree.Append("</script>");
        strTree.Append("</td></tr>");
        strTree.Append("<TR id='form' style='border-bottom: none;'>");
        strTree.Append("<form method=\"post\" onsubmit='return subCheck()' action=\"consgroups.aspx?action=addgroup&groupid=").Append(groupid)
            .Append("&codees=").Append(codees)
            .Append("&levels=").Append(levels)
            .Append("\" name=\"groupForm\" id=\"groupForm\">");
        // The visible add form is shown only with right 130101; without it, an empty form tag is
        // still written.
        if (checknewright(130101))
        {
            strTree.Append("<td>");
            strTree.Append("<input type='text' name='groupname' value='' id='groupname' maxlength='25' minLength='1' nullable='false' errMsg='建立群组' valueType='STRING'>");
            strTree.Append("</td>");
            strTree.Append("<td>");
            strTree.Append("<input name=\"btnAdd\" ID=\"btnAdd\" class='button' type=\"submit\" value=\"添加\" />");
            strTree.Append("</td>");
        }
        strTree.Append("</form>");
        strTree.Append("</TR>");

        // The second row is hidden with display:none and shown only with right 130103; its action
        // URL is built the same way as the add form's.
        strTree.Append("<TR id='form' style='border-bottom: none; display:none;'>");
        strTree.Append("<form method=\"post\" onsubmit='return subCheck()' action=\"consgroups.aspx?action=addgroup&groupid=").Append(groupid)
            .Append("&codees=").Append(codees)
            .Append("&levels=").Append(levels)
            .Append("\" name=\"groupForm\" id=\"groupForm\">");
        if (checknewright(130103))
        {
            strTree.Append("<td>");
            strTree.Append("<input type='text' name='groupname' value='' id='groupname' maxlength='25' minLength='1' nullable='false' errMsg='建立群组' valueType='STRING'>");
            strTree.Append("</td>");
            strTree.Append("<td>");
            strTree.Append("<input name=\"btnAdd\" ID=\"btnAdd\" class='button' type=\"submit\" value=\"编辑\" />");
            strTree.Append("</td>");
        }
        strTree.Append("</form>");
        strTree.Append("</TR>");

        strTree.Append(backtotal);
        strTree.Append("</TBODY>");
        strTree.Append("</TABLE>");
        return strTree.ToString();
    }


    public string groupname
    {
        get { return _groupname; }
        set { _groupname = value; }
    }

    public string groupid
    {
        get { return _groupid; }
        set { _groupid = value; }
    }

    /// <summary>
    /// Returns option tags for the owner's groups, led by an empty-valued prompt option, and marks
    /// the option whose id equals the argument as selected. A DataSet with no tables returns one
    /// placeholder option instead. An empty table returns only the prompt option.
    /// </summary>
    private string getGroup(String groupid)
    {
        TblGroupstreetBLL bll = new TblGroupstreetBLL();
        String returnHTML = "<option value=''>请选择</option>";
        String strWhere = "";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " (userid=" + u.userid + " )";
        }
        DataSet ds = bll.GetList(strWhere);
        if (null == ds || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无组</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (groupid == dr["groupid"].ToString())
            {
                returnHTML = returnHTML + "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                returnHTML = returnHTML + "<option value=\"" + dr["groupid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
        }
        return returnHTML;
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public IDictionary ParmMap
    {
        get
        {
            return map;
        }
        set
        {
            map = value;
        }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    //ajax 输出
    protected void WriteJs(string jsContent)
    {
        Response.Write("<script type='text/javascript'>" + jsContent + "</script>");
        Response.End();
    }

    /// <summary>
    /// Maps each groupid to itself. A repeated id simply overwrites its entry through the indexer,
    /// and a null or empty list yields an empty dictionary.
    /// </summary>
    public static Dictionary<int, int> getgdic(List<TblGroupstreet> glist)
    {

        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (null != glist && glist.Count > 0)
        {
            foreach (TblGroupstreet t in glist)
            {
                dic[t.groupid] = t.groupid;
            }
        }
        return dic;
    }

    /// <summary>
    /// Appends groupid and the ids of its direct children to the comma-separated ids; deeper
    /// descendants are not included. For example, ids "1" and groupid "4" with children 9 and 10
    /// return "1,4,9,10", and empty ids give ",4,9,10". An empty groupid returns ids unchanged.
    /// </summary>
    public String getgroupidall(String ids, String groupid)
    {
        if (!string.IsNullOrEmpty(groupid))
        {
            ids = ids + "," + groupid;
            // groupid is placed inside an IN list, so a comma-separated list of ids also matches
            // the children of each.
            String wherestr = "parentscodees in (" + groupid + ")";
            List<Model.TblGroupstreet> glist = new BLL.TblGroupstreetBLL().GetModelList(wherestr);
            if (null != glist && glist.Count > 0)
            {
                StringBuilder strReport = new StringBuilder();
                strReport.Append("");
                foreach (Model.TblGroupstreet m in glist)
                {
                    ids = ids + "," + m.groupid;
                    strReport.Append(m.groupid).Append(",");
                }
                if (strReport.Length > 1)
                {
                    strReport.Append("-10");
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// These fields back the address, usercommunity, usermachinenos, filepath and upload properties
    /// declared above.
    /// </summary>
    public String _address;
    public String _usercommunity;
    public String _usermachinenos;
    public String _filepath;
    public String _uploadgroupid;
    public String _uploadtitle;
    public String _uploadstep;


}
