/*
 * Serves a contacts page that keeps a tree of contact groups and a paged, filterable list of
 * contacts, both scoped to one owner id. On a first (non-postback) request Page_Load checks the
 * session user, loads the client-rights record, runs the one action named by the action parameter,
 * if any, and stores the rendered group tree and contact list in ViewState as HTML strings. Most
 * queries and updates pick the owner the same way: the shared contactsuserid when contactsused,
 * contactstype and contactsalluse are all 1 and contactsuserid is non-zero, otherwise the session
 * user's userid. Groups form a hierarchy through parentscodees, so deleting a group and listing a
 * group's contacts both walk down that hierarchy recursively. Each write action adds a log row,
 * and most answer with an inline script that shows an alert and navigates back to this page.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Common;
using Model;

public partial class _constacts : Base
{
    #region 
    /// <summary>
    /// Empty means no group filter. Page_Load clears it after a group delete so the contact list
    /// falls back to all of the owner's contacts.
    /// </summary>
    public string groupid = "";//通讯原始组ID
    /// <summary>
    /// Set from the session in Page_Load. Its userid is the fallback owner id, and it is the userid
    /// written to every log entry in this class.
    /// </summary>
    public user u;
    /// <summary>
    /// The group named by the groupid request value, or null when that value is absent.
    /// getgroupList reads its groupid, codees and levels to build the add-group form's action URL.
    /// </summary>
    public TblGroupstreet checkg = null;
    /// <summary>
    /// Comes from GetUModel and is replaced by a new instance when that returns null. Its contacts
    /// fields decide which owner id every owner-scoped statement uses.
    /// </summary>
    public Model.Tblclientright _clientrights = null;
    /// <summary>
    /// Total number of matching contacts. getclientList receives it from the paged query and passes
    /// it to the pager through RecordCount.
    /// </summary>
    private int recordCount;
    public string clientname = "";
    public string mobile = "";
    public string codees = "";
    public string levels = "";
    public string parentscodees = "";
    //联系人页面
    int pageSize = 80;
    /// <summary>
    /// getgroupList sets this to 1, and getclientList then replaces it with the page request value.
    /// Because the contact list is built last, its value is the one the pager sees.
    /// </summary>
    int pageIndex = 1;
    IDictionary map = new Dictionary<string, string>();
    /// <summary>
    /// Pager HTML produced by MyPage.PageShow at the end of getclientList.
    /// </summary>
    private string _pageStr = "";
    public string _address;
    public string _usercommunity;
    public string _usermachinenos;
    public string _contactsusephone;
    public string _identitysno;
    /// <summary>
    /// Transfer ids default to "0". Page_Load overwrites them only with non-empty request values,
    /// and the methods that use them parse them as integers before building SQL.
    /// </summary>
    public string srcgroupid = "0";
    public string resgroupid = "0";
    public string srcnumgroupid = "0";
    private string _gongnuanstatus;
    #region 上传
    /// <summary>
    /// Upload values are reset to empty on every first load. They are then copied from the query
    /// string only for the uploaddata and uploadexcel actions.
    /// </summary>
    public string _filepath;
    public string _uploadgroupid;
    public string _uploadtitle;
    public string _uploadstep;
    #endregion
    #region 通讯录
    /// <summary>
    /// Search filter values. getclientList sets each one from the request value of the same name
    /// before testing it, so a filter field is null when its request value is absent.
    /// </summary>
    private string _familyid;
    private string _familyaddr;
    private string _familycalls;
    private string _familylives;
    private string _familymoney;
    private string _familyspecial;
    private string _familycitizens;
    private string _familychildbearing;
    private string _familyalone;
    private string _familyfront;
    private string _familyhostname;
    private string _familyhostnos;
    private string _familymobiles;
    private string _familynames;
    private string _familyanothernames;
    private string _familysexs;
    private string _familyhousehold;
    private string _familycardnos;
    private string _familymobiles1;
    private string _familymobiles2;
    private string _familypolitics;
    private string _familyretire;
    private string _familyhealth;
    private string _familyemployment;
    private string _familycontacts;
    private string _familyremark1;
    private string _familyremark2;
    #endregion
    #region 分页
    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }

    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }

    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }

    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }
    #endregion
    public string gongnuanstatus
    {
        get
        {
            return _gongnuanstatus;
        }
        set
        {
            _gongnuanstatus = value;
        }
    }
    public string identitysno
    {
        get
        {
            return _identitysno;
        }
        set
        {
            _identitysno = value;
        }
    }

    public string contactsusephone
    {
        get
        {
            return _contactsusephone;
        }
        set
        {
            _contactsusephone = value;
        }
    }
    public string usermachinenos
    {
        get
        {
            return _usermachinenos;
        }
        set
        {
            _usermachinenos = value;
        }
    }
    public string usercommunity
    {
        get
        {
            return _usercommunity;
        }
        set
        {
            _usercommunity = value;
        }
    }
    public string address
    {
        get
        {
            return _address;
        }
        set
        {
            _address = value;
        }
    }

    public string filepath
    {
        get
        {
            return _filepath;
        }
        set
        {
            _filepath = value;
        }
    }
    public string uploadgroupid
    {
        get
        {
            return _uploadgroupid;
        }
        set
        {
            _uploadgroupid = value;
        }
    }
    public string uploadtitle
    {
        get
        {
            return _uploadtitle;
        }
        set
        {
            _uploadtitle = value;
        }
    }
    public string uploadstep
    {
        get
        {
            return _uploadstep;
        }
        set
        {
            _uploadstep = value;
        }
    }
    public Model.Tblclientright clientrights
    {
        get
        {
            return _clientrights;
        }
        set
        {
            _clientrights = value;
        }
    }
    public string familyid
    {
        get
        {
            return _familyid;
        }
        set
        {
            _familyid = value;
        }
    }
    public string familyaddr
    {
        get
        {
            return _familyaddr;
        }
        set
        {
            _familyaddr = value;
        }
    }
    public string familycalls
    {
        get
        {
            return _familycalls;
        }
        set
        {
            _familycalls = value;
        }
    }
    public string familylives
    {
        get
        {
            return _familylives;
        }
        set
        {
            _familylives = value;
        }
    }
    public string familymoney
    {
        get
        {
            return _familymoney;
        }
        set
        {
            _familymoney = value;
        }
    }
    public string familyspecial
    {
        get
        {
            return _familyspecial;
        }
        set
        {
            _familyspecial = value;
        }
    }
    public string familycitizens
    {
        get
        {
            return _familycitizens;
        }
        set
        {
            _familycitizens = value;
        }
    }
    public string familychildbearing
    {
        get
        {
            return _familychildbearing;
        }
        set
        {
            _familychildbearing = value;
        }
    }
    public string familyalone
    {
        get
        {
            return _familyalone;
        }
        set
        {
            _familyalone = value;
        }
    }
    public string familyfront
    {
        get
        {
            return _familyfront;
        }
        set
        {
            _familyfront = value;
        }
    }
    public string familyhostname
    {
        get
        {
            return _familyhostname;
        }
        set
        {
            _familyhostname = value;
        }
    }
    public string familyhostnos
    {
        get
        {
            return _familyhostnos;
        }
        set
        {
            _familyhostnos = value;
        }
    }
    public string familymobiles
    {
        get
        {
            return _familymobiles;
        }
        set
        {
            _familymobiles = value;
        }
    }
    public string familynames
    {
        get
        {
            return _familynames;
        }
        set
        {
            _familynames = value;
        }
    }
    public string familyanothernames
    {
        get
        {
            return _familyanothernames;
        }
        set
        {
            _familyanothernames = value;
        }
    }
    public string familysexs
    {
        get
        {
            return _familysexs;
        }
        set
        {
            _familysexs = value;
        }
    }
    public string familyhousehold
    {
        get
        {
            return _familyhousehold;
        }
        set
        {
            _familyhousehold = value;
        }
    }
    public string familycardnos
    {
        get
        {
            return _familycardnos;
        }
        set
        {
            _familycardnos = value;
        }
    }
    public string familymobiles1
    {
        get
        {
            return _familymobiles1;
        }
        set
        {
            _familymobiles1 = value;
        }
    }
    public string familymobiles2
    {
        get
        {
            return _familymobiles2;
        }
        set
        {
            _familymobiles2 = value;
        }
    }
    public string familypolitics
    {
        get
        {
            return _familypolitics;
        }
        set
        {
            _familypolitics = value;
        }
    }
    public string familyretire
    {
        get
        {
            return _familyretire;
        }
        set
        {
            _familyretire = value;
        }
    }
    public string familyhealth
    {
        get
        {
            return _familyhealth;
        }
        set
        {
            _familyhealth = value;
        }
    }
    public string familyemployment
    {
        get
        {
            return _familyemployment;
        }
        set
        {
            _familyemployment = value;
        }
    }
    public string familycontacts
    {
        get
        {
            return _familycontacts;
        }
        set
        {
            _familycontacts = value;
        }
    }
    public string familyremark1
    {
        get
        {
            return _familyremark1;
        }
        set
        {
            _familyremark1 = value;
        }
    }
    public string familyremark2
    {
        get
        {
            return _familyremark2;
        }
        set
        {
            _familyremark2 = value;
        }
    }

    #endregion
    /// <summary>
    /// Runs only when IsPostBack is false. The order is fixed: session check, rights, request
    /// values, group actions, group tree, contact actions, contact list, upload values. Group
    /// actions run before getgroupList, and contact actions run before getclientList, so each
    /// rendered list already reflects any change made in the same request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without a session user the request is handed to session.aspx and the response is
            // ended, so u is set for everything below.
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            u = (user)obj;
            DataSecurity.ProcessRequest();
            // A null rights record is replaced with a newly constructed one, so the owner checks
            // below read its fields instead of dereferencing null.
            clientrights = new BLL.TblclientrightBLL().GetUModel();
            if (null == clientrights)
            {
                clientrights = new Tblclientright();
            }
            usermachinenos = Request["usermachinenos"];
            if (string.IsNullOrEmpty(usermachinenos))
            {
                usermachinenos = "0";
            }
            groupid = "";
            // The groupid text goes through int.Parse, so a non-numeric value throws here. checkg
            // stays null when the parameter is missing.
            if (!string.IsNullOrEmpty(Request["groupid"]))
            {
                groupid = Request["groupid"];
                checkg = new BLL.TblGroupstreetBLL().GetModel(int.Parse(groupid));
            }
            string action = Request["action"];
            // A missing action becomes the empty string, so the Equals checks below never run on
            // null. Because the action matches at most one of the literals below, at most one
            // action runs.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            //增加群组
            if (action.Equals("addgroup"))
            {
                // addgroup always finishes with Response.End, on both success and failure, so
                // nothing after this call runs for the request.
                addgroup();
            }
            //删除群组
            if (action.Equals("delgroup"))
            {
                // Parses groupid again, which throws if it is not numeric. The selection is then
                // cleared so the list no longer filters by a group that was just removed.
                deletegroup(int.Parse(Request["groupid"]));
                groupid = "";
            }
            //整组号码转移
            if (action.Equals("changegroupnum"))
            {
                // Empty srcgroupid or resgroupid values keep their "0" defaults.
                if (!string.IsNullOrEmpty(Request["srcgroupid"]))
                {
                    srcgroupid = Request["srcgroupid"];
                }
                if (!string.IsNullOrEmpty(Request["resgroupid"]))
                {
                    resgroupid = Request["resgroupid"];
                }
                // changegroupnum writes its alert script without ending the response, so the tree
                // and the list are still rendered after it.
                changegroupnum();
            }
            // Built after the group actions, so a deleted group or a group whose contacts were
            // moved is already shown in its new state in this same response.
            ViewState["getgroupList"] = getgroupList();
            //删除联系人
            if (action.Equals("delsclients"))
            {
                // deleteClients ends the response through WriteJs, so getclientList does not run
                // for this action.
                deleteClients(Request["myarray"]);
            }
            //选择其他组号码
            if (action.Equals("chgclientstogroup"))
            {
                // srcnumgroupid names the group that the selected contacts are moved into.
                if (!string.IsNullOrEmpty(Request["srcnumgroupid"]))
                {
                    srcnumgroupid = Request["srcnumgroupid"];
                }
                chgclientstogroup(Request["myarray"]);
            }
            // Built after the contact actions, so contacts that were just moved already appear
            // under their new group.
            ViewState["getclientList"] = getclientList();
            // Upload fields start empty on every first load and are filled only by the two upload
            // actions below.
            filepath = "";
            uploadgroupid = "";
            uploadtitle = "";
            uploadstep = "";
            // uploaddata reads its four values from the query string only; posted form values with
            // the same names are not used.
            if (action.Equals("uploaddata"))
            {
                if (!string.IsNullOrEmpty(Request.QueryString["filepath"]))
                {
                    filepath = Request.QueryString["filepath"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["uploadgroupid"]))
                {
                    uploadgroupid = Request.QueryString["uploadgroupid"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["uploadtitle"]))
                {
                    uploadtitle = Request.QueryString["uploadtitle"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["uploadstep"]))
                {
                    uploadstep = Request.QueryString["uploadstep"];
                }

            }
            // uploadexcel carries only the group and the step, so filepath and uploadtitle stay
            // empty for it.
            if (action.Equals("uploadexcel"))
            {
                if (!string.IsNullOrEmpty(Request.QueryString["uploadgroupid"]))
                {
                    uploadgroupid = Request.QueryString["uploadgroupid"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["uploadstep"]))
                {
                    uploadstep = Request.QueryString["uploadstep"];
                }
            }
        }
    }
    #region 獲取組列表
    /// <summary>
    /// Returns one option tag per group of the owner and marks the option whose id equals groupid
    /// as selected. getgroupList uses it for the source box of the whole-group transfer. Group
    /// names are HTML-encoded in both the title attribute and the text.
    /// </summary>
    public string getAllGroupCheck()
    {
        string strWhere = "";


        // Owner rule used throughout the class: the shared contactsuserid applies only when
        // contactsused, contactstype and contactsalluse are all 1 and contactsuserid is non-zero.
        // Otherwise the session user's id applies.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " (userid=" + u.userid + " )";
        }

        BLL.TblGroupstreetBLL ob = new BLL.TblGroupstreetBLL();
        string _select = "";

        DataSet groupList = ob.GetList(strWhere);
        foreach (DataRow dr in groupList.Tables[0].Rows)
        {
            if (groupid.Equals(dr["groupid"].ToString()))
            {
                _select += "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected' title='" + Server.HtmlEncode(dr["groupname"].ToString()) + "'>" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                _select += "<option value=\"" + dr["groupid"].ToString() + "\" title='" + Server.HtmlEncode(dr["groupname"].ToString()) + "'>" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
        }
        return _select;
    }
    /// <summary>
    /// Builds the same owner-scoped option list with nothing preselected. It feeds the target box
    /// of the transfer, so that box initially shows its first option.
    /// </summary>
    public string getAllGroupInit()
    {
        string strWhere = " ";


        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " (userid=" + u.userid + " )";
        }

        BLL.TblGroupstreetBLL ob = new BLL.TblGroupstreetBLL();
        string _select = "";
        DataSet groupList = ob.GetList(strWhere);
        foreach (DataRow dr in groupList.Tables[0].Rows)
        {

            _select += "<option value=\"" + dr["groupid"].ToString() + "\" title=\"" + Server.HtmlEncode(dr["groupname"].ToString()) + "\">" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";

        }
        return _select;
    }
    #endregion
    #region 群组相关
    /// <summary>
    /// Inserts a group named by the groupname request value under the owner id. It places the new
    /// group below the group whose codees value was posted, then always ends the response with an
    /// alert.
    /// </summary>
    public void addgroup()
    {
        BLL.TblGroupstreetBLL bll = new BLL.TblGroupstreetBLL();
        TblGroupstreet table = new TblGroupstreet();
        table.groupname = Request["groupname"];
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {

            table.userid = clientrights.contactsuserid;
        }
        else
        {
            table.userid = u.userid;
        }
        table.groupgreet = "";
        // These locals hide the page fields of the same names, and those fields are left
        // unchanged.
        string codees = Request["codees"];
        string levels = Request["levels"];
        // A missing value, or codees equal to "-2", gives a top-level group with parent 0 and
        // level 1. Otherwise codees becomes the parent and the level goes one deeper, so codees=12
        // and levels=2 give parentscodees 12 and levels 3. The form posts codees=0 and levels=0
        // when no group is selected, which also gives parent 0 and level 1. Non-numeric values
        // make int.Parse throw.
        if (string.IsNullOrEmpty(codees) || string.IsNullOrEmpty(levels) || "-2" == codees)
        {
            table.parentscodees = 0;
            table.levels = 1;
        }
        else
        {
            table.parentscodees = int.Parse(codees);
            table.levels = int.Parse(levels) + 1;
        }
        // A result of -1 is handled as failure. Any other value is handled as success.
        int result = bll.Add(table);
        if (result == -1)
        {
            //写日志
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "添加建立群组失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            // history.go(-1) sends the browser back to the form, and Response.End stops Page_Load
            // at this point.
            Response.Write("<script type='text/javascript'>alert('添加建立群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        //写日志
        Log log1 = new Log();
        log1.ip = Utils.GetIp();
        log1.content = "添加建立群组成功";
        log1.userid = u.userid;
        new BLL.LogBLL().Add(log1);

        // Reloads constacts.aspx without parameters, so the tree is rebuilt with no group
        // selected.
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('添加建立群组成功！');location='constacts.aspx'</script>");
        Response.End();
    }
    /// <summary>
    /// 删除分组
    /// </summary>
    /// <param name="groupid"></param>
    public void deletegroup(int groupid)
    {
        // The group must exist and its userid must equal the owner id chosen by the usual rule.
        // Otherwise the method returns without logging and without writing anything.
        TblGroupstreet delg = new BLL.TblGroupstreetBLL().GetModel(groupid);
        bool owned = delg != null && ((clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0) ? delg.userid == clientrights.contactsuserid : delg.userid == u.userid);
        if (!owned)
        {
            return;
        }
        // The log entry is written before the deletes, so an entry exists even when a later
        // statement throws.
        Log log1 = new Log();
        log1.ip = Utils.GetIp();
        log1.content = "删除通讯组(" + groupid + ")";
        log1.userid = u.userid;
        new BLL.LogBLL().Add(log1);


        // The group's contacts are removed first, limited to the owner's rows. The group row
        // itself is deleted after them.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_clientstreet where groupid=" + groupid + " and userid=" + clientrights.contactsuserid);

        }
        else
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_clientstreet where groupid=" + groupid + " and userid=" + u.userid);

        }
        new BLL.TblGroupstreetBLL().Delete(groupid);
        // Children are found by parentscodees equal to this id. The lookup runs after the parent
        // row is gone, and it still finds them because it matches on the children's own column.
        // Each child is passed to deletecgroups, which repeats these steps further down the tree.
        string strwhere = "parentscodees=" + groupid;
        List<Model.TblGroupstreet> models = new BLL.TblGroupstreetBLL().GetModelList(strwhere);
        if (models != null && models.Count > 0)
        {
            foreach (TblGroupstreet cgroup in models)
            {
                deletecgroups(cgroup.groupid);
            }
        }
    }
    /// <summary>
    /// 递归删除分组
    /// </summary>
    /// <param name="groupid"></param>
    public void deletecgroups(int groupid)
    {
        // Performs the same steps as deletegroup without the ownership check. Here it is reached
        // from deletegroup and from itself. Each group it removes gets its own log entry.
        Log log1 = new Log();
        log1.ip = Utils.GetIp();
        log1.content = "删除通讯组(" + groupid + ")";
        log1.userid = u.userid;
        new BLL.LogBLL().Add(log1);


        // Contact deletes use the owner rule, while the child-group lookup below filters on
        // parentscodees alone.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_clientstreet where groupid=" + groupid + " and userid=" + clientrights.contactsuserid);

        }
        else
        {
            Common.DbHelperSQL.ExecuteSql("delete from tbl_clientstreet where groupid=" + groupid + " and userid=" + u.userid);

        }
        new BLL.TblGroupstreetBLL().Delete(groupid);
        // Recursion goes as deep as the subtree. For a chain 5 → 8 → 12, deleting 5 calls
        // deletecgroups(8), which calls deletecgroups(12), which finds no children and stops.
        string strwhere = "parentscodees=" + groupid;
        List<Model.TblGroupstreet> models = new BLL.TblGroupstreetBLL().GetModelList(strwhere);
        if (models != null && models.Count > 0)
        {
            foreach (TblGroupstreet cgroup in models)
            {
                deletecgroups(cgroup.groupid);
            }
        }
    }
    /// <summary>
    /// Moves every contact of the owner from group srcgroupid to group resgroupid in a single
    /// UPDATE. The two ids come from the select boxes that getgroupList renders.
    /// </summary>
    public void changegroupnum()
    {
        // Logged before any check, using the raw text values as they arrived.
        Log log1 = new Log();
        log1.ip = Utils.GetIp();
        log1.content = "通讯录组整组号码转移(从" + srcgroupid + "到" + resgroupid + ")";
        log1.userid = u.userid;
        new BLL.LogBLL().Add(log1);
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
        // Both ids must parse as integers or no update runs, but the success alert below is
        // written in either case. For example, src "4" and res "9" produce update ... set
        // groupid=9 where groupid=4 and (userid=owner).
        if (int.TryParse(srcgroupid, out srcid) && int.TryParse(resgroupid, out resid))
        {
            string sqlwhere = "update tbl_clientstreet set groupid=" + resid + " where groupid=" + srcid;
            if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
            {
                sqlwhere += " and (userid=" + clientrights.contactsuserid + " )";
            }
            else
            {
                sqlwhere += " and (userid=" + u.userid + " )";
            }
            DbHelperSQL.ExecuteSql(sqlwhere);
        }
        // Returns to the current groupid selection. The response is not ended, so this script is
        // emitted ahead of the rest of the page output.
        Response.Write("<script type='text/javascript'>alert('通讯录组整组号码转移成功！');location.href='constacts.aspx?groupid=" + groupid + "';</script>");
    }

    /// <summary>
    /// Renders the group tree as an HTML table. The table holds an inline script that fills a dTree
    /// named d, followed by the add-group form and, when the 130204 right check passes, the
    /// whole-group transfer controls. Page_Load stores the result in ViewState.
    /// </summary>
    public string getgroupList()
    {
        StringBuilder strTree = new StringBuilder();
        // Starting with 1=1 lets every later clause be appended with a leading "and".
        string strSql = " 1=1 ";
        string _select = "";
        strSql += " ";


        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strSql += " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strSql += " and (userid=" + u.userid + " )";
        }

        int recordCount;
        string fieldOrder = "*";
        string orderby = "order by codees asc";
        BLL.TblGroupstreetBLL bll = new BLL.TblGroupstreetBLL();
        // Fetches only page 1, using the page size from CommonsParamatersHelper, so groups past
        // that count are not drawn. It also sets the shared PageIndex, which getclientList later
        // overwrites.
        PageIndex = 1;
        var models = bll.GetPageList(CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S, PageIndex, strSql, fieldOrder, out recordCount, orderby);
        strTree.Append("<TABLE style='border:1px solid #cccccc;' border='0' >");
        strTree.Append("<TBODY>");

        strTree.Append("<TR>");
        strTree.Append("<td colspan='2' style='line-height:17px;'>");
        strTree.Append("<script type='text/javascript'>");
        strTree.Append("d = new dTree('d');");
        // The root node has id 0 and parent -1, so groups with parentscodees 0 hang directly under
        // it. Its send link passes groupid=all.
        strTree.Append("d.add(0,-1,0,' 社区群组','constacts.aspx?levels=0','','send.aspx?action=groupststreet&types=groups&groupid=all');");


        if (models != null && models.Count > 0)
        {
            foreach (TblGroupstreet cgroup in models)
            {
                string groupname = cgroup.groupname;
                // Display names longer than six characters are cut, so "ABCDEFGH" becomes
                // "ABCDEF...". The full name is passed separately as the title argument.
                if (cgroup.groupname.Length > 6)
                {
                    groupname = cgroup.groupname.Substring(0, 6) + "...";
                }
                // The d.add arguments are: node id, parent id from parentscodees, the id again,
                // short name, list link, delete link, send link, full title and three empty
                // strings. Clicking the list link reloads the page with groupid set, which fills
                // checkg and so points the add form at that group.
                strTree.Append("d.add(").Append(cgroup.groupid).Append(", ");
                strTree.Append(cgroup.parentscodees).Append(", ");
                strTree.Append(cgroup.groupid).Append(", ");
                strTree.Append("'").Append(jsHtmlEscape(groupname)).Append("', ");
                strTree.Append("'constacts.aspx?groupid=").Append(cgroup.groupid);
                strTree.Append("&codees=").Append(cgroup.codees).Append("");
                strTree.Append("&parentscodees=").Append(cgroup.parentscodees).Append("");
                strTree.Append("&levels=").Append(cgroup.levels).Append("', ");

                // A delete link is emitted only when the 130204 right check passes and codees is
                // not -2. In every other case an empty string takes its place.
                if (checknewright(130204))
                {
                    if (cgroup.codees == -2)
                    {
                        strTree.Append("'', ");
                    }
                    else
                    {
                        strTree.Append("'constacts.aspx?action=delgroup&groupid=").Append(cgroup.groupid).Append("', ");
                    }

                }
                else
                {
                    strTree.Append("'', ");
                }
                strTree.Append("'send.aspx?action=groupststreet&types=groups&groupid=").Append(cgroup.groupid).Append("', ");
                strTree.Append("'").Append(jsHtmlEscape(cgroup.groupname)).Append("', ");
                strTree.Append("'', ");
                strTree.Append("'', ");
                strTree.Append("'');");
            }
            //添加转移
            if (checknewright(130204))
            {
                // Transfer controls are added only when at least one group exists and the right
                // check passes. The source list preselects the current group, while the target
                // list does not.
                _select += "<tr><td colspan='2' align='center' style='border-bottom: none;'>通讯录组整组号码转移从<br/><select name='srcgroupid' id='srcgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>";
                _select += getAllGroupCheck();
                _select += "</select><br/><input name=\"btnchangegroup\" ID=\"btnchangegroup\" type=\"button\" class='button' style='margin:2px 0 2px 0;' onclick='changegroupnum();' value=\" 转到 \" /><br/><select name='resgroupid' id='resgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>";
                _select += getAllGroupInit();
                _select += "</select></td></tr>";
            }
        }
        //添加
        int csgroupid = 0;
        // With no group selected the form posts groupid, codees and levels as 0, which addgroup
        // turns into a top-level group.
        int cscodees = 0;
        int cslevels = 0;
        if (checkg != null)
        {
            csgroupid = checkg.groupid;
            cscodees = checkg.codees;
            cslevels = checkg.levels;
        }
        // document.write(d) outputs the tree where the script sits, so the script has to stay
        // inside this cell.
        strTree.Append("document.write(d);");
        strTree.Append("</script>");
        strTree.Append("</td></tr>");
        strTree.Append("<TR id='form' style='border-bottom: none;'>");
        // The form posts only when subCheck() returns true. Its action URL carries the selected
        // group's id, codees and levels for addgroup to read.
        strTree.Append("<form method=\"post\" onsubmit='return subCheck()' action=\"constacts.aspx?action=addgroup&groupid=").Append(csgroupid).Append("&codees=").Append(cscodees).Append("&levels=").Append(cslevels).Append("\" name=\"groupForm\" id=\"groupForm\">");
        // Without the right the form tag is still emitted, but it holds no input field and no
        // button.
        if (checknewright(130204))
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

        // Transfer rows are appended after the form row and before the closing tags.
        strTree.Append(_select);
        strTree.Append("</TBODY>");
        strTree.Append("</TABLE>");
        return strTree.ToString();
    }
    #endregion

    #region 联系人相关
    /// <summary>
    /// 删除选中的联系人
    /// </summary>
    /// <param name="clientids"></param>
    public void deleteClients(string clientids)
    {
        // Only integer ids are kept by safeIdList. When none are left the delete is skipped, but
        // the log entry and the success alert are still produced.
        string safeids = safeIdList(clientids);
        if (safeids != "")
        {
            if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
            {
                // The id list is combined with the owner condition, so only ids that belong to the
                // owner are removed.
                Common.DbHelperSQL.ExecuteSql("delete from tbl_clientstreet where id in (" + safeids + ") and userid=" + clientrights.contactsuserid);
            }
            else
            {
                Common.DbHelperSQL.ExecuteSql("delete from tbl_clientstreet where id in (" + safeids + ") and userid=" + u.userid);
            }
        }
        Log log = new Log();
        log.ip = Utils.GetIp();
        // The log records the raw myarray text, not the filtered id list.
        log.content = "删除联系人成功" + clientids;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        // WriteJs shows the alert, redirects, and ends the response.
        WriteJs("alert('删除联系人成功！');location.href='constacts.aspx?groupid=" + groupid + "';");

    }
    /// <summary>
    /// 联系人号码转移到选中组群
    /// </summary>
    /// <param name="clientids"></param>
    public void chgclientstogroup(string clientids)
    {
        // Requires a non-empty id list and an integer srcnumgroupid; each listed contact of the
        // owner then gets that group. For example, ids "3,8" with srcnumgroupid "6" set groupid=6
        // where id in (3,8) and the owner matches. With no valid ids the update is skipped, but
        // the log entry and alert are still produced.
        string safeids = safeIdList(clientids);
        int numgroupid;
        if (safeids != "" && int.TryParse(srcnumgroupid, out numgroupid))
        {
            if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
            {
                Common.DbHelperSQL.ExecuteSql("update tbl_clientstreet set groupid=" + numgroupid + " where id in (" + safeids + ") and userid=" + clientrights.contactsuserid);
            }
            else
            {
                Common.DbHelperSQL.ExecuteSql("update tbl_clientstreet set groupid=" + numgroupid + " where id in (" + safeids + ") and userid=" + u.userid);
            }
        }
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "通讯录号码转移成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        // Unlike deleteClients, the response is not ended here, so Page_Load continues and renders
        // the list.
        Response.Write("<script type='text/javascript'>alert('通讯录号码转移成功！');location.href='constacts.aspx?groupid=" + groupid + "';</script>");
    }
    /// <summary>
    /// 删除单个联系人
    /// </summary>
    /// <param name="clientid"></param>
    public void deleteClient(int clientid)
    {
        // Deletes one contact by id through TblClientstreetBLL and logs the delete. It then ends
        // the response with a redirect to customer.aspx, passing the request's groupid.
        new BLL.TblClientstreetBLL().Delete(clientid);
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "删除联系人成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        WriteJs("alert('删除联系人成功！');location.href='customer.aspx?groupid=" + Request["groupid"] + "';");
    }
    /// <summary>
    /// 获取通讯录组
    /// </summary>
    /// <param name="groupid"></param>
    /// <returns></returns>
    private string getGroup(string groupid)
    {
        // Returns owner-scoped option tags preceded by a prompt option with an empty value. The
        // option whose id equals the groupid argument is selected.
        string strWhere = "";
        BLL.TblGroupstreetBLL bll = new BLL.TblGroupstreetBLL();
        string strGroup = "<option value=''>请选择</option>";

        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " (userid=" + u.userid + " )";
        }


        DataSet groupList = bll.GetList(strWhere);
        // A null DataSet, or one with no tables, yields a single placeholder option. A table with
        // no rows yields only the prompt option.
        if (groupList == null || groupList.Tables.Count == 0)
        {
            return "<option value=''>暂无组</option>";
        }
        foreach (DataRow dr in groupList.Tables[0].Rows)
        {
            // Compares against the parameter, which hides the page's groupid field.
            if (groupid == dr["groupid"].ToString())
            {
                strGroup += "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
            else
            {
                strGroup += "<option value=\"" + dr["groupid"].ToString() + "\">" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
            }
        }

        return strGroup;
    }

    /// <summary>
    /// Builds the contact rows for the current page. It turns request filters into a WHERE clause,
    /// adds the group-subtree and owner limits, and fetches one page ordered newest first. It also
    /// resets contacts whose group no longer exists, renders one row per contact, and sets pageStr
    /// for the pager.
    /// </summary>
    public string getclientList()
    {
        StringBuilder strBuilder = new StringBuilder();
        string strWhere = " 1=1 ";
        //按组查看
        if (groupid != "")
        {
            // The group filter covers the selected group and all of its descendants. For group 5
            // with children 8 and 9 the clause becomes groupid in (-10,5,8,9).
            strWhere += " and ( groupid in (" + getgroupidall("-10", groupid) + ") )";


        }
        //姓名
        if (!string.IsNullOrEmpty(Request["clientname"]))
        {
            // The name is kept in clientname so the pager links can repeat it.
            clientname = Request["clientname"];

            // Filter values are placed inside quoted literals after sqlEscape doubles their single
            // quotes. Filters written with like have % on both sides and match anywhere in the
            // column.
            strWhere += @" and ( clientname like '%" + sqlEscape(Request["clientname"]) + "%' )";


        }
        familyid = Request["familyid"];
        if (!String.IsNullOrEmpty(familyid))
        {
            strWhere += @" and ( familyid like '%" + sqlEscape(familyid) + "%' )";
        }
        familyaddr = Request["familyaddr"];
        if (!String.IsNullOrEmpty(familyaddr))
        {
            strWhere += @" and ( familyaddr like '%" + sqlEscape(familyaddr) + "%' )";
        }
        familycalls = Request["familycalls"];
        if (!String.IsNullOrEmpty(familycalls))
        {
            strWhere += @" and ( familycalls like '%" + sqlEscape(familycalls) + "%' )";
        }
        // familylives, familymoney, familyanothernames, familysexs, familyhousehold, familyretire,
        // familyhealth, familyemployment and familycontacts require an exact match. The other
        // filters here use like.
        familylives = Request["familylives"];
        if (!String.IsNullOrEmpty(familylives))
        {
            strWhere += @" and ( familylives ='" + sqlEscape(familylives) + "' )";
        }
        familymoney = Request["familymoney"];
        if (!String.IsNullOrEmpty(familymoney))
        {
            strWhere += @" and ( familymoney = '" + sqlEscape(familymoney) + "' )";
        }
        familyhostname = Request["familyhostname"];
        if (!String.IsNullOrEmpty(familyhostname))
        {
            strWhere += @" and ( familyhostname like '%" + sqlEscape(familyhostname) + "%' )";
        }
        familyhostnos = Request["familyhostnos"];
        if (!String.IsNullOrEmpty(familyhostnos))
        {
            strWhere += @" and ( familyhostnos like '%" + sqlEscape(familyhostnos) + "%' )";
        }
        familymobiles = Request["familymobiles"];
        if (!String.IsNullOrEmpty(familymobiles))
        {
            strWhere += @" and ( familymobiles like '%" + sqlEscape(familymobiles) + "%' )";
        }
        familynames = Request["familynames"];
        if (!String.IsNullOrEmpty(familynames))
        {
            strWhere += @" and ( familynames like '%" + sqlEscape(familynames) + "%' )";
        }
        familyanothernames = Request["familyanothernames"];
        if (!String.IsNullOrEmpty(familyanothernames))
        {
            strWhere += @" and ( familyanothernames = '" + sqlEscape(familyanothernames) + "' )";
        }
        familysexs = Request["familysexs"];
        if (!String.IsNullOrEmpty(familysexs))
        {
            strWhere += @" and ( familysexs = '" + sqlEscape(familysexs) + "' )";
        }
        familyhousehold = Request["familyhousehold"];
        if (!String.IsNullOrEmpty(familyhousehold))
        {
            strWhere += @" and ( familyhousehold = '" + sqlEscape(familyhousehold) + "' )";
        }
        familycardnos = Request["familycardnos"];
        if (!String.IsNullOrEmpty(familycardnos))
        {
            strWhere += @" and ( familycardnos like '%" + sqlEscape(familycardnos) + "%' )";
        }
        familymobiles1 = Request["familymobiles1"];
        if (!String.IsNullOrEmpty(familymobiles1))
        {
            strWhere += @" and ( familymobiles1 like '%" + sqlEscape(familymobiles1) + "%' )";
        }
        familymobiles2 = Request["familymobiles2"];
        if (!String.IsNullOrEmpty(familymobiles2))
        {
            strWhere += @" and ( familymobiles2 like '%" + sqlEscape(familymobiles2) + "%' )";
        }
        familypolitics = Request["familypolitics"];
        if (!String.IsNullOrEmpty(familypolitics))
        {
            strWhere += @" and ( familypolitics like '%" + sqlEscape(familypolitics) + "%' )";
        }
        familyretire = Request["familyretire"];
        if (!String.IsNullOrEmpty(familyretire))
        {
            strWhere += @" and ( familyretire = '" + sqlEscape(familyretire) + "' )";
        }
        familyhealth = Request["familyhealth"];
        if (!String.IsNullOrEmpty(familyhealth))
        {
            strWhere += @" and ( familyhealth = '" + sqlEscape(familyhealth) + "' )";
        }
        familyemployment = Request["familyemployment"];
        if (!String.IsNullOrEmpty(familyemployment))
        {
            strWhere += @" and ( familyemployment = '" + sqlEscape(familyemployment) + "' )";
        }
        familycontacts = Request["familycontacts"];
        if (!String.IsNullOrEmpty(familycontacts))
        {
            strWhere += @" and ( familycontacts = '" + sqlEscape(familycontacts) + "' )";
        }

        strWhere += " ";
        int recordCount;
        string fieldOrder = "*";
        string orderby = "order by id desc";
        BLL.TblClientstreetBLL bll = new BLL.TblClientstreetBLL();

        // StrToInt is given 1 as its fallback for the page value.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // The owner clause is appended after all the filters, so it limits every combination of
        // them.
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            strWhere += " and (userid=" + clientrights.contactsuserid + " )";
        }
        else
        {
            strWhere += " and (userid=" + u.userid + " )";
        }
        // Returns up to 80 rows ordered by id descending. recordCount receives the count that
        // feeds RecordCount and the pager.
        var models = bll.GetPageList(pageSize, PageIndex, strWhere, fieldOrder, out recordCount, orderby);
        if (models != null && models.Count > 0)
        {
            //获取组
            BLL.TblGroupstreetBLL bllgroup = new BLL.TblGroupstreetBLL();
            string strgroup = "";
            if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
            {
                strgroup += " (userid=" + clientrights.contactsuserid + " )";
            }
            else
            {
                strgroup += "  (userid=" + u.userid + " )";
            }

            // All of the owner's groups are collected into a set so the loop can spot contacts
            // whose groupid matches no existing group.
            var modelgroup = bllgroup.GetModelList(strgroup);
            Dictionary<int, int> dicgroup = getgdic(modelgroup);

            foreach (TblClientstreet model in models)
            {

                try
                {
                    // Handles birthday text of exactly ten characters that is not one of the two
                    // skipped literals. Any exception in this block is logged and the row is still
                    // rendered.
                    if (model.birthday != null && !model.birthday.ToString().Equals("1901-01-01") && !model.birthday.ToString().Equals("0001-1-1")
                        && model.birthday.Length == 10)
                    {
                        string[] datestr = model.birthday.ToString().Replace(".", "-").Split(" ".ToCharArray());
                        string[] numstr = datestr[0].Split("-".ToCharArray());
                        if (numstr.Length >= 2)
                        {
                            numstr[1] += "-" + numstr[2];
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("constacts # " + ex.Message);
                    LogsHelper.Error("constacts # " + ex.Source);
                    LogsHelper.Error("constacts # " + ex.ToString());
                    LogsHelper.Error(ex);
                }
                // For a contact whose group is missing, every owner contact with that groupid is
                // reset to 0. The row being rendered already holds its old values, so the change
                // shows only from the next load. The update runs again for each such row on the
                // page.
                if (!dicgroup.ContainsKey(model.groupid))
                {
                    try
                    {
                        string updatesql = "update tbl_clientstreet set groupid=0 where  groupid=" + model.groupid;
                        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
                        {
                            updatesql += " and (userid=" + clientrights.contactsuserid + " )";
                        }
                        else
                        {
                            updatesql += " and (userid=" + u.userid + " )";
                        }

                        Common.DbHelperSQL.ExecuteSql(updatesql);
                    }
                    catch (Exception ex)
                    {
                        LogsHelper.Error("constacts # " + ex.Message);
                        LogsHelper.Error("constacts # " + ex.Source);
                        LogsHelper.Error("constacts # " + ex.ToString());
                        LogsHelper.Error(ex);
                    }

                }
                strBuilder.Append("<TR  class=\"tr_css\" >");
                // The checkbox value joins the contact id and familycalls with a "|".
                strBuilder.Append("<td style='padding-left:5px;'><input type='checkbox' name='mobile' value='" + model.id + "|" + model.familycalls + "' /></td>");
                strBuilder.Append("<td>").Append(Server.HtmlEncode(model.groupname)).Append("</td>");
                strBuilder.Append("<td>" + model.familyid + "</td>");

                // Detail columns are added only when contactsused and contactstype are both 1.
                // contactsalluse and contactsuserid play no part in this check.
                if (clientrights.contactsused == 1 && clientrights.contactstype == 1)
                {
                    strBuilder.Append("<td>" + model.familyaddr + "</td>");
                    strBuilder.Append("<td>" + model.familycalls + "</td>");
                    strBuilder.Append("<td>" + model.familylives + "</td>");
                    strBuilder.Append("<td>" + model.familymoney + "</td>");

                    strBuilder.Append("<td>" + model.familyspecial + "</td>");
                    strBuilder.Append("<td>" + model.familycitizens + "</td>");
                    strBuilder.Append("<td>" + model.familychildbearing + "</td>");
                    strBuilder.Append("<td>" + model.familyalone + "</td>");
                    strBuilder.Append("<td>" + model.familyfront + "</td>");
                    strBuilder.Append("<td>" + model.familyhostname + "</td>");
                    strBuilder.Append("<td>" + model.familyhostnos + "</td>");
                    strBuilder.Append("<td>" + model.familymobiles + "</td>");
                    strBuilder.Append("<td>" + model.familynames + "</td>");
                    strBuilder.Append("<td>" + model.familyanothernames + "</td>");
                    strBuilder.Append("<td>" + model.familysexs + "</td>");
                    strBuilder.Append("<td>" + model.familyhousehold + "</td>");
                    strBuilder.Append("<td>" + model.familycardnos + "</td>");
                    strBuilder.Append("<td>" + model.familymobiles1 + "</td>");
                    strBuilder.Append("<td>" + model.familymobiles2 + "</td>");
                }
                // The edit link depends on the 130204 right check. The send link is always present
                // and passes the contact id as groupid with types=client.
                if (checknewright(130204))
                {

                    strBuilder.Append("<td><a href='javascript:void(0);' onclick='javascript:editclient(" + model.id + ");return false;'>编辑</a> | <a href='javascript:void(0);' onclick='location.href =\"send.aspx?action=groupststreet&types=client&groupid=" + model.id + "\"'>发短信</a></td>");
                }
                else
                {
                    strBuilder.Append("<td><a href='javascript:void(0);' onclick='location.href =\"send.aspx?action=groupststreet&types=client&groupid=" + model.id + "\"'>发短信</a></td>");
                }
                strBuilder.Append("</TR>");
            }
        }
        else
        {
            // When the page has no rows, a single message row spans 30 columns.
            strBuilder.Append("<TR><td colspan='30' style='padding-left:5px;'>暂无联系人</td></TR>");
            strBuilder.Append("");
        }

        strBuilder.Append("</TBODY></TABLE>");
        RecordCount = recordCount;
        // The page number is parsed from the request again to fill the pager's current-page
        // argument.
        int page = DataConverter.StrToInt(StringHelper.NullToSting(Request["page"]), 1);

        string familyparams = "";
        // Rebuilds the filter query string so pager links keep the search. For example, a
        // familyaddr of "A B" adds &familyaddr=A+B. The twenty keys here are the same ones
        // filtered above.
        foreach (string fkey in new string[] { "familyid", "familyaddr", "familycalls", "familylives", "familymoney", "familyhostname", "familyhostnos", "familymobiles", "familynames", "familyanothernames", "familysexs", "familyhousehold", "familycardnos", "familymobiles1", "familymobiles2", "familypolitics", "familyretire", "familyhealth", "familyemployment", "familycontacts" })
        {
            if (!string.IsNullOrEmpty(Request[fkey]))
            {
                familyparams += "&" + fkey + "=" + Server.UrlEncode(Request[fkey]);
            }
        }
        // groupid, mobile and clientname are joined without URL encoding, and the encoded family
        // parameters follow them.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "groupid=" + groupid + "&mobile=" + mobile + "&clientname=" + clientname + familyparams, "", "", "个联系人信息");


        return strBuilder.ToString();
    }
    /// <summary>
    /// 获取组筛选
    /// </summary>
    /// <param name="glist"></param>
    /// <returns></returns>
    public static Dictionary<int, int> getgdic(List<TblGroupstreet> glist)
    {
        // Works as a set: each groupid maps to itself, duplicate ids collapse onto one key, and
        // null or empty input gives an empty dictionary.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (glist != null && glist.Count > 0)
        {
            foreach (TblGroupstreet ts in glist)
            {
                dic[ts.groupid] = ts.groupid;

            }
        }
        return dic;
    }
    /// <summary>
    /// Appends groupid and then, depth first, every descendant to ids. getclientList seeds ids with
    /// "-10", which stays as the first entry. For example, ids "-10" and groupid "5", with children
    /// 8 and 9 and 12 under 9, give "-10,5,8,9,12". An empty groupid returns ids unchanged.
    /// </summary>
    public string getgroupidall(string ids, string groupid)
    {
        if (!String.IsNullOrEmpty(groupid))
        {
            ids += "," + groupid;
            //获取下级
            string strwhere = "parentscodees in (" + groupid + ")";
            // Children are found by parentscodees alone, with one query for each group visited.
            List<Model.TblGroupstreet> models = new BLL.TblGroupstreetBLL().GetModelList(strwhere);
            if (models != null && models.Count > 0)
            {
                StringBuilder newgroupstr = new StringBuilder();
                newgroupstr.Append("");
                foreach (TblGroupstreet cgroup in models)
                {
                    ids = getgroupidall(ids, cgroup.groupid.ToString());
                    newgroupstr.Append(cgroup.groupid).Append(",");
                }
                if (newgroupstr.Length > 1)
                {
                    newgroupstr.Append("-10");
                }
            }
        }

        return ids;
    }
    #endregion
    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string sqlEscape(string value)
    {
        // Null passes straight through. Otherwise each ' becomes '', so O'Neil becomes O''Neil and
        // the value stays inside its quoted SQL literal.
        return value == null ? value : value.Replace("'", "''");
    }
    /// <summary>
    /// 转义用于脚本字符串及HTML的文本
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string jsHtmlEscape(string value)
    {
        // HTML-encodes first, then escapes the result for a JavaScript string literal. The text
        // can then sit inside the single-quoted d.add arguments and still holds HTML-encoded text
        // once the script evaluates the literal.
        return System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(value));
    }
    /// <summary>
    /// 只保留逗号分隔的整数ID
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    private static string safeIdList(string ids)
    {
        // Keeps each comma-separated piece that parses as an int after trimming, rewritten in
        // plain form, so " 12, x,007,3" becomes "12,7,3". Values outside the int range fail to
        // parse and are dropped. Null or empty input returns an empty string.
        List<string> list = new List<string>();
        if (!string.IsNullOrEmpty(ids))
        {
            foreach (string id in ids.Split(','))
            {
                int value;
                if (int.TryParse(id.Trim(), out value))
                {
                    list.Add(value.ToString());
                }
            }
        }
        return string.Join(",", list.ToArray());
    }
    /// <summary>
    /// 写入ＪＳ
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // Wraps the given script in a script tag and ends the response, so no code after the call
        // runs for this request.
        Response.Write("<script type='text/javascript'>" + jsContent + "</script>");
        Response.End();
    }
}
