/*
 * Handles the form that creates a new channel ("interface") record and fills the page's dropdowns.
 * Page_Load requires a session user and right 611, runs add() when action is "add", and otherwise
 * copies three session flags into properties for the markup. add() builds a Model.Interface from
 * posted fields with defaults and checks the LISTENURL port in the chosen template's bc_, mo_ and
 * mt_ field groups against ports already in use. It then saves the channel and, on success, writes
 * keyword, sort-keyword, notify, log, per-field config and right rows before a script alert
 * redirects the browser. getInterface and getUserList return option HTML, and getintcfgdic pulls
 * port numbers out of stored LISTENURL values.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using BLL;
using Model;
using System.Text;
using System.Data.SqlClient;
using Common;

public partial class interfaceadd : Common.Base
{
    /// <summary>
    /// Set by Page_Load from the session and read by getUserList, so the markup must call
    /// getUserList only after Page_Load has run; add() declares its own local u that hides this
    /// field.
    /// </summary>
    public Model.user u = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        //验证是否登陆
        object session = Session["userinfo"];
        if (session == null)
        {
            // Server.Transfer ends the current page's execution, so the cast to Model.user further
            // down only runs when a session user exists.
            Server.Transfer("session.aspx");
            Response.End();
        }

        // The right check comes from the base class; on failure the script alerts and sends the
        // browser to Default.aspx, and Response.End stops Page_Load, so add() is never reached
        // without this right.
        if (!checkright(611))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("location.href='{0}'", "Default.aspx");
            sb.Append("</script>");

            Response.Write(sb.ToString());
            Response.End();
        }

        // Called before any request value is read, so it runs ahead of add() on every post.
        DataSecurity.ProcessRequest();
        u = (Model.user)session;
        // Only the exact, case-sensitive value "add" triggers the save; a missing or different
        // action just renders the form.
        string action = Request["action"];
        if (!string.IsNullOrEmpty(action)
            && action.Equals("add"))
        {
            add();
        }

        // Reached only when add() was not called, because every completed path of add() ends the
        // response. All three session keys must be present, since ToString on a missing key
        // throws.
        IsSms = this.Session["isSms"].ToString();
        IsMms = this.Session["isMms"].ToString();
        IsVms = this.Session["isVms"].ToString();
    }

    /// <summary>
    /// 短信业务
    /// </summary>
    public string IsSms { get; set; }

    /// <summary>
    /// 彩信业务
    /// </summary>
    public string IsMms { get; set; }

    /// <summary>
    /// 语音业务
    /// </summary>
    public string IsVms { get; set; }

    #region 获取通道模板选项

    /// <summary>
    /// 获取通道类型
    /// </summary>
    /// <returns></returns>
    public string getInterface()
    {
        // Starts with an empty-value placeholder, then appends one option per template row with id
        // as value and templatename as text, ordered by name; a row with id 0 is left out by the
        // where clause.
        TemplateBLL bll = new TemplateBLL();
        string options = "<option value=''>请选择通道模板</option>";

        string where = " id<>0 order by templatename asc";
        DataSet ds = bll.GetList(where);

        // With no DataSet or no table, only the placeholder option is returned.
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                options = options + "<option value=\"" + dr["id"].ToString() + "\">" + dr["templatename"].ToString() + "</option>";
            }
        }
        return options;
    }

    #endregion


    #region 获取用户列表

    /// <summary>
    /// The admin constant sees every non-deleted user of types 0, 1, 2, 3 or 6; any other user gets
    /// a filter that replaces the whole clause, e.g. userid 25 gives " userid in (10, 25)", so the
    /// isdelete and usertype tests do not apply to them.
    /// </summary>
    public string getUserList()
    {
        BLL.UserBLL bll = new BLL.UserBLL();
        string options = "<option value=''>请选通道归属业务</option>";
        string Where = " 1=1 and isdelete=0 and usertype in(1,2,3,0,6) ";
        // Needs the field u that Page_Load sets; called before that, it throws.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS)
        {
            Where = " userid in (10, " + u.userid + ")";
        }
        List<Model.user> list = bll.GetModelList(Where);
        if (list != null && list.Count > 0)
        {
            foreach (Model.user users in list)
            {
                options = options + "<option value=\"" + users.userid + "\">" + users.realname + "</option>";
            }
        }

        return options;
    }

    #endregion


    /// <summary>
    /// Reads the form into a new channel, rejects a LISTENURL port that is already taken, saves,
    /// and then writes the related rows. Every outcome writes a script and calls Response.End.
    /// </summary>
    public void add()
    {
        object session = Session["userinfo"];
        if (session == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        Model.user u = (Model.user)Session["userinfo"];
        Model.Interface inf = new Model.Interface();
        // The pattern repeats for each numeric field below: it is parsed only when non-empty, an
        // empty or missing value takes the default in the else branch, and non-numeric text throws
        // FormatException out of add().
        if (!string.IsNullOrEmpty(Request["interfaceID"]))
        {
            inf.interfaceID = int.Parse(Request["interfaceID"]);
        }
        inf.interfaceName = Request["interfaceName"];
        inf.dllpath = Request["dllpath"];
        inf.classname = Request["classname"];
        inf.AccessCode = Request["AccessCode"];
        inf.ApproveUrl = Request["ApproveUrl"];
        inf.ApproveRespone = Request["ApproveRespone"];
        inf.ApproveResponeUrl = Request["ApproveResponeUrl"];
        inf.ApproveResponeUrlRespone = Request["ApproveResponeUrlRespone"];
        if (!string.IsNullOrEmpty(Request["Transparentflag"]))
        {
            inf.Transparentflag = int.Parse(Request["Transparentflag"]);
        }
        else
            inf.Transparentflag = 0;

        string template = Request["template"];

        if (!string.IsNullOrEmpty(Request["amtime"]))
        {
            inf.amtime = Request["amtime"];
        }
        if (!string.IsNullOrEmpty(Request["pmtime"]))
        {
            inf.pmtime = Request["pmtime"];
        }
        // point and remainpoint start from the same value, e.g. "500" sets both to 500.
        if (!string.IsNullOrEmpty(Request["point"]))
        {
            inf.point = int.Parse(Request["point"]);
            inf.remainpoint = int.Parse(Request["point"]);
        }
        else
        {
            inf.point = 0;
            inf.remainpoint = 0;
        }
        if (!string.IsNullOrEmpty(Request["ismms"]))
        {
            inf.ismms = int.Parse(Request["ismms"]);
        }
        else
            inf.ismms = 0;
        if (!string.IsNullOrEmpty(Request["priority"]))
        {
            inf.priority = int.Parse(Request["priority"]);
        }
        else
            inf.priority = 0;
        // payinfo, interfacetype, template, remark, amtime and pmtime have no else branch and keep
        // the model's initial value when not posted.
        if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            inf.payinfo = int.Parse(Request["payinfo"]);
        }
        if (!string.IsNullOrEmpty(Request["price"]))
        {
            inf.price = decimal.Parse(Request["price"]);
        }
        else
            inf.price = 0;
        // Unlike most fields, Losm defaults to 70, and maximum and Threshold default to 50.
        if (!string.IsNullOrEmpty(Request["losm"]))
        {
            inf.Losm = int.Parse(Request["losm"]);
        }
        else
            inf.Losm = 70;
        if (!string.IsNullOrEmpty(Request["maximum"]))
        {
            inf.maximum = int.Parse(Request["maximum"]);
        }
        else
            inf.maximum = 50;

        if (!string.IsNullOrEmpty(Request["Threshold"]))
        {
            inf.Threshold = int.Parse(Request["Threshold"]);
        }
        else
            inf.Threshold = 50;

        if (!string.IsNullOrEmpty(Request["interfacetype"]))
        {
            inf.interfacetype = int.Parse(Request["interfacetype"]);
        }
        if (!string.IsNullOrEmpty(Request["islong"]))
        {
            inf.islong = int.Parse(Request["islong"]);
        }
        else
            inf.islong = 0;
        if (!string.IsNullOrEmpty(Request["iscall"]))
        {
            inf.iscall = int.Parse(Request["iscall"]);
        }
        else
            inf.iscall = 0;
        if (!string.IsNullOrEmpty(Request["remark"]))
        {
            inf.remark = Request["remark"];
        }
        if (!string.IsNullOrEmpty(Request["template"]))
        {
            inf.template = int.Parse(Request["template"]);
        }
        if (!string.IsNullOrEmpty(Request["ExtNoFlag"]))
        {
            inf.ExtNoFlag = int.Parse(Request["ExtNoFlag"]);
        }
        else
            inf.ExtNoFlag = 0;
        if (!string.IsNullOrEmpty(Request["DailyThreshold"]))
        {
            inf.DailyThreshold = int.Parse(Request["DailyThreshold"]);
        }
        else
            inf.DailyThreshold = 0;

        // The text is normalized by getTextAreaDotStr first; isusemobileno is read from the
        // request only when the normalized list is non-empty, so the flag stays 0 without areas.
        if (!string.IsNullOrEmpty(Request["mobileareas"]))
        {
            string mobileareas = Request["mobileareas"];
            mobileareas = StringHelper.getTextAreaDotStr(mobileareas);
            inf.mobileareas = mobileareas;
            if (!string.IsNullOrEmpty(Request["isusemobileno"])
                && !string.IsNullOrEmpty(mobileareas))
            {
                inf.isusemobileno = int.Parse(Request["isusemobileno"]);
            }
            else
                inf.isusemobileno = 0;
        }
        else
        {
            inf.mobileareas = "";
            inf.isusemobileno = 0;
        }

        if (!string.IsNullOrEmpty(Request["isauditinf"]))
        {
            inf.isauditinf = int.Parse(Request["isauditinf"]);
        }
        else
            inf.isauditinf = 0;

        if (!string.IsNullOrEmpty(Request["minsendnum"]))
        {
            inf.minsendnum = int.Parse(Request["minsendnum"]);
        }
        else
            inf.minsendnum = 0;

        if (!string.IsNullOrEmpty(Request["minsenddedcut"]))
        {
            inf.minsenddedcut = int.Parse(Request["minsenddedcut"]);
        }
        else
            inf.minsenddedcut = 0;

        if (!string.IsNullOrEmpty(Request["minsendsorts"]))
        {
            inf.minsendsorts = int.Parse(Request["minsendsorts"]);
        }
        else
            inf.minsendsorts = 0;

        //转签名
        if (!string.IsNullOrEmpty(Request["sendForceSignMove"]))
        {
            inf.sendForceSignMove = int.Parse(Request["sendForceSignMove"]);
        }
        else
        {
            inf.sendForceSignMove = 0;
        }

        //强制签名
        if (!string.IsNullOrEmpty(Request["sendForceSignAuto"]))
        {
            inf.sendForceSignAuto = int.Parse(Request["sendForceSignAuto"]);
        }
        else
        {
            inf.sendForceSignAuto = 0;
        }

        //转签名范围
        if (!string.IsNullOrEmpty(Request["sendForceSignLocs"]))
        {
            inf.sendForceSignLocs = int.Parse(Request["sendForceSignLocs"]);
        }
        else
        {
            inf.sendForceSignLocs = 0;
        }
        //需要加上的签名
        if (!string.IsNullOrEmpty(Request["setfocussignnos"]))
        {
            inf.setfocussignnos = Request["setfocussignnos"].Trim();
        }
        else
        {
            inf.setfocussignnos = "";
        }
        //移动要带上的签名位置
        if (!string.IsNullOrEmpty(Request["setfocussignnolocs"]))
        {
            inf.setfocussignnolocs = int.Parse(Request["setfocussignnolocs"]);
        }
        else
        {
            // This position defaults to 1 rather than 0.
            inf.setfocussignnolocs = 1;
        }
        // Same pairing as mobileareas: isuseblackseq can be non-zero only when the normalized
        // blackseqnos list is non-empty.
        if (!string.IsNullOrEmpty(Request["blackseqnos"]))
        {
            string blackseqnos = Request["blackseqnos"];
            blackseqnos = StringHelper.getTextAreaDotStr(blackseqnos);
            inf.blackseqnos = blackseqnos;
            if (!string.IsNullOrEmpty(Request["isuseblackseq"])
                && !string.IsNullOrEmpty(blackseqnos))
            {
                inf.isuseblackseq = int.Parse(Request["isuseblackseq"]);
            }
            else
                inf.isuseblackseq = 0;
        }
        else
        {
            inf.blackseqnos = "";
            inf.isuseblackseq = 0;
        }
        if (!string.IsNullOrEmpty(Request["manageuserid"]))
        {
            inf.manageuserid = int.Parse(Request["manageuserid"]);
        }
        else
        {
            // Without a posted owner the admin constant is used; this value later decides whether
            // a second tbl_right row is written.
            inf.manageuserid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        }

        if (!string.IsNullOrEmpty(Request["setfocussigninfos"]))
        {
            inf.setfocussigninfos = Request["setfocussigninfos"];
        }
        else
        {
            inf.setfocussigninfos = "";
        }

        // Ports count as taken if they are keys of getlisportdic's dictionary or appear in any
        // stored LISTENURL config row, as parsed by getintcfgdic.
        Dictionary<string, string> listporttmp = StringHelper.getlisportdic();
        List<Model.InterfaceConfig> ptmp = new InterfaceConfigBLL().GetModelList(" [key]='LISTENURL' ");
        Dictionary<string, string> intporttmp = getintcfgdic(ptmp);

        // An empty template falls back to "0" before being parsed as the template id.
        if(string.IsNullOrEmpty(template))
        {
            template = "0";
        }

        Model.Template t = new BLL.TemplateBLL().GetModel(int.Parse(template));
        string basicname = t.basicname;
        if (!string.IsNullOrEmpty(basicname))
        {
            // basicname holds "|"-separated entries of the form "remark,key"; ss[1] names the form
            // field "bc_"+key. For example "Listen,LISTENURL|User,USERNAME" reads bc_LISTENURL and
            // bc_USERNAME. An entry without a comma makes ss[1] throw.
            string[] bc = basicname.Split("|".ToCharArray());
            foreach (string s in bc)
            {
                string[] ss = s.Split(",".ToCharArray());
                string key = Request["bc_" + ss[1]];

                #region 基础监听端口是否重复
                if (ss != null && ss.Length > 0 && ss[1].Equals("LISTENURL"))
                {
                    string[] ss1 = key.Split(":".ToCharArray());
                    if (ss1 != null && ss1.Length == 3)
                    {
                        string[] ss2 = ss1[2].Split("/".ToCharArray());
                        if (ss2 != null && ss2.Length > 0)
                        {
                            // On a taken port the script alerts and returns the browser to
                            // interface.aspx; Response.End stops add() before anything is saved.
                            if (intporttmp.ContainsKey(ss2[0]) || listporttmp.ContainsKey(ss2[0]))
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append("<script language='javascript' defer>");
                                sb.AppendFormat("alert('{0}');", "添加通道失败，" + ss2[0] + "端口已经被占用");
                                sb.Append("location='interface.aspx';");
                                sb.Append("</script>");
                                Response.Write(sb.ToString());
                                Response.End();
                            }
                        }
                    }
                }
                #endregion
            }
        }

        #region 上行端口是否重复
        // The same port test is applied to the template's mo_ fields.
        string monames = t.moname;

        if (!string.IsNullOrEmpty(monames))
        {
            string[] mo = monames.Split("|".ToCharArray());
            foreach (string s in mo)
            {
                string[] ss = s.Split(",".ToCharArray());
                string key = Request["mo_" + ss[1]];

                // Ports are compared only with stored ports and the listener dictionary, not
                // across the bc_, mo_ and mt_ fields of the same request.
                if (ss != null && ss.Length > 0 && ss[1].Equals("LISTENURL"))
                {
                    string[] ss1 = key.Split(":".ToCharArray());
                    if (ss1 != null && ss1.Length == 3)
                    {
                        string[] ss2 = ss1[2].Split("/".ToCharArray());
                        if (ss2 != null && ss2.Length > 0)
                        {
                            if (intporttmp.ContainsKey(ss2[0]) || listporttmp.ContainsKey(ss2[0]))
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append("<script language='javascript' defer>");
                                sb.AppendFormat("alert('{0}');", "添加通道失败，" + ss2[0] + "端口已经被占用");
                                sb.Append("location='interface.aspx';");
                                sb.Append("</script>");
                                Response.Write(sb.ToString());
                                Response.End();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 发送端口是否重复

        // The same port test is applied to the template's mt_ fields.
        string mtnames = t.mtname;
        if (!string.IsNullOrEmpty(mtnames))
        {
            string[] mt = mtnames.Split("|".ToCharArray());
            {
                if (mt != null && mt.Length > 0)
                {
                    foreach (string s in mt)
                    {
                        string[] ss = s.Split(",".ToCharArray());
                        string key = Request["mt_" + ss[1]];

                        if (ss != null && ss.Length > 0 && ss[1].Equals("LISTENURL"))
                        {
                            string[] ss1 = key.Split(":".ToCharArray());
                            if (ss1 != null && ss1.Length == 3)
                            {
                                string[] ss2 = ss1[2].Split("/".ToCharArray());
                                if (ss2 != null && ss2.Length > 0)
                                {
                                    if (intporttmp.ContainsKey(ss2[0]) || listporttmp.ContainsKey(ss2[0]))
                                    {
                                        StringBuilder sb = new StringBuilder();
                                        sb.Append("<script language='javascript' defer>");
                                        sb.AppendFormat("alert('{0}');", "添加通道失败，" + ss2[0] + "端口已经被占用");
                                        sb.Append("location='interface.aspx';");
                                        sb.Append("</script>");
                                        Response.Write(sb.ToString());
                                        Response.End();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
        {
            InterfaceBLL ibll = new InterfaceBLL();
            // Add returns the new channel id; only a value above zero counts as success.
            int id = ibll.Add(inf);
            if (id > 0)
            {
                //初始化通道过滤词
                Model.keyword ke = new Model.keyword();
                ke.InterfaceID = id;
                ke.keywordinfo = "";
                ke.keywordz = "";
                BLL.KeyWordBLL kebll = new KeyWordBLL();
                kebll.Add(ke);

                //初始化通道优先级词
                BLL.KeyWordForSortBLL kesortbll = new KeyWordForSortBLL();
                kesortbll.Add(ke);

                #region 初始化通知

                //初始化通知
                BLL.NotifyBLL notBLL = new NotifyBLL();
                // Both notify entries use constants and do not depend on the new channel id.
                notBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDNOALLS);
                notBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDSNOUSEFORSORT);

                #endregion
                
                #region 日志管理
                //事件日志
                Model.Log slog = new Model.Log();
                // The success log stores the client IP and the creating user's id.
                slog.ip = Common.Utils.GetIp();
                slog.content = "添加通道成功";
                slog.userid = u.userid;
                BLL.LogBLL logbll = new LogBLL();
                logbll.Add(slog);
                #endregion

                if (string.IsNullOrEmpty(template))
                {
                    template = "0";
                }

                #region 基本参数类型
                // The template is loaded again by the same id, and basicname, monames and mtnames
                // are reassigned from this copy.
                Model.Template templateModel = new BLL.TemplateBLL().GetModel(int.Parse(template));
                basicname = templateModel.basicname;
                if (!string.IsNullOrEmpty(basicname))
                {
                    string[] bc = basicname.Split("|".ToCharArray());
                    foreach (string s in bc)
                    {
                        string[] ss = s.Split(",".ToCharArray());
                        string key = Request["bc_" + ss[1]];
                        // The value is trimmed and single quotes are doubled to fit inside the SQL
                        // literal, e.g. O'Neil becomes O''Neil. A missing field stays null and
                        // concatenates as an empty Value.
                        if (key != null)
                        {
                            key = key.Trim().Replace("'", "''");
                        }
                        // One row per template entry: ConfigType '4' marks the bc_ group, while
                        // the mo_ and mt_ groups below use '1' and '2'. [key] holds ss[1], and
                        // remark holds ss[0] as taken from the template record.
                        string sql = "insert into tbl_interface_config(InterfaceID,ConfigType,Value,[key],remark) values (" + id + ",'4','" + key + "','" + ss[1] + "','" + ss[0] + "')";
                        DbHelperSQL.ExecuteSql(sql);
                    }
                }

                #endregion

                #region 返回端口类型
                // Same insert as above for the mo_ fields, with ConfigType '1'.
                monames = templateModel.moname;
                if (!string.IsNullOrEmpty(monames))
                {
                    string[] mo = monames.Split("|".ToCharArray());
                    foreach (string s in mo)
                    {
                        string[] ss = s.Split(",".ToCharArray());
                        string key = Request["mo_" + ss[1]];
                        if (key != null)
                        {
                            key = key.Trim().Replace("'", "''");
                        }
                        string sql = "insert into tbl_interface_config(InterfaceID,ConfigType,Value,[key],remark) values (" + id + ",'1','" + key + "','" + ss[1] + "','" + ss[0] + "')";
                        DbHelperSQL.ExecuteSql(sql);
                    }
                }
                #endregion

                #region 发送端口类型
                // Same insert for the mt_ fields, with ConfigType '2'.
                mtnames = templateModel.mtname;
                if (!string.IsNullOrEmpty(mtnames))
                {
                    string[] mt = mtnames.Split("|".ToCharArray());
                    if (mt != null && mt.Length > 0)
                    {
                        foreach (string s in mt)
                        {
                            string[] ss = s.Split(",".ToCharArray());
                            string key = Request["mt_" + ss[1]];
                            if (key != null)
                            {
                                key = key.Trim().Replace("'", "''");
                            }
                            string sql = "insert into tbl_interface_config(InterfaceID,ConfigType,Value,[key],remark) values (" + id + ",'2','" + key + "','" + ss[1] + "','" + ss[0] + "')";
                            DbHelperSQL.ExecuteSql(sql);
                        }
                    }
                }
                #endregion
                // A failure while writing rights is only logged; the channel and its config rows
                // stay saved, and the success message is still sent.
                try
                {
                    #region 通道归属 权限设置
                    // Grants right type 1 on the new channel to the creating user; the owner gets
                    // a second row only when different, e.g. creator 25 and owner 10 give rows
                    // (1,25,id) and (1,10,id), while owner 25 gives only one.
                    StringBuilder strSql1 = new StringBuilder("insert into tbl_right (type, userid, interfaceid) ");
                    strSql1.Append("values ");
                    strSql1.Append("(").Append(1).Append(", ");
                    strSql1.Append("").Append(u.userid).Append(", ");
                    strSql1.Append("").Append(id).Append(")");
                    DbHelperSQL.ExecuteSql(strSql1.ToString());
                    if (inf.manageuserid != u.userid)
                    {
                        strSql1 = new StringBuilder("insert into tbl_right (type, userid, interfaceid) ");
                        strSql1.Append("values ");
                        strSql1.Append("(").Append(1).Append(", ");
                        strSql1.Append("").Append(inf.manageuserid).Append(", ");
                        strSql1.Append("").Append(id).Append(")");
                        DbHelperSQL.ExecuteSql(strSql1.ToString());
                    }
                    #endregion
                }
                catch(Exception ex)
                {
                    // Logs the message, the source and the full text, then passes the exception
                    // itself.
                    LogsHelper.Error("interfaceadd {0} # ", ex.Message);
                    LogsHelper.Error("interfaceadd {0} # ", ex.Source);
                    LogsHelper.Error("interfaceadd {0} # ", ex.ToString());
                    LogsHelper.Error(ex);
                }

                // Response.End here also stops Page_Load, so the Is* properties are not set after
                // a save.
                StringBuilder sbs = new StringBuilder();
                sbs.Append("<script language='javascript' defer>");
                sbs.AppendFormat("alert('{0}');", "添加通道成功");
                sbs.Append("location='interface.aspx';");
                sbs.Append("</script>");
                Response.Write(sbs.ToString());
                Response.End();
            }
            else
            {
                //事件日志
                Model.Log slog = new Model.Log();
                // When Add returns zero or less, only a failure log is written and the browser
                // goes back to the filled form.
                slog.ip = Common.Utils.GetIp();
                slog.content = "添加通道失败";
                slog.userid = u.userid;
                BLL.LogBLL logbll = new LogBLL();
                logbll.Add(slog);
                StringBuilder sbs = new StringBuilder();
                sbs.Append("<script language='javascript' defer>");
                sbs.AppendFormat("alert('{0}');", "添加通道失败");
                sbs.Append("history.back();");
                sbs.Append("</script>");
                Response.Write(sbs.ToString());
                Response.End();
            }

        }
    }

    /// <summary>
    /// Returns a dictionary whose keys and values are the same port strings, parsed from LISTENURL
    /// values the same way add() parses posted ones. A null or empty list gives an empty
    /// dictionary, and rows with any other key are skipped.
    /// </summary>
    public Dictionary<string, string> getintcfgdic(List<Model.InterfaceConfig> intcfg)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        if (intcfg != null && intcfg.Count > 0)
        {
            string value = "";
            foreach (Model.InterfaceConfig cfg in intcfg)
            {
                if (cfg.key == "LISTENURL")
                {
                    value = cfg.Value;
                    string[] v = value.Split(":".ToCharArray());
                    if (v != null && v.Length == 3)
                    {
                        string[] vv = v[2].Split("/".ToCharArray());
                        if (vv != null && vv.Length > 0)
                        {
                            // Assigning through the indexer rather than Add lets two rows with the
                            // same port overwrite each other instead of throwing.
                            dic[vv[0]] = vv[0];
                        }
                    }
                }
            }
        }
        return dic;
    }

}
