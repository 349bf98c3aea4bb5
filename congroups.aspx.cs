/*
 * Runs the contact-group page: on the first request it checks the session user and right 1102,
 * loads the contact rights record, reads the selected group from the query, carries out the
 * requested group action, then stores the rendered group tree in ViewState. Every query is limited
 * to one effective owner: the shared contacts user id when all four contact-right conditions hold,
 * and the session user's id otherwise. Groups form a tree through parentscodees, which addgroup
 * fills from the selected group and deletegroup follows downward. Page_Load sets u and
 * clientrights, and most methods read them, so those methods must run after it.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Model;
using BLL;
using Common;

/// <summary>
/// 通讯录
/// </summary>
public partial class _congroups : Common.Base
{

    /// <summary>
    /// The session user, cast from Session["userinfo"] in Page_Load; stays null before that, and
    /// the owner filters throughout dereference it.
    /// </summary>
    public user u = null;

    /// <summary>
    /// The group named by the request's groupid, loaded in Page_Load; getgroupList reads its
    /// groupid, codees and levels into the new-group form action, so a group added while one is
    /// selected becomes its child.
    /// </summary>
    public Model.Group checkg = null;

    public string clientname = "";
    public string mobile = "";
    public string codees = "";
    public string levels = "";
    public string parentscodees = "";

    private string _groupname;

    private string _groupid;
    /// <summary>
    /// Source and target group ids for moving a whole group; "0" is kept when the request leaves
    /// them out, and changegroupnum also maps empty or non-numeric values to 0.
    /// </summary>
    public string srcgroupid = "0";
    public string resgroupid = "0";
    /// <summary>
    /// Target group for chgclientstogroup; no line in this class assigns it, so that method moves
    /// contacts to group "0" unless something else sets it first.
    /// </summary>
    public string srcnumgroupid = "0";

    /// <summary>
    /// Rows per page of the contact list; getclientList passes it to ClientBLL.GetPageList and to
    /// the pager, so 80 contacts show per page.
    /// </summary>
    int pageSize = 80;
    int pageIndex = 1;
    int recordCount = 0;

    /// <summary>
    /// Declared as the non-generic IDictionary but backed by a Dictionary&lt;string, string&gt;, so
    /// anything stored through ParmMap must use string keys and values.
    /// </summary>
    private System.Collections.IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";

    public Model.Tblclientright _clientrights = null;

    /// <summary>
    /// All work happens only on the first request; a postback skips every check and action and
    /// leaves ViewState as it was.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.IsPostBack)
        {
            object userinfoObj = Session["userinfo"];
            if (userinfoObj == null)
            {
                // Without a session user the request goes to the session page before any right,
                // group or action is read.
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Right 1102 gates the whole page; without it an alert script sends the browser to the
            // login page and the response ends.
            if (!checknewright(1102))
            {
                StringBuilder SBuilder = new StringBuilder();
                SBuilder.Append("<script language='javascript' defer>");
                SBuilder.AppendFormat("alert('{0}');", "无访问权限");
                SBuilder.AppendFormat("location.href='{0}'", "logins.html");
                SBuilder.Append("</script>");
                Response.Write(SBuilder.ToString());
                Response.End();
            }
            u = (user)userinfoObj;
            Common.DataSecurity.ProcessRequest();//防注入参数过滤处理
            // A null rights record becomes a new default model, so the repeated
            // contactsused/contactstype/contactsalluse checks can read fields without a null
            // check.
            clientrights = new TblclientrightBLL().GetUModel();
            if (clientrights == null)
            {
                clientrights = new Model.Tblclientright();
            }
            // groupid is reset to empty first so later code can test it against "" and
            // string.Equals; int.Parse throws on a non-numeric groupid.
            this.groupid = "";
            if (!string.IsNullOrEmpty(Request["groupid"]))
            {
                this.groupid = Request["groupid"];
                checkg = new GroupBLL().GetModel(int.Parse(this.groupid));
            }
            if (checkg != null && !string.IsNullOrEmpty(checkg.groupname))
            {
                this.groupname = checkg.groupname;
            }

            string action = Request["action"];
           
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // addgroup and update2 end the response themselves, so for those actions the tree
            // below is never built; delgroup returns normally and clears groupid and groupname so
            // the tree and select lists render with nothing selected.
            if (action.Equals("addgroup")) //添加新群组
            {
                addgroup();
            }
            else if (action.Equals("delgroup")) //删除群组
            {
                deletegroup(int.Parse(Request["groupid"]));
                groupid = "";
                groupname = "";
            }
            else if (action.Equals("editsgroup")) //编辑群组回显
            {
                update2();
            }
            // changegroupnum writes its redirect script without ending the response, so the group
            // tree below is still built and stored for this request.
            if (action.Equals("changegroupnum"))
            {
                if (!string.IsNullOrEmpty(Request["srcgroupid"]))
                {
                    srcgroupid = Request["srcgroupid"];
                }
                if (!string.IsNullOrEmpty(Request["resgroupid"]))
                {
                    resgroupid = Request["resgroupid"];
                }
                this.changegroupnum();
            }
            //获取号码组树结构
            this.ViewState["getgroupList"] = this.getgroupList();
        }
    }

    /// <summary>
    /// 获取所有号码组
    /// </summary>
    /// <returns></returns>
    public string getAllGroupCheck()
    {
        // strValue is a bare condition with no "where" keyword; GroupBLL.GetList receives only
        // "(userid=N )", so all groups of the effective owner are listed.
        string strValue = "";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strValue = strValue + " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strValue = strValue + " (userid=" + u.userid + " )";
        }

        GroupBLL groupBLL = new GroupBLL();

        string opt = "";
        DataSet glist = groupBLL.GetList(strValue);

        foreach (System.Data.DataRow dr in glist.Tables[0].Rows)
        {
            // groupid holds the currently selected group (or "" when none), so at most the
            // matching row gets selected='selected'; this list feeds the source select of the
            // group transfer form.
            if (groupid.Equals(dr["groupid"].ToString()))
            {
                opt = opt + "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected' title='" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                opt = opt + "<option value=\"" + dr["groupid"].ToString() + "\" title='" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
        }
        return opt;
    }

    public string getAllGroupInit()
    {
        // Builds the same owner-limited options as getAllGroupCheck but never marks one selected;
        // getgroupList uses it for the target select of the transfer form.
        string strValue = " ";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strValue = strValue + " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strValue = strValue + " (userid=" + u.userid + " )";
        }

        GroupBLL groupBLL = new GroupBLL();

        string opt = "";
        DataSet glist = groupBLL.GetList(strValue);

        foreach (System.Data.DataRow dr in glist.Tables[0].Rows)
        {
            opt = opt + "<option value=\"" + dr["groupid"].ToString() + "\" title=\"" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
        }
        return opt;
    }

    /// <summary>
    /// 添加群组
    /// </summary>
    public void addgroup()
    {
        // Creates a group for the effective owner under the parent carried in the request, logs
        // the outcome and ends the response with an alert script in both cases.
        GroupBLL groupBLL = new GroupBLL();
        Model.Group group = new Model.Group();

        group.groupname = Request["groupname"];
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            group.userid = clientrights.contactsuserid;
        }
        else
        {
            group.userid = u.userid;
        }

        group.groupgreet = "";

        string strcode = Request["codees"];
        string strlevel = Request["levels"];
        // Missing codees or levels, or codees "-2", puts the group at the root: parentscodees 0
        // and level 1. Otherwise the parent is codees and the level is one deeper; for example
        // codees=15 and levels=2 give parentscodees 15 and levels 3. With no group selected, the
        // form sends codees=0 and levels=0, giving parentscodees 0 and level 1.
        if (string.IsNullOrEmpty(strcode) || string.IsNullOrEmpty(strlevel) || "-2" == strcode)
        {
            group.parentscodees = 0;
            group.levels = 1;
        }
        else
        {
            group.parentscodees = int.Parse(strcode);
            group.levels = int.Parse(strlevel) + 1;
        }

        // GroupBLL.Add signals failure with -1; any other return counts as success here.
        int addcount = groupBLL.Add(group);
        if (addcount == -1)
        {
            //写入到日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加建立群组失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            // On failure the alert sends the browser back with history.go(-1); Response.End stops
            // the page so Page_Load does not go on to build the tree.
            Response.Write("<script type='text/javascript'>alert('添加建立群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        //写入到日志
        Model.Log log2 = new Model.Log();
        log2.ip = Utils.GetIp();
        log2.content = "添加建立群组成功";
        log2.userid = u.userid;
        new LogBLL().Add(log2);
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('添加建立群组成功！');location='congroups.aspx'</script>");
        Response.End();
    }

    /// <summary>
    /// 简易修改群组名称
    /// </summary>
    public void update2()
    {
        // Renames a group using only groupname and groupid from the request; revalue stays -1
        // unless every check passes and Update runs.
        GroupBLL groupBLL = new GroupBLL();
        string gid = "";
        string gname = "";
        if (!string.IsNullOrEmpty(Request["groupname"]))
        {
            gname = Request["groupname"];
        }

        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            gid = Request["groupid"];
        }

        int revalue = -1;
        // Renaming needs both values present, an existing group, right 110203 and ownership by the
        // effective owner; failing any of these takes the failure branch below exactly as a failed
        // Update does.
        if (!string.IsNullOrEmpty(gid) && !string.IsNullOrEmpty(gname))
        {
            checkg = groupBLL.GetModel(int.Parse(gid));
            if (checkg != null && checknewright(110203) && ownsGroup(checkg))
            {
                checkg.groupname = gname;
                revalue = groupBLL.Update(checkg);
            }
        }
        // Only -1 counts as failure, so any other value returned by GroupBLL.Update is reported as
        // success.
        if (revalue == -1)
        {
            //写入到日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑群组失败—" + gname;
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        //写入到日志
        Model.Log log2 = new Model.Log();
        log2.ip = Utils.GetIp();
        log2.content = "编辑群组成功—" + gname;
        log2.userid = u.userid;
        new LogBLL().Add(log2);
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('编辑群组成功！');location='congroups.aspx'</script>");
        Response.End();
    }

    /// <summary>
    /// 删除群组
    /// </summary>
    public void deletegroup(int groupid)
    {
        // Leaves silently, with no log entry or message, when the group does not exist, right
        // 110202 is missing, or the group belongs to someone other than the effective owner.
        Model.Group delg = new GroupBLL().GetModel(groupid);
        if (delg == null || !checknewright(110202) || !ownsGroup(delg))
        {
            return;
        }
        //写入到日志
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "删除通讯组(" + groupid + ")";
        log.userid = u.userid;
        new LogBLL().Add(log);

        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            // Contacts of the group are removed before the group row, and only those belonging to
            // the effective owner.
            Common.DbHelperSQL.ExecuteSql("delete from tbl_client where groupid=" + groupid + " and userid=" + clientrights.contactsuserid);
        }
        else
        {
            //清除此组下面的号码
            Common.DbHelperSQL.ExecuteSql("delete from tbl_client where groupid=" + groupid + " and userid=" + u.userid);
        }

        new GroupBLL().Delete(groupid);
        //删除下级群组
        string strWhere = "parentscodees=" + groupid;
        // Children are found by parentscodees equal to the deleted id, with no owner filter; each
        // child is handed to deletecgroups, which removes its whole subtree.
        List<Model.Group> GlistTable = new GroupBLL().GetModelList(strWhere);
        if (GlistTable != null)
        {
            if (GlistTable.Count > 0)
            {
                foreach (Model.Group glist in GlistTable)
                {
                    this.deletecgroups(glist.groupid);
                }
            }
        }
    }

    /// <summary>
    /// 删除下级群组
    /// </summary>
    /// <param name="groupid"></param>
    public void deletecgroups(int groupid)
    {
        //写入到日志
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "删除通讯组(" + groupid + ")";
        log.userid = u.userid;
        new LogBLL().Add(log);


        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_client where groupid=" + groupid + " and userid=" + clientrights.contactsuserid);
        }
        else
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_client where groupid=" + groupid + " and userid=" + u.userid); //清除此组下面的号码
        }
        new GroupBLL().Delete(groupid);

        //删除下级群组
        string strWhere = "parentscodees=" + groupid;
        List<Model.Group> GlistTable = new GroupBLL().GetModelList(strWhere);
        if (GlistTable != null)
        {
            if (GlistTable.Count > 0)
            {
                foreach (Model.Group glist in GlistTable)
                {
                    this.deletecgroups(glist.groupid);
                }
            }
        }
    }

    //转移号码组
    public void changegroupnum()
    {
        //写入到日志
        Model.Log gLog = new Model.Log();
        gLog.ip = Utils.GetIp();
        gLog.content = "通讯录组整组号码转移(从" + srcgroupid + "到" + resgroupid + ")";
        gLog.userid = u.userid;
        new LogBLL().Add(gLog);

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
        // TryParse leaves 0 on failure, so a non-numeric id targets group 0. For example
        // srcgroupid "5", resgroupid "9" and owner 42 give "update tbl_client set groupid=9 where
        // groupid=5 and (userid=42 )".
        int.TryParse(srcgroupid, out srcid);
        int.TryParse(resgroupid, out resid);
        string sql = "update tbl_client set groupid=" + resid + " where groupid=" + srcid;
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            sql = sql + " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            sql = sql + " and (userid=" + u.userid + " )";
        }
        DbHelperSQL.ExecuteSql(sql);
        // The redirect keeps the currently selected group in the query string; the response is not
        // ended here.
        Response.Write("<script type='text/javascript'>alert('通讯录组整组号码转移成功！');location.href='congroups.aspx?groupid=" + groupid + "';</script>");
    }

    /// <summary>
    /// 获取通讯录群组
    /// </summary>
    /// <returns></returns>
    public string getgroupList()
    {
        // Returns one HTML table: a script that builds a dTree of the owner's groups and writes it
        // with document.write, the add-group form, a hidden edit form and, when allowed, the
        // whole-group transfer selects.
        StringBuilder strTree = new StringBuilder();
        string strWhere = " 1=1 ";
        string zsStr = "";

        strWhere += " ";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere = strWhere + " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere = strWhere + " and (userid=" + u.userid + " )";
        }

        string fieldOrder = "*";
        string _Order = "order by codees asc";

        int totalCount = 0;
        GroupBLL groupBLL = new GroupBLL();
        // pageIndex is forced to 1 and the page size is the
        // CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S setting, so the tree shows only the
        // first page of groups in ascending codees order.
        pageIndex = 1;
        List<Model.Group> glist = groupBLL.GetPageList(CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S, pageIndex, strWhere, fieldOrder, out totalCount, _Order);

        strTree.Append("<TABLE style='border:1px solid #cccccc;' border='0' >");
        strTree.Append("<TBODY>");
        strTree.Append("<TR>");
        strTree.Append("<td colspan='2' style='line-height:17px;'>");
        strTree.Append("<script type='text/javascript'>");
        strTree.Append("d = new dTree('d');");
        // Root node with id 0 and parent -1; groups with parentscodees 0 hang under it, since each
        // node below passes parentscodees as its parent id.
        strTree.Append("d.add(0,-1,0,' 通讯录组','congroups.aspx?levels=0','','send.aspx?action=group&groupid=all');");
        if (glist != null)
        {
            if (glist.Count > 0)
            {
                //循环群组名称
                foreach (Model.Group groupone in glist)
                {
                    string groupname = groupone.groupname;
                    // The node label is cut to six characters plus "...", so "ABCDEFGH" shows as
                    // "ABCDEF..."; the full name is passed further on as a separate argument.
                    if (groupone.groupname.Length > 6)
                    {
                        groupname = groupone.groupname.Substring(0, 6) + "...";
                    }
                    strTree.Append("d.add(").Append(groupone.groupid).Append(", ");

                    strTree.Append(groupone.parentscodees).Append(", ");
                    strTree.Append(groupone.groupid).Append(", ");
                    // jsHtml HTML-encodes and then JavaScript-string-encodes the name, because it
                    // is placed inside a single-quoted JavaScript literal whose output is written
                    // into the page.
                    strTree.Append("'").Append(jsHtml(groupname)).Append("', ");

                    strTree.Append("'congroups.aspx?groupid=").Append(groupone.groupid);
                    strTree.Append("&codees=").Append(groupone.codees).Append("");
                    strTree.Append("&parentscodees=").Append(groupone.parentscodees).Append("");
                    strTree.Append("&levels=").Append(groupone.levels).Append("', ");



                    // The delete link is emitted only with right 110202 and never for a group
                    // whose codees is -2; in every other case an empty string keeps the argument
                    // positions of d.add aligned.
                    if (checknewright(110202))
                    {
                        if (groupone.codees == -2)
                        {
                            strTree.Append("'', ");
                        }else{
                            //删除群组
                            strTree.Append("'congroups.aspx?action=delgroup&groupid=").Append(groupone.groupid).Append("', ");
                        }

                    }
                    else
                    {
                        strTree.Append("'', ");
                    }
                    strTree.Append("'send.aspx?action=group&groupid=").Append(groupone.groupid).Append("', ");

                    strTree.Append("'").Append(jsHtml(groupone.groupname)).Append("', ");
                    strTree.Append("'', ");
                    strTree.Append("'', ");
                    strTree.Append("'');");
                }

                // The transfer selects are added only when at least one group exists and the user
                // has right 110103; otherwise zsStr stays empty and nothing is appended at the
                // end.
                if (checknewright(110103))
                {
                    zsStr = "<tr><td colspan='2' align='center' style='border-bottom: none;'>通讯录组整组号码转移从<br/>"
                           + "<select name='srcgroupid' id='srcgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>" + this.getAllGroupCheck() + "</select>"
                           + "<br/>"
                           + "<input name=\"btnchangegroup\" ID=\"btnchangegroup\" type=\"button\" "
                           + "class='button' style='margin:2px 0 2px 0;' onclick='changegroupnum();' value=\" 转到 \" /><br/>"
                           + "<select name='resgroupid' id='resgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>" + this.getAllGroupInit() + "</select></td></tr>";
                }
            }
        }

        // With no selected group all three values stay 0, so the add form posts codees=0 and
        // levels=0 and addgroup creates a root group.
        int fgroupid = 0;
        int fcodees = 0;
        int flevels = 0;
        if (checkg != null)
        {
            fgroupid = checkg.groupid;
            fcodees = checkg.codees;
            flevels = checkg.levels;
        }

        strTree.Append("document.write(d);");
        strTree.Append("</script>");
        strTree.Append("</td></tr>"); //群组
        strTree.Append("<TR id='form' style='border-bottom: none;'>"); //新建群组表单
        strTree.Append("<form method=\"post\" onsubmit='return subCheck()' action=\"congroups.aspx?action=addgroup&groupid=")
              .Append(fgroupid).Append("&codees=").Append(fcodees).Append("&levels=").Append(flevels).Append("\" name=\"groupForm\" id=\"groupForm\">");

        // The form tags are always written; only the input and button depend on right 110201, so
        // without it the form row is empty.
        if (checknewright(110201)) //新建群组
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

        // This second row starts hidden with display:none and carries the same form action, ids
        // and field name as the add form; only the button label differs, and its fields need right
        // 110203.
        strTree.Append("<TR id='form' style='border-bottom: none; display:none;'>"); //编辑群组表单
        strTree.Append("<form method=\"post\" onsubmit='return subCheck()' action=\"congroups.aspx?action=addgroup&groupid=")
              .Append(fgroupid).Append("&codees=").Append(fcodees).Append("&levels=").Append(flevels).Append("\" name=\"groupForm\" id=\"groupForm\">");
        if (checknewright(110203)) //修改群组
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

        //转移号码组
        strTree.Append(zsStr);

        strTree.Append("</TBODY>");
        strTree.Append("</TABLE>");
        return strTree.ToString();
    }

    /// <summary>
    /// 删除联系人
    /// </summary>
    /// <param name="clientids"></param>
    public void deleteClients(string clientids)
    {

        // toIdList keeps only entries that parse as integers, and the owner filter is appended so
        // rows belonging to other users are left untouched.
        string strDel = "delete from tbl_client where clientid in (" + toIdList(clientids) + ")";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strDel = strDel + " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strDel = strDel + " and (userid=" + u.userid + " )";
        }
        Common.DbHelperSQL.ExecuteSql(strDel); //1、清除此组名单-
        //写入到日志
        Model.Log gLog = new Model.Log();
        gLog.ip = Utils.GetIp();
        gLog.content = "删除联系人成功" + clientids;
        gLog.userid = u.userid;
        new LogBLL().Add(gLog);
        // WriteJs ends the response after the alert and the redirect to contacts.aspx with the
        // current groupid.
        WriteJs("alert('删除联系人成功！');location.href='contacts.aspx?groupid=" + groupid + "';");
    }

    /// <summary>
    /// 转移号码到群组
    /// </summary>
    /// <param name="clientids"></param>
    public void chgclientstogroup(string clientids)
    {
        // Moves the listed contacts into srcnumgroupid, limited to the effective owner; the
        // response is not ended after the script.
        string strSql = "update tbl_client set groupid=" + srcnumgroupid + " where clientid in (" + toIdList(clientids) + ")";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strSql = strSql + " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strSql = strSql + " and (userid=" + u.userid + " )";
        }
        Common.DbHelperSQL.ExecuteSql(strSql);
        //写入到日志
        Model.Log gLog = new Model.Log();
        gLog.ip = Utils.GetIp();
        gLog.content = "通讯录号码转移成功";
        gLog.userid = u.userid;
        new LogBLL().Add(gLog);
        Response.Write("<script type='text/javascript'>alert('通讯录号码转移成功！');location.href='contacts.aspx?groupid=" + groupid + "';</script>");
    }

    /// <summary>
    /// 删除单个联系人
    /// </summary>
    /// <param name="clientid"></param>
    public void deleteClient(int clientid)
    {
        // Deletes by id through ClientBLL with no owner filter, then logs and redirects to
        // customer.aspx using the raw groupid from the request.
        new ClientBLL().Delete(clientid);
        //写入到日志
        Model.Log gLog = new Model.Log();
        gLog.ip = Utils.GetIp();
        gLog.content = "删除联系人成功";
        gLog.userid = u.userid;
        new LogBLL().Add(gLog);
        WriteJs("alert('删除联系人成功！');location.href='customer.aspx?groupid=" + Request["groupid"] + "';");
    }

    /// <summary>
    /// Builds owner-limited group options headed by an empty "please choose" option and marks the
    /// one matching groupid as selected; a null DataSet or one with no tables returns a single "no
    /// groups" option.
    /// </summary>
    private string getGroup(string groupid)
    {
        GroupBLL groupBLL = new GroupBLL();

        string opt = "<option value=''>请选择</option>";
        string strValue = "";

        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strValue = strValue + " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strValue = strValue + " (userid=" + u.userid + " )";
        }

        DataSet glist = groupBLL.GetList(strValue);
        if (glist == null || glist.Tables.Count == 0)
        {
            return "<option value=''>暂无组</option>";
        }

        foreach (System.Data.DataRow dr in glist.Tables[0].Rows)
        {
            if (groupid == dr["groupid"].ToString())
            {
                opt = opt + "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                opt = opt + "<option value=\"" + dr["groupid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
        }
        return opt;
    }

    /// <summary>
    /// 获取通讯录联系人列表
    /// </summary>
    /// <returns></returns>
    public string getclientList()
    {
        // Builds the current page of the owner's contacts as table rows, applies the group and
        // text filters from the request, and sets RecordCount and pageStr for the pager.
        StringBuilder strTree = new StringBuilder();
        string strWhere = " 1=1 ";
        if (groupid != "")
        {
            // The selected group and its direct children are matched; for group 5 with children 11
            // and 12 the clause is "groupid in (-10,5,11,12)". Deeper descendants are not added.
            strWhere = strWhere + " and ( groupid in (" + getgroupidall("-10", groupid) + ") )";
        }
        if (!string.IsNullOrEmpty(Request["clientname"]))
        {
            clientname = Request["clientname"];
            // sqlText doubles single quotes so each search term stays inside its quoted LIKE
            // pattern; every term is wrapped in % signs to match anywhere in the column.
            strWhere = strWhere + " and ( clientname like '%" + sqlText(clientname) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["mobile"]))
        {
            mobile = Request["mobile"];
            strWhere = strWhere + " and ( mobile like '%" + sqlText(mobile) + "%' )";
        }
        address = Request["address"];
        if (!string.IsNullOrEmpty(address))
        {
            strWhere = strWhere + " and address like '%" + sqlText(address) + "%' ";
        }
        usercommunity = Request["usercommunity"];
        if (!string.IsNullOrEmpty(usercommunity))
        {
            strWhere = strWhere + " and usercommunity like '%" + sqlText(usercommunity) + "%' ";
        }
        usermachinenos = Request["usermachinenos"];
        if (!string.IsNullOrEmpty(usermachinenos))
        {
            strWhere = strWhere + " and usermachinenos like '%" + sqlText(usermachinenos) + "%' ";
        }

        strWhere += " ";
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere = strWhere + " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere = strWhere + " and (userid=" + u.userid + " )";
        }

        string fieldOrder = "*";
        string _Order = "order by clientid desc";
        ClientBLL clientBLL = new ClientBLL();
        // The page number comes from the query and defaults to 1 when it is missing or not a
        // number.
        pageIndex = DataConverter.StrToInt(Request["page"], 1);

        int totalCount = 0;
        List<Model.Client> cGlist = clientBLL.GetPageList(pageSize, pageIndex, strWhere, fieldOrder, out totalCount, _Order);
        if (cGlist != null && cGlist.Count > 0)
        {
            //分组缓存
            GroupBLL groupBLL = new GroupBLL();
            string strWhere1 = "";
            if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
            {
                strWhere1 = strWhere1 + " (userid=" + clientrights.contactsuserid + " )";
            }
            else
            {
                strWhere1 = strWhere1 + "  (userid=" + u.userid + " )";
            }
            // All of the owner's groups are loaded once per page so each contact's group can be
            // checked in memory instead of by a query per row.
            List<Model.Group> glist = groupBLL.GetModelList(strWhere1);

            Dictionary<int, int> gdic = getgdic(glist);
            string noneGroupName = "";
            foreach (Model.Client cone in cGlist)
            {
                string _birthday = "";
                try
                {
                    // Only a 10-character birthday that is not "1901-01-01" is shown, as
                    // month-day: "1990.05.17" becomes "1990-05-17", splits into 1990, 05 and 17,
                    // and gives "05-17". Any exception while parsing is logged and leaves the cell
                    // empty.
                    if (cone.birthday != null && (!cone.birthday.ToString().Equals("1901-01-01")) && (!cone.birthday.ToString().Equals("0001-1-1")) && cone.birthday.Length == 10)
                    {
                        string[] arr = cone.birthday.ToString().Replace(".", "-").Split(" ".ToCharArray());
                        string[] arrymd = arr[0].Split("-".ToCharArray());
                        if (arrymd.Length >= 2)
                        {
                            _birthday = arrymd[1] + "-" + arrymd[2];
                        }
                    }
                }
                catch (Exception er)
                {
                    LogsHelper.Error("contacts # " + er.Message);
                    LogsHelper.Error("contacts # " + er.Source);
                    LogsHelper.Error("contacts # " + er.ToString());
                    LogsHelper.Error(er);
                }
                //通过比对确认分组是否被删除
                if (gdic.ContainsKey(cone.groupid))
                {
                    noneGroupName = cone.groupname;
                }
                else
                {
                    try
                    {
                        string strpupdate = "update tbl_client set groupid=0 where  groupid=" + cone.groupid;
                        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
                        {
                            strpupdate = strpupdate + " and (userid=" + clientrights.contactsuserid + " )";
                        }
                        else
                        {
                            strpupdate = strpupdate + " and (userid=" + u.userid + " )";
                        }
                        Common.DbHelperSQL.ExecuteSql(strpupdate);
                    }
                    catch (Exception er)
                    {
                        LogsHelper.Error("contacts # " + er.Message);
                        LogsHelper.Error("contacts # " + er.Source);
                        LogsHelper.Error("contacts # " + er.ToString());
                        LogsHelper.Error(er);
                    }
                    noneGroupName = "";
                }
                strTree.Append("<TR>");
                strTree.Append("<td style='padding-left:5px;'><input type='checkbox' name='mobile' value='").Append(cone.clientid).Append("|").Append(HttpUtility.HtmlEncode(cone.mobile)).Append("' /></td>");
                strTree.Append("<td>").Append(HttpUtility.HtmlEncode(cone.mobile)).Append("</td>");
                strTree.Append("<td>").Append(HttpUtility.HtmlEncode(cone.clientname)).Append("</td>");
                strTree.Append("<td>").Append(HttpUtility.HtmlEncode(noneGroupName)).Append("</td>");

                // The two middle columns depend on only contactsused and contactstype (not
                // contactsalluse): identity number and user type in that mode, birthday and
                // company otherwise.
                if (clientrights.contactsused == 1 && clientrights.contactstype == 1)
                {
                    strTree.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(cone.identitysno))).Append("</td>");
                    strTree.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(cone.usertypes))).Append("</td>");
                }
                else
                {
                    strTree.Append("<td>").Append(_birthday).Append("</td>");
                    strTree.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(cone.company))).Append("</td>");
                }
                // The edit link needs right 110106; the send-SMS link is always present and
                // URL-encodes the mobile number into send.aspx?tel=.
                if (checknewright(110106))
                {
                    //修改联系人
                    strTree.Append("<td><a href='javascript:void(0);' onclick='javascript:editclient(" + cone.clientid + ");return false;'>编辑</a> | <a href='#' onclick='location.href =\"send.aspx?tel=").Append(HttpUtility.UrlEncode(cone.mobile)).Append("\"'>发短信</a></td>");
                }
                else
                {
                    strTree.Append("<td><a href='#' onclick='location.href =\"send.aspx?tel=").Append(HttpUtility.UrlEncode(cone.mobile)).Append("\"'>发短信</a></td>");
                }

                strTree.Append("</TR>");
            }
        }
        else
        {
            // With no contacts a single row spanning nine columns shows the empty message in place
            // of the list.
            strTree.Append("<TR><td colspan='9' style='padding-left:5px;'>暂无联系人</td></TR>");
            strTree.Append("");
        }

        strTree.Append("</TBODY></TABLE>");

        RecordCount = totalCount;
        int js = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(Request["page"]), 1);

        // The pager receives the page size, total count and current page, and its query string
        // carries groupid, mobile and clientname so those filters survive page changes.
        pageStr = Common.MyPage.PageShow(this.pageSize, this.RecordCount, js, this.PageIndex, "groupid=" + groupid + "&mobile=" + mobile + "&clientname=" + clientname, "", "", "个联系人信息");

        return strTree.ToString();
    }

    /// <summary>
    /// 获取群组的字典集合
    /// </summary>
    /// <param name="glist"></param>
    /// <returns></returns>
    public static Dictionary<int, int> getgdic(List<Model.Group> glist)
    {
        // Used as a set of group ids: key and value are both the id, duplicates overwrite, and
        // null or empty input gives an empty dictionary.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (glist != null && glist.Count > 0)
        {
            foreach (Model.Group g in glist)
            {
                dic[g.groupid] = g.groupid;
            }
        }
        return dic;
    }

    /// <summary>
    /// Returns ids followed by groupid and the ids of its direct children, all joined with commas;
    /// an empty groupid returns ids unchanged. The StringBuilder is filled but its content is not
    /// returned.
    /// </summary>
    public string getgroupidall(string ids, string groupid)
    {
        if (!string.IsNullOrEmpty(groupid))
        {
            ids = ids + "," + groupid;
            string groupstrWhere = "parentscodees in (" + groupid + ")";
            List<Model.Group> glist = new GroupBLL().GetModelList(groupstrWhere);
            if (glist != null && glist.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("");
                foreach (Model.Group groupone in glist)
                {
                    ids = ids + "," + groupone.groupid;
                    sb.Append(groupone.groupid).Append(",");
                }
                if (sb.Length > 1)
                {
                    sb.Append("-10");
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// Compares the group's owner with the effective owner under the same shared-contacts rule used
    /// by every query in this class.
    /// </summary>
    private bool ownsGroup(Model.Group g)
    {
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            return g.userid == clientrights.contactsuserid;
        }
        return g.userid == u.userid;
    }

    /// <summary>
    /// Null becomes empty; HTML encoding comes first so the result can sit in a JavaScript string
    /// that is later written out as HTML.
    /// </summary>
    private static string jsHtml(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(value ?? ""));
    }

    private static string sqlText(string value)
    {
        // Doubles each single quote, so O'Neil becomes O''Neil inside a quoted SQL literal; null
        // gives an empty string.
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Keeps only parts that parse as integers and rewrites them in canonical form, so "3, x,7"
    /// gives "3,7". When nothing survives it returns "-10", so the IN list always has at least one
    /// item.
    /// </summary>
    private static string toIdList(string ids)
    {
        List<string> list = new List<string>();
        if (!string.IsNullOrEmpty(ids))
        {
            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    list.Add(id.ToString());
                }
            }
        }
        if (list.Count == 0)
        {
            return "-10";
        }
        return string.Join(",", list.ToArray());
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
    /// 获取页面分页
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    /// <summary>
    /// 第一步：取得总记录数
    /// 当使用自定义分页的时候需要设置总记录数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 获取或设置翻页的参数(例:订单列表的时候需要多个参数传值:key1=value1&key2=value2&key3=value3)
    /// </summary>
    public System.Collections.IDictionary ParmMap
    {

        // Exposes the map field; a replacement IDictionary is stored as given, and a null one is
        // stored as null.
        get { return map; }
        set { map = value; }
    }

    /// <summary>
    /// 获取页面分页
    /// </summary>
    public string pageStr
    {
        // Filled by getclientList with the pager markup built by Common.MyPage.PageShow; it stays
        // empty until that method runs.
        get { return _pageStr; }
        set { _pageStr = value; }
    }


    public string usermachinenos
    {
        get { return _usermachinenos; }
        set { _usermachinenos = value; }
    }

    public string usercommunity
    {
        get { return _usercommunity; }
        set { _usercommunity = value; }
    }

    public string address
    {
        get { return _address; }
        set { _address = value; }
    }

    public string _address;
    public string _usercommunity;
    public string _usermachinenos;

    public string filepath
    {
        get { return _filepath; }
        set { _filepath = value; }
    }

    public string _filepath;
    public string _uploadgroupid;
    public string _uploadtitle;
    public string _uploadstep;
    public string uploadgroupid
    {
        get { return _uploadgroupid; }
        set { _uploadgroupid = value; }
    }

    public string uploadtitle
    {
        get { return _uploadtitle; }
        set { _uploadtitle = value; }
    }

    public string uploadstep
    {
        get { return _uploadstep; }
        set { _uploadstep = value; }
    }

    /// <summary>
    /// 权限
    /// </summary>
    public Model.Tblclientright clientrights
    {
        // Set in Page_Load and never null afterwards because of the fallback there; the owner rule
        // throughout reads contactsused, contactstype, contactsalluse and contactsuserid from it.
        get { return _clientrights; }
        set { _clientrights = value; }
    }

    /// <summary>
    /// Wraps the given script in a script tag, writes it and ends the response, so nothing rendered
    /// after the call is sent.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        Response.Write("<script type='text/javascript'>" + jsContent + "</script>");
        Response.End();
    }
}
