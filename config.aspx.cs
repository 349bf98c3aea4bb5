/*
 * Runs a settings page that loads the one system configuration record, overwrites it from posted
 * form fields when the request has action=config, and builds HTML option lists of interfaces and
 * interface groups. Page_Load acts only on the first (non-postback) request. It checks for a
 * session user and checkright(65), stores the session user in u, then either saves or just loads.
 * setConfig reads the stored model from InterfaceBLL, lays every posted field over it with
 * parsing, defaults and range checks, and saves it. On success it queues two notices, may rebuild
 * one user's interface list and writes a log; every path that finishes ends the response with an
 * alert script. The option-list helpers read u, so they need Page_Load to have set it during the
 * same request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Common;
using BLL;
using Model;
using System.Text;
using System.Data.SqlClient;

/// <summary>
/// Implementing IRequiresSessionState gives this handler read-write session state, which Page_Load
/// needs for the userinfo and isMms entries.
/// </summary>
public class _config : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// All work sits inside the non-postback branch, so on a postback u, Ismms and configInfo keep
    /// their initial values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            object isLogin = Session["userinfo"];
            if (isLogin == null)
            {
                // Without a session user the request goes to session.aspx, and ending the response
                // keeps the rest of Page_Load from running with no user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // When checkright(65) returns false, a deferred script shows an alert and sends the
            // browser to Default.aspx. The response ends before any configuration is read or
            // written.
            if (!checkright(65))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            // This runs before action is read, so it happens ahead of any field that setConfig
            // reads.
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            // Session["isMms"] must be present; if it is null, ToString throws and the page fails.
            Ismms = Session["isMms"].ToString();
            string action = Request["action"];
            // A missing action becomes "", so the Equals call below never runs on null.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("config"))
            {
                setConfig();
            }
            configInfo = getConfig();

        }
    }

    /// <summary>
    /// Starts from the stored record, so any field this method never assigns keeps its saved value.
    /// Fields read with a bare int.Parse are required: status, auditType, dfAuditType, the
    /// white-list fields, mustSign, useForceInterface, forceLong2 and useForceInterface2. A missing
    /// value throws NullReferenceException and a non-numeric one throws FormatException, and either
    /// ends the request before anything is saved.
    /// </summary>
    public void setConfig()
    {

        InterfaceBLL contentBLL = new BLL.InterfaceBLL();
        config conConfig = contentBLL.GetConfigModel();

        conConfig.status = int.Parse(Request["status"].ToString());

        conConfig.auditType = int.Parse(Request["auditType"].ToString());
        conConfig.dfAuditType = int.Parse(Request["dfAuditType"].ToString());
        conConfig.iscollectwhite = int.Parse(Request["iscollectwhite"].ToString());
        conConfig.isusewhite = int.Parse(Request["isusewhite"].ToString());
        conConfig.isAlarmSmsSendOnce = int.Parse(Request["isAlarmSmsSendOnce"].ToString());

        // These two values are range-checked only further down, after more fields are parsed.
        // Nothing is written until contentBLL.setConfig, so a rejected value leaves the stored
        // record unchanged.
        conConfig.MaxWhiteNum = int.Parse(Request["maxWhiteNum"].ToString());
        conConfig.IsCollectTimesWhite = int.Parse(Request["isCollectTimesWhite"].ToString());
        conConfig.TimesWhiteStartNum = int.Parse(Request["timesWhiteStartNum"].ToString());


        // AlarmDX, AlarmLT and AlarmYD each default to 1 when their field is absent or empty.
        if (string.IsNullOrEmpty(Request["alarmDX"]))
        {
            conConfig.AlarmDX = 1;
        }
        else
        {
            conConfig.AlarmDX = int.Parse(Request["alarmDX"].ToString());
        }

        if (string.IsNullOrEmpty(Request["alarmLT"]))
        {
            conConfig.AlarmLT = 1;
        }
        else
        {
            conConfig.AlarmLT = int.Parse(Request["alarmLT"].ToString());
        }

        if (string.IsNullOrEmpty(Request["alarmYD"]))
        {
            conConfig.AlarmYD = 1;
        }
        else
        {
            conConfig.AlarmYD = int.Parse(Request["alarmYD"].ToString());
        }
        conConfig.MustSign = int.Parse(Request["mustSign"].ToString());

        // MaxWhiteNum may be at most 100. A value such as 150 shows an alert giving the reason and
        // redirects back to config.aspx without saving.
        if (conConfig.MaxWhiteNum > 100)
        {
            Response.Write("<script type='text/javascript'>alert('设置失败,单次任务白名单收集号码数不能大于100，否则会导致分包过慢！');location.href='config.aspx';</script>");
            Response.End();

        }
        // TimesWhiteStartNum must be at least 2. A posted 1, 0 or negative value is rejected the
        // same way.
        if (conConfig.TimesWhiteStartNum < 2)
        {
            Response.Write("<script type='text/javascript'>alert('设置失败,每天多次发送号码收集的起始数至少大于等于2，否则白名单收集会过多，导致分包过慢！');location.href='config.aspx';</script>");
            Response.End();

        }

        // smslongs is checked for presence and then with DataValidate.IsNumber before it is
        // parsed. An empty or non-numeric value therefore produces an alert rather than an
        // exception.
        if (string.IsNullOrEmpty(Request["smslongs"]))
        {
            Response.Write("<script type='text/javascript'>alert('设置失败,客户端发送字数不能为空');location.href='config.aspx';</script>");
            Response.End();
        }
        else
        {
            if (!(DataValidate.IsNumber(Request["smslongs"])))
            {
                Response.Write("<script type='text/javascript'>alert('设置失败,客户端发送字数必须为数字');location.href='config.aspx';</script>");
                Response.End();
            }
        }
        conConfig.smslongs = int.Parse(Request["smslongs"].ToString());

        // mmsSizes gets the same two-step check as smslongs before it is parsed into MmsSizes.
        if (string.IsNullOrEmpty(Request["mmsSizes"]))
        {
            Response.Write("<script type='text/javascript'>alert('设置失败,彩信大小不能为空');location.href='config.aspx';</script>");
            Response.End();
        }
        else
        {
            if (!(DataValidate.IsNumber(Request["mmsSizes"])))
            {
                Response.Write("<script type='text/javascript'>alert('设置失败,彩信大小必须为数字');location.href='config.aspx';</script>");
                Response.End();
            }
        }
        conConfig.MmsSizes = int.Parse(Request["mmsSizes"].ToString());

        // forceLong gets only the IsNumber test, with no separate empty check, so how an empty or
        // missing value fares depends on DataValidate.IsNumber.
        if (!(DataValidate.IsNumber(Request["forceLong"])))
        {
            Response.Write("<script type='text/javascript'>alert('设置失败,强制通道最低条数必须为数字');location.href='config.aspx';</script>");
            Response.End();
        }
        conConfig.ForceLong = int.Parse(Request["forceLong"].ToString());



        conConfig.UseForceInterface = int.Parse(Request["useForceInterface"].ToString());


        // The three first-level forced interface ids each default to 1 when their field is missing
        // or empty.
        if (Request["forceInterfaceYD"] != null && Request["forceInterfaceYD"] != "")
        {
            conConfig.ForceInterfaceYD = int.Parse(Request["forceInterfaceYD"].ToString());
        }
        else
        {
            conConfig.ForceInterfaceYD = 1;
        }

        if (Request["forceInterfaceLT"] != null && Request["forceInterfaceLT"] != "")
        {
            conConfig.ForceInterfaceLT = int.Parse(Request["forceInterfaceLT"].ToString());
        }
        else
        {
            conConfig.ForceInterfaceLT = 1;
        }


        if (Request["forceInterfaceDX"] != null && Request["forceInterfaceDX"] != "")
        {
            conConfig.ForceInterfaceDX = int.Parse(Request["forceInterfaceDX"].ToString());
        }
        else
        {
            conConfig.ForceInterfaceDX = 1;
        }



        if (!string.IsNullOrEmpty(Request["useAlarmTips"]))
        {
            conConfig.useAlarmTips = int.Parse(Request["useAlarmTips"]);
        }
        else
        {
            conConfig.useAlarmTips = 1;
        }


        if (Request["useAlarmRing"] != null && Request["useAlarmRing"] != "")
        {
            conConfig.UseAlarmRing = int.Parse(Request["useAlarmRing"].ToString());
        }
        else
        {
            conConfig.UseAlarmRing = 1;
        }
        // Setting alarm tips off (0) forces UseAlarmRing to 0 whatever was posted, so the ring can
        // be on only while tips are on.
        if (conConfig.useAlarmTips == 0)
        {
            conConfig.UseAlarmRing = 0;
        }


        if (Request["useSplit"] != null && Request["useSplit"] != "")
        {
            conConfig.UseSplit = int.Parse(Request["useSplit"].ToString());
        }
        else
        {
            conConfig.UseSplit = 1;
        }


        // alarmSign is required: if the field is missing, ToString throws.
        conConfig.AlarmSign = Request["alarmSign"].ToString();




        // useMobileArea, useMinMax, minNum, maxNum, showPU and showBU default to 0 rather than 1.
        if (Request["useMobileArea"] != null && Request["useMobileArea"] != "")
        {
            conConfig.UseMobileArea = int.Parse(Request["useMobileArea"].ToString());
        }
        else
        {
            conConfig.UseMobileArea = 0;
        }


        if (Request["useMinMax"] != null && Request["useMinMax"] != "")
        {
            conConfig.UseMinMax = int.Parse(Request["useMinMax"].ToString());
        }
        else
        {
            conConfig.UseMinMax = 0;
        }


        if (Request["minNum"] != null && Request["minNum"] != "")
        {
            conConfig.MinNum = int.Parse(Request["minNum"].ToString());
        }
        else
        {
            conConfig.MinNum = 0;
        }


        if (Request["maxNum"] != null && Request["maxNum"] != "")
        {
            conConfig.MaxNum = int.Parse(Request["maxNum"].ToString());
        }
        else
        {
            conConfig.MaxNum = 0;
        }


        if (Request["showPU"] != null && Request["showPU"] != "")
        {
            conConfig.ShowPU = int.Parse(Request["showPU"].ToString());
        }
        else
        {
            conConfig.ShowPU = 0;
        }


        if (Request["showBU"] != null && Request["showBU"] != "")
        {
            conConfig.ShowBU = int.Parse(Request["showBU"].ToString());
        }
        else
        {
            conConfig.ShowBU = 0;
        }

        // Splits the text on CR, LF and on ASCII and full-width commas and semicolons, trims each
        // piece, drops blank ones and rejoins them with CRLF. Example: " a, b；；c\r\n" becomes
        // "a\r\nb\r\nc". If the field is absent or empty, the stored PriorityKeyword is left as
        // loaded. If it holds only separators and spaces, it is cleared to "".
        String priority = Request["priorityKeyword"];
        if (!string.IsNullOrEmpty(priority))
        {
            System.Text.StringBuilder hprios = new System.Text.StringBuilder();
            string[] proName = priority.Split(new char[] { '\r', '\n', ',', '，', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string name in proName)
            {
                if (!string.IsNullOrEmpty(name.Trim()))
                {
                    hprios.Append(name.Trim()).Append("\r\n");
                }
            }
            string prios = hprios.ToString();
            // Removes the CRLF appended after the last item, so the stored list never ends with a
            // line break.
            if (prios.EndsWith("\r\n")) prios = prios.Substring(0, prios.Length - 2);
            if (!string.IsNullOrEmpty(prios))
            {
                conConfig.PriorityKeyword = prios;
            }
            else
            {
                conConfig.PriorityKeyword = "";
            }
        }

        // Uses the same normalization as priorityKeyword, including leaving the stored
        // BlackKeyword as loaded when the field is absent or empty.
        String blacks = Request["blackKeyword"];
        if (!string.IsNullOrEmpty(blacks))
        {
            System.Text.StringBuilder hblacks = new System.Text.StringBuilder();
            string[] blackName = blacks.Split(new char[] { '\r', '\n', ',', '，', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string name in blackName)
            {
                if (!string.IsNullOrEmpty(name.Trim()))
                {
                    hblacks.Append(name.Trim()).Append("\r\n");
                }
            }
            string black = hblacks.ToString();
            if (black.EndsWith("\r\n")) black = black.Substring(0, black.Length - 2);
            if (!string.IsNullOrEmpty(black))
            {
                conConfig.BlackKeyword = black;
            }
            else
            {
                conConfig.BlackKeyword = "";
            }
        }


        // Uses the same normalization again for WhiteKeyword, with the same rules for absent,
        // empty and separator-only input.
        String whites = Request["whiteKeyword"];
        if (!string.IsNullOrEmpty(whites))
        {
            System.Text.StringBuilder hwhites = new System.Text.StringBuilder();
            string[] whiteName = whites.Split(new char[] { '\r', '\n', ',', '，', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string name in whiteName)
            {
                if (!string.IsNullOrEmpty(name.Trim()))
                {
                    hwhites.Append(name.Trim()).Append("\r\n");
                }
            }
            string white = hwhites.ToString();
            if (white.EndsWith("\r\n")) white = white.Substring(0, white.Length - 2);
            if (!string.IsNullOrEmpty(white))
            {
                conConfig.WhiteKeyword = white;
            }
            else
            {
                conConfig.WhiteKeyword = "";
            }
        }




        // The second set of forced settings mirrors the first. However, forceLong2 has no IsNumber
        // check, so a bad value throws instead of showing an alert.
        conConfig.ForceLong2 = int.Parse(Request["forceLong2"].ToString());



        conConfig.UseForceInterface2 = int.Parse(Request["useForceInterface2"].ToString());


        if (Request["forceInterfaceYD2"] != null && Request["forceInterfaceYD2"] != "")
        {
            conConfig.ForceInterfaceYD2 = int.Parse(Request["forceInterfaceYD2"].ToString());
        }
        else
        {
            conConfig.ForceInterfaceYD2 = 1;
        }

        if (Request["forceInterfaceLT2"] != null && Request["forceInterfaceLT2"] != "")
        {
            conConfig.ForceInterfaceLT2 = int.Parse(Request["forceInterfaceLT2"].ToString());
        }
        else
        {
            conConfig.ForceInterfaceLT2 = 1;
        }


        if (Request["forceInterfaceDX2"] != null && Request["forceInterfaceDX2"] != "")
        {
            conConfig.ForceInterfaceDX2 = int.Parse(Request["forceInterfaceDX2"].ToString());
        }
        else
        {
            conConfig.ForceInterfaceDX2 = 1;
        }
        // sendForceSignLocs, sendForceSignAuto, mobilemaxsend and MustSendNums default to 0 when
        // absent or empty.
        if (!string.IsNullOrEmpty(Request["sendForceSignLocs"]))
        {
            conConfig.sendForceSignLocs = int.Parse(Request["sendForceSignLocs"]);
        }
        else
        {
            conConfig.sendForceSignLocs = 0;
        }
        if (!string.IsNullOrEmpty(Request["sendForceSignAuto"]))
        {
            conConfig.sendForceSignAuto = int.Parse(Request["sendForceSignAuto"]);
        }
        else
        {
            conConfig.sendForceSignAuto = 0;
        }

        if (!string.IsNullOrEmpty(Request["mobilemaxsend"]))
        {
            conConfig.mobilemaxsend = int.Parse(Request["mobilemaxsend"]);
        }
        else
        {
            conConfig.mobilemaxsend = 0;
        }
        if (Request["MustSendNums"] != null && Request["MustSendNums"] != "")
        {
            conConfig.MustSendNums = int.Parse(Request["MustSendNums"].ToString());
        }
        else
        {
            conConfig.MustSendNums = 0;
        }


        // paysconfig defaults to 2, not 0, when absent or empty.
        if (Request["paysconfig"] != null && Request["paysconfig"] != "")
        {
            conConfig.paysconfig = int.Parse(Request["paysconfig"].ToString());
        }
        else
        {
            conConfig.paysconfig = 2;
        }
         
        if (!string.IsNullOrEmpty(Request["setfocussignsort"]))
        {
            conConfig.setfocussignsort = int.Parse(Request["setfocussignsort"].ToString());
        }
        else
        {
            conConfig.setfocussignsort = 0;
        }
        if (!string.IsNullOrEmpty(Request["setuseagents"]))
        {
            conConfig.setuseagents = int.Parse(Request["setuseagents"].ToString());
        }
        else
        {
            conConfig.setuseagents = 0;
        }
        if (!string.IsNullOrEmpty(Request["rechargemessageused"]))
        {
            conConfig.rechargemessageused = int.Parse(Request["rechargemessageused"].ToString());
        }
        else
        {
            conConfig.rechargemessageused = 0;
        }

        if (!string.IsNullOrEmpty(Request["rechargemessagetime"]))
        {
            conConfig.rechargemessagetime = int.Parse(Request["rechargemessagetime"].ToString());
        }
        else
        {
            conConfig.rechargemessagetime = 0;
        }

        // rechargemessagetext, containstextusedtext and sortfirstuser are stored exactly as
        // posted, with no trimming. Absent or empty fields store "".
        if (!string.IsNullOrEmpty(Request["rechargemessagetext"]))
        {
            conConfig.rechargemessagetext = Request["rechargemessagetext"].ToString();
        }
        else
        {
            conConfig.rechargemessagetext = "";
        }
        if (!string.IsNullOrEmpty(Request["containstextused"]))
        {
            conConfig.containstextused = int.Parse(Request["containstextused"].ToString());
        }
        else
        {
            conConfig.containstextused = 0;
        }
        if (!string.IsNullOrEmpty(Request["containstextsends"]))
        {
            conConfig.containstextsends = int.Parse(Request["containstextsends"].ToString());
        }
        else
        {
            conConfig.containstextsends = 0;
        }
        if (!string.IsNullOrEmpty(Request["containstextusedtext"]))
        {
            conConfig.containstextusedtext = Request["containstextusedtext"].ToString();
        }
        else
        {
            conConfig.containstextusedtext = "";
        }
        if (!string.IsNullOrEmpty(Request["rechargemessageigroup"]))
        {
            conConfig.rechargemessageigroup = int.Parse(Request["rechargemessageigroup"].ToString());
        }
        else
        {
            conConfig.rechargemessageigroup = 0;
        }
        // rechargemessagedates defaults to "10:00:00". A posted value is stored as text with no
        // format check.
        if (!string.IsNullOrEmpty(Request["rechargemessagedates"]))
        {
            conConfig.rechargemessagedates = Request["rechargemessagedates"].ToString();
        }
        else
        {
            conConfig.rechargemessagedates = "10:00:00";
        }
        // autosorts defaults to 2 and stoptaskTypes to 1, unlike most flags here, which default to
        // 0.
        if (!string.IsNullOrEmpty(Request["autosorts"]))
        {
            conConfig.autosorts = int.Parse(Request["autosorts"].ToString());
        }
        else
        {
            conConfig.autosorts = 2;
        }

        if (!string.IsNullOrEmpty(Request["sortfirstuser"]))
        {
            conConfig.sortfirstuser = Request["sortfirstuser"].ToString();
        }
        else
        {
            conConfig.sortfirstuser = "";
        }

        if (!string.IsNullOrEmpty(Request["stoptaskTypes"]))
        {
            conConfig.stoptaskTypes = int.Parse(Request["stoptaskTypes"].ToString());
        }
        else
        {
            conConfig.stoptaskTypes = 1;
        }

        // Only a return value of exactly 1 counts as success; any other value takes the failure
        // branch.
        int result = contentBLL.setConfig(conConfig);

        if (result == 1)
        {
            // After a successful save, one notice is added for each of the two
            // CommonsParamatersHelper codes.
            NotifyBLL noticeBLL = new NotifyBLL();
            noticeBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_SYSCONFIGSORT);
            noticeBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_SYSCLIENTSITE);

            // A non-zero rechargemessageigroup rebuilds the interface list of user
            // SMS_SYS_USER_ADMINS. All its tbl_userinterface rows are deleted, then AddInterface
            // is called once for each relation of the chosen group, with "0" as the third
            // argument. If the group has no relations, that user is left with none.
            if (conConfig.rechargemessageigroup != 0)
            {
                UserBLL userBLl = new UserBLL();
                InterfaceGroupBLL igroupBLL = new InterfaceGroupBLL();
               
                StringBuilder sbsql = new StringBuilder();
                sbsql.Append("update tbl_user ");
                sbsql.Append("set interfaceGroupId=" + conConfig.rechargemessageigroup + " ");
                sbsql.Append("where userid=" + CommonsParamatersHelper.SMS_SYS_USER_ADMINS);
                //删除所有以组指向的通道
                userBLl.DeleteInterface("delete from tbl_userinterface where userid="+ CommonsParamatersHelper.SMS_SYS_USER_ADMINS);
             
                //重新分配新的权限通道
                List<InterfaceRelation> irels = igroupBLL.GetRelationModelList(conConfig.rechargemessageigroup);
                // GetRelationModelList may return null or an empty list; both skip the loop after
                // the delete has already run.
                if (irels != null && irels.Count > 0)
                {
                    foreach (InterfaceRelation irel in irels)
                    { 
                        userBLl.AddInterface("" + CommonsParamatersHelper.SMS_SYS_USER_ADMINS, "" + irel.interfaceID, "0");
                        
                    }
                }


            }






            // The success log records the posted status, auditType, dfAuditType, iscollectwhite
            // and isusewhite in that order, against u.userid and the client IP.
            Log log = new Log();
            log.ip = Common.Utils.GetIp();
            log.content = "系统设置(" + Request["status"] + "," + Request["auditType"] + "," + Request["dfAuditType"] + "," + Request["iscollectwhite"] + "," + Request["isusewhite"] + ")成功";
            log.userid = u.userid;
            BLL.LogBLL logBll = new BLL.LogBLL();
            logBll.Add(log);
            // Both branches end with an alert script that reloads config.aspx, then end the
            // response. This is why Page_Load's reload of configInfo never runs after a save.
            Response.Write("<script type='text/javascript'>alert('设置成功');location.href='config.aspx';</script>");
            Response.End();

        }
        else
        {
            Log log = new Log();
            log.ip = Common.Utils.GetIp();
            // The failure log includes only status and auditType.
            log.content = "系统设置(" + Request["status"] + "," + Request["auditType"] + ")失败";
            log.userid = u.userid;
            BLL.LogBLL logBll = new BLL.LogBLL();
            logBll.Add(log);
            Response.Write("<script type='text/javascript'>alert('设置失败');location.href='config.aspx';</script>");
            Response.End();
        }
    }


    /// <summary>
    /// Returns option tags for interfaces with ismms=0, a non-zero id and errstatus=1. The row
    /// whose interfaceid text equals the argument is marked selected. Example: "5" selects the row
    /// with id 5, while null or "" selects none.
    /// </summary>
    public string getInterface(string interfaceid)
    {

        BLL.InterfaceBLL productbll = new BLL.InterfaceBLL();
        string Sqlwhere = " ismms=0 and interfaceid<>0 and errstatus=1 ";

        Model.config conConfig = base.getConfigInfo();
        // Users other than SMS_SYS_USER_ADMINS are limited to interfaces listed for them in
        // tbl_right, but only when setuseagents is 1. The admin id, a null config or any other
        // setuseagents value leaves the list unrestricted.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && conConfig != null && conConfig.setuseagents == 1)
        {
            Sqlwhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }


        DataSet ds = productbll.GetList(Sqlwhere);

        string strrant = "";
        // A null DataSet or one with no tables returns "", with no placeholder option, unlike
        // getInterfacegroups.
        if (ds == null || ds.Tables.Count == 0) return "";

        if (string.IsNullOrEmpty(interfaceid)) interfaceid = "";

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Ids are compared as strings, so an argument of "05" would not select the row with id
            // 5.
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                strrant += "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                strrant += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        return strrant;
    }


    /// <summary>
    /// Renders options the same way as getInterface, filtered by types. Values 1, 2, 3 and 4 keep
    /// only that interfacetype. Values 21, 31 and 41 keep type 2, 3 or 4 and also type 1 and
    /// interface id 1. Any other value adds no type filter. Unlike getInterface, no per-user
    /// tbl_right limit is applied.
    /// </summary>
    public string getInterfacefortype(string interfaceid, int types)
    {
        BLL.InterfaceBLL productbll = new BLL.InterfaceBLL();
        string Sqlwhere = " ismms=0 and interfaceid<>0 and errstatus=1 ";

        if (types == 1)
        {
            Sqlwhere += " and interfacetype=1 ";
        }
        else if (types == 2)
        {
            Sqlwhere += " and interfacetype=2 ";
        }
        else if (types == 21) {

            Sqlwhere += " and (interfacetype=2 or interfacetype=1 or interfaceid=1) ";
        }
        else if (types == 3)
        {
            Sqlwhere += " and interfacetype=3 ";
        }
        else if (types == 31)
        {
            Sqlwhere += " and (interfacetype=3 or interfacetype=1 or interfaceid=1) ";
        }
        else if (types == 4)
        {
            Sqlwhere += " and interfacetype=4 ";
        }
        else if (types == 41)
        {
            Sqlwhere += " and (interfacetype=4 or interfacetype=1 or interfaceid=1)  ";
        }

        DataSet ds = productbll.GetList(Sqlwhere);
        string strrant = "";
        if (ds == null || ds.Tables.Count == 0) return "";
        if (string.IsNullOrEmpty(interfaceid)) interfaceid = "";
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                strrant += "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                strrant += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        return strrant;
    }

    /// <summary>
    /// Holds the text of Session["isMms"], set by Page_Load on non-postback requests.
    /// </summary>
    public string Ismms { get; set; }

    /// <summary>
    /// Reads the model fresh on each call. Page_Load stores the result in configInfo.
    /// </summary>
    public config getConfig()
    {
        BLL.InterfaceBLL iBLL = new BLL.InterfaceBLL();
        return iBLL.GetConfigModel();
    }

    /// <summary>
    /// Always starts with a "0" placeholder option, which is all that is returned when no group is
    /// found. The argument is compared as a number with each interfaceGroupID to choose the
    /// selected option. The same admin and setuseagents rule as in getInterface limits groups
    /// through tbl_right's interfacegroupid.
    /// </summary>
    public string getInterfacegroups(int interfacegroupid)
    {
        BLL.InterfaceGroupBLL igroupbll = new BLL.InterfaceGroupBLL();
        string Sqlwhere = " 1=1 ";

        Model.config conConfig = base.getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && conConfig != null && conConfig.setuseagents == 1)
        {
            Sqlwhere += " and interfaceGroupId in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }

        List<InterfaceGroup> igroups = igroupbll.GetModelList(Sqlwhere);

        string strrant = "<option value=\"0\">--请选择--</option>";
        if (igroups == null || igroups.Count == 0) return strrant;
        foreach (InterfaceGroup igroup in igroups)
        {
            if (interfacegroupid == igroup.interfaceGroupID)
            {
                strrant += "<option value=\"" + igroup.interfaceGroupID + "\" selected='selected'>" + igroup.interfaceGroupName + "</option>";
            }
            else
            {
                strrant += "<option value=\"" + igroup.interfaceGroupID + "\">" + igroup.interfaceGroupName + "</option>";
            }
        }
        return strrant;
    }
    private int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// Filled by Page_Load on non-postback requests that do not save; it stays null otherwise.
    /// </summary>
    private config _configInfo;
    public config configInfo
    {
        get { return _configInfo; }
        set { _configInfo = value; }
    }
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }



    /// <summary>
    /// The session user, assigned in Page_Load. getInterface and getInterfacegroups read u.userid,
    /// so u must be set before they run.
    /// </summary>
    public Model.user u;
}
