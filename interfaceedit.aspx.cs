/*
 * Edits one Interface record and its template-driven configuration rows on a Web Forms page.
 * Page_Load checks the session user and a permission, then, when action=edit is posted, hands off
 * to update(). update() first runs valiport() to reject a listening URL whose port is in the
 * blocked-port dictionary, then saves the form through InterfaceBLL, rewrites the configuration
 * rows with direct SQL, logs the outcome and ends the response with an alert script. Otherwise
 * Page_Load loads the interface named by interfaceid and its template, and builds bc_ text inputs
 * into showhtml, which update() later reads back under the same bc_ names. getUserList and the
 * public properties are there for the page to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using Common;

public partial class interfaceedit : Base
{
    
    //用户类型
    public user u;
    /// <summary>
    /// Backing fields for the interfaceinfo, showhtml, templateRemark and templateName properties;
    /// they stay null until Page_Load fills them, and showhtml stays null when the interface has no
    /// type-4 configuration rows.
    /// </summary>
    private Interface _interface;
    private string _showhtml;
    private string _templateRemark;
    private string _templateName;

    #region 权限

    /// <summary>
    /// Runs its checks in a fixed order: no session user transfers to session.aspx, a failed
    /// checkright(613) writes an alert-and-redirect script, and only after both is u read from the
    /// session. An edit post never reaches the loading code below, because every path through
    /// update() that completes calls Response.End.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!checkright(613))
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("<script language='javascript' defer>");
            strb.AppendFormat("alert('{0}');", "无访问权限");
            strb.AppendFormat("location.href='{0}'", "Default.aspx");
            strb.Append("</script>");
            Response.Write(strb.ToString());
            Response.End();

        }
        DataSecurity.ProcessRequest();//有XSS防止
        u = (user)Session["userinfo"];
        // ClientPath keeps only the scheme and host of PubConstant.Url; see GetUrlDomainName for
        // how the host is cut out.
        ClientPath = GetUrlDomainName(PubConstant.Url);
        string action = Request["action"];
        // Equals is case-sensitive, so only the exact value edit triggers a save.
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            update();
        }
        if (!string.IsNullOrEmpty(Request["interfaceid"]))
        {
            // int.Parse throws FormatException if interfaceid is not an integer; the loaded model
            // is what getUserList and the interfaceinfo property later return.
            interfaceinfo = new BLL.InterfaceBLL().GetModel(int.Parse(Request["interfaceid"]));
            // The template number stored on the interface, not one from the request, selects the
            // Template whose name and remark are exposed.
            Template template = new BLL.TemplateBLL().GetModel(interfaceinfo.template);
            templateRemark = template.remark;
            templateName = template.templatename;
            // Only configuration type 4 rows become inputs; these are the rows update() inserts
            // from the template's basicname entries, so the type-1 and type-2 rows written from
            // mo_ and mt_ fields are not rebuilt here.
            List<InterfaceConfig> configs = new BLL.InterfaceConfigBLL().GetModelList(" configtype=4 and interfaceid=" + Request["interfaceid"] + " ");
            if (configs != null && configs.Count > 0)
            {
                // showhtml starts null, and C# string concatenation treats null as empty, so the
                // first += yields just the table tag.
                showhtml += "<table cellpadding=\"3\" style=\"width:500px;\">";
                foreach (InterfaceConfig interfaceconfig in configs)
                {
                    // Each input is named bc_ plus the row key, which is exactly the name update()
                    // and valiport() look up for a basicname entry with that key; for key
                    // LISTENURL the field is bc_LISTENURL. The stored value is HTML-encoded into
                    // the value attribute.
                    showhtml += "<tr><td style='width:100px;'>" +
                                interfaceconfig.Remark + "：</td>" +
                                "<td style='padding-left:5px;padding-right:5px;'><input id='bc_" + interfaceconfig.key + "' style='width:95%' type='text' name='bc_" + interfaceconfig.key + "' value='" + HttpUtility.HtmlEncode(interfaceconfig.Value) + "'   minLength='1' ></td></tr>";
                }
                showhtml += "</table>";
            }
        }
        else
        {
            // Without interfaceid there is nothing to edit, so the user goes back to the list;
            // Response.Redirect ends the response by default.
            Response.Redirect("interface.aspx");
            Response.End();

        }
        // The session flags are copied as strings into IsSms, IsMms and IsVms; ToString needs each
        // of these session keys to be set.
        IsSms = Session["isSms"].ToString();
        IsMms = Session["isMms"].ToString();
        IsVms = Session["isVms"].ToString();

    }
    #endregion
    /// <summary>
    /// 获得用户列表
    /// </summary>
    /// <returns></returns>
    public string getUserList()
    {
        // Builds the HTML option list for the owner selector: a prompt option with an empty value
        // first, then one option per undeleted user whose type is in the listed set, with the user
        // matching interfaceinfo.manageuserid marked selected. It reads interfaceinfo, so it must
        // run after Page_Load has loaded the interface.
        UserBLL bll = new BLL.UserBLL();
        string strReturn = "<option value=''>请选通道归属业务</option>";
        string strWhere = " 1=1 and isdelete=0 and usertype in(1,2,3,0,6) ";
        int userid = u.userid;
        List<user> list = bll.GetModelList(strWhere);
        if (list != null && list.Count > 0)
        {
            foreach (user userinfo in list)
            {
                if (interfaceinfo.manageuserid == userinfo.userid)
                {
                    strReturn += "<option selected='selected' value=\"" + userinfo.userid + "\">" + userinfo.realname + "</option>";
                }
                else
                {
                    strReturn += "<option value=\"" + userinfo.userid + "\">" + userinfo.realname + "</option>";
                }
                
            }
        }
        // When no users match, only the prompt option is returned.
        return strReturn;
    }
    /// <summary>
    /// Saves the posted form. valiport() runs first, so a blocked listening port ends the request
    /// before anything is written. Numeric fields use int.Parse or decimal.Parse, which throw on
    /// non-numeric input.
    /// </summary>
    public void update()
    {
        valiport();
        // This local shadows the interfaceinfo property: it is a fresh model filled only from the
        // request, so any field with no branch below keeps the model's default when it is passed
        // to Update.
        Interface interfaceinfo = new Interface();
        if (!string.IsNullOrEmpty(Request["interfaceid"]))
        {
            interfaceinfo.interfaceID = int.Parse(Request["interfaceid"]);
        }
        interfaceinfo.interfaceName = Request["interfaceName"];
        interfaceinfo.ApproveUrl = Request["ApproveUrl"];
        interfaceinfo.ApproveUrl = Request["ApproveUrl"];
        interfaceinfo.ApproveRespone = Request["ApproveRespone"];
        interfaceinfo.ApproveResponeUrl = Request["ApproveResponeUrl"];
        interfaceinfo.ApproveResponeUrlRespone = Request["ApproveResponeUrlRespone"];
        if (!string.IsNullOrEmpty(Request["Transparentflag"]))
        {
            interfaceinfo.Transparentflag = int.Parse(Request["Transparentflag"]);
        }
        else
        {
            interfaceinfo.Transparentflag = 0;
        }
        if (!string.IsNullOrEmpty(Request["point"]))
        {
            interfaceinfo.point = int.Parse(Request["point"]);
        }
        else
        {
            interfaceinfo.point = 0;
        }
        if (!string.IsNullOrEmpty(Request["priority"]))
        {
            interfaceinfo.priority = int.Parse(Request["priority"]);
        }
        else
        {
            interfaceinfo.priority = 0;
        }
        if (!string.IsNullOrEmpty(Request["remainpoint"]))
        {
            interfaceinfo.remainpoint = int.Parse(Request["remainpoint"]);
        }
        else
        {
            interfaceinfo.remainpoint = 0;
        }
        // payinfo and interfacetype have no else branch, so an empty value leaves the new model's
        // default rather than an explicit zero.
        if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            interfaceinfo.payinfo = int.Parse(Request["payinfo"]);
        }
        if (!string.IsNullOrEmpty(Request["price"]))
        {
            interfaceinfo.price = decimal.Parse(Request["price"]);
        }
        else
        {
            interfaceinfo.price = 0;
        }
        // An empty losm defaults to 70, and an empty maximum below defaults to 50.
        if (!string.IsNullOrEmpty(Request["losm"]))
        {
            interfaceinfo.Losm = int.Parse(Request["losm"]);
        }
        else
        {
            interfaceinfo.Losm = 70;
        }
        if (!string.IsNullOrEmpty(Request["maximum"]))
        {
            interfaceinfo.maximum = int.Parse(Request["maximum"]);
        }
        else
        {
            interfaceinfo.maximum = 50;
        }
        // Threshold is the only numeric field checked with DataValidate.IsNumber, so a non-numeric
        // value falls back to 50 instead of throwing.
        if (!string.IsNullOrEmpty(Request["Threshold"]) && DataValidate.IsNumber(Request["Threshold"]))
        {
            interfaceinfo.Threshold = int.Parse(Request["Threshold"]);
        }
        else
        {
            interfaceinfo.Threshold = 50;
        }
        if (!string.IsNullOrEmpty(Request["interfacetype"]))
        {
            interfaceinfo.interfacetype = int.Parse(Request["interfacetype"]);
        }
        if (!string.IsNullOrEmpty(Request["islong"]))
        {
            interfaceinfo.islong = int.Parse(Request["islong"]);
        }
        else
        {
            interfaceinfo.islong = 0;
        }
        if (!string.IsNullOrEmpty(Request["ismms"]))
        {
            interfaceinfo.ismms = int.Parse(Request["ismms"]);
        }
        else
        {
            interfaceinfo.ismms = 0;
        }
        if (!string.IsNullOrEmpty(Request["iscall"]))
        {
            interfaceinfo.iscall = int.Parse(Request["iscall"]);
        }
        else
        {
            interfaceinfo.iscall = 0;
        }
        // remark and AccessCode are assigned only when non-empty; otherwise they keep the model
        // default.
        if (!string.IsNullOrEmpty(Request["remark"]))
        {
            interfaceinfo.remark = Request["remark"];
        }
        if (!string.IsNullOrEmpty(Request["AccessCode"]))
        {
            interfaceinfo.AccessCode = Request["AccessCode"];
        }

        if (!string.IsNullOrEmpty(Request["ExtNoFlag"]))
        {
            interfaceinfo.ExtNoFlag = int.Parse(Request["ExtNoFlag"]);
        }
        else
        {
            interfaceinfo.ExtNoFlag = 0;
        }
        if (!string.IsNullOrEmpty(Request["DailyThreshold"]))
        {
            interfaceinfo.DailyThreshold = int.Parse(Request["DailyThreshold"]);
        }
        else
        {
            interfaceinfo.DailyThreshold = 0;
        }
        // The number-segment list is normalised by StringHelper.getTextAreaDotStr, and
        // isusemobileno is taken from the form only when that normalised text is non-empty; an
        // empty list always sets the switch to 0.
        string mobileareas;
        //手机号段黑白名单
        if (!string.IsNullOrEmpty(Request["mobileareas"]))
        {
            mobileareas = Request["mobileareas"];
            mobileareas = StringHelper.getTextAreaDotStr(mobileareas);
            interfaceinfo.mobileareas = mobileareas;
            if (!string.IsNullOrEmpty(Request["isusemobileno"]) && !string.IsNullOrEmpty(mobileareas))
            {
                interfaceinfo.isusemobileno = int.Parse(Request["isusemobileno"]);
            }
            else
            {
                interfaceinfo.isusemobileno = 0;
            }
        }
        else
        {
            interfaceinfo.mobileareas = "";
            interfaceinfo.isusemobileno = 0;
        }
        //上行审核后加入该通道
        if (!string.IsNullOrEmpty(Request["isauditinf"]))
        {
            interfaceinfo.isauditinf = int.Parse(Request["isauditinf"]);
        }
        else
        {
            interfaceinfo.isauditinf = 0;
        }
        //短信拦截
        if (!string.IsNullOrEmpty(Request["minsendnum"]))
        {
            interfaceinfo.minsendnum = int.Parse(Request["minsendnum"]);
        }
        else
        {
            interfaceinfo.minsendnum = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsenddedcut"]))
        {
            interfaceinfo.minsenddedcut = int.Parse(Request["minsenddedcut"]);
        }
        else
        {
            interfaceinfo.minsenddedcut = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsendsorts"]))
        {
            interfaceinfo.minsendsorts = int.Parse(Request["minsendsorts"]);
        }
        else
        {
            interfaceinfo.minsendsorts = 0;
        }

        //强制签名相关
        if (!string.IsNullOrEmpty(Request["sendForceSignMove"]))
        {
            interfaceinfo.sendForceSignMove = int.Parse(Request["sendForceSignMove"]);
        }
        else
        {
            interfaceinfo.sendForceSignMove = 0;
        }
        if (!string.IsNullOrEmpty(Request["sendForceSignAuto"]))
        {
            interfaceinfo.sendForceSignAuto = int.Parse(Request["sendForceSignAuto"]);
        }
        else
        {
            interfaceinfo.sendForceSignAuto = 0;
        }
        if (!string.IsNullOrEmpty(Request["sendForceSignLocs"]))
        {
            interfaceinfo.sendForceSignLocs = int.Parse(Request["sendForceSignLocs"]);
        }
        else
        {
            interfaceinfo.sendForceSignLocs = 0;
        }
        //重点号码
        if (!string.IsNullOrEmpty(Request["setfocussignnos"]))
        {
            // setfocussignnos is trimmed, unlike the other posted text fields.
            interfaceinfo.setfocussignnos = Request["setfocussignnos"].Trim();
        }
        else
        {
            interfaceinfo.setfocussignnos = "";
        }
        // An empty setfocussignnolocs defaults to 1, unlike the neighbouring flags, which default
        // to 0.
        if (!string.IsNullOrEmpty(Request["setfocussignnolocs"]))
        {
            interfaceinfo.setfocussignnolocs = int.Parse(Request["setfocussignnolocs"]);
        }
        else
        {
            interfaceinfo.setfocussignnolocs = 1;
        }
        // Same rule as the number-segment list: isuseblackseq keeps its posted value only when the
        // normalised blackseqnos text is non-empty.
        string blackseqnos;
        //黑序列
        if (!string.IsNullOrEmpty(Request["blackseqnos"]))
        {
            blackseqnos =Request["blackseqnos"];
            blackseqnos =StringHelper.getTextAreaDotStr(blackseqnos);
            interfaceinfo.blackseqnos = blackseqnos;
            if (!string.IsNullOrEmpty(Request["isuseblackseq"]) && !string.IsNullOrEmpty(blackseqnos))
            {
                interfaceinfo.isuseblackseq = int.Parse(Request["isuseblackseq"]);
            }
            else
            {
                interfaceinfo.isuseblackseq = 0;
            }
        }
        else
        {
            interfaceinfo.blackseqnos = "";
            interfaceinfo.isuseblackseq = 0;
        }
        //通道归属
        if (!string.IsNullOrEmpty(Request["manageuserid"]))
        {
            // An empty owner falls back to CommonsParamatersHelper.SMS_SYS_USER_ADMINS, so the
            // saved interface always carries a manageuserid.
            interfaceinfo.manageuserid = int.Parse(Request["manageuserid"]);
        }
        else
        {
            interfaceinfo.manageuserid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;//默认归属
        }
        //通道审批信息
        if (!string.IsNullOrEmpty(Request["setfocussigninfos"]))
        {
            interfaceinfo.setfocussigninfos = Request["setfocussigninfos"];
        }
        else
        {
            interfaceinfo.setfocussigninfos = "";
        }
        StringHelper.getlisportdic();//获得禁用端口漏单
        // amtime and pmtime are copied as posted, including null when the fields are absent.
        interfaceinfo.amtime = Request["amtime"];
        interfaceinfo.pmtime = Request["pmtime"];
        // The posted template, not the stored one, decides which configuration rows are written;
        // an empty value is treated as template 0, as in valiport().
        string templatestr = Request["template"];
    
        InterfaceBLL bll = new BLL.InterfaceBLL();
        // Configuration rows, the timestamp, the user MMS flags and the success log are written
        // only when InterfaceBLL.Update reports more than zero; otherwise only the failure log and
        // alert follow.
        if (bll.Update(interfaceinfo) > 0) //成功修改在桥通道表
        {
            // InterfaceConfigBLL.Delete is given the interface ID before the loops below insert
            // one row per template field.
            new InterfaceConfigBLL().Delete(interfaceinfo.interfaceID);
            if (string.IsNullOrEmpty(templatestr))
            {
                templatestr = "0";
            }
            Template template = new BLL.TemplateBLL().GetModel(int.Parse(templatestr));
            if (!string.IsNullOrEmpty(template.basicname))
            {
                string basicstr = template.basicname;
                // basicname holds entries separated by '|', each written as remark,key; an entry
                // 'Listen address,LISTENURL' inserts a type-4 row with key LISTENURL, remark
                // 'Listen address' and the value posted as bc_LISTENURL. Each entry needs a comma,
                // since temparr[1] is read without a length check.
                string[] basicarr = basicstr.Split("|".ToCharArray());
                if (basicarr != null && basicarr.Length > 0)
                {
                    foreach(string tempstr in basicarr) {
                        string[] temparr = tempstr.Split(",".ToCharArray());
                        string basisvalue = Request["bc_" + temparr[1]];
                        if(basisvalue!=null) {
                            // Values are trimmed, and single quotes are doubled because the value
                            // goes inside a quoted SQL literal. A missing field leaves basisvalue
                            // null, which concatenates as an empty string.
                            basisvalue = basisvalue.Trim().Replace("'", "''");
                        }
                        // Configuration type '4' marks basicname rows, the only type Page_Load
                        // reads back.
                        string sql = "insert into tbl_interface_config(InterfaceID,ConfigType,Value,[key],remark) values (" + interfaceinfo.interfaceID + ",'4','" + basisvalue + "','" + temparr[1] + "','" + temparr[0] + "')";
                        DbHelperSQL.ExecuteSql(sql);
                    }
                }
            }
            if (!string.IsNullOrEmpty(template.moname))
            {
                string mostr = template.moname;
                // moname entries are written the same way from mo_ fields, stored as type '1'.
                string[] moarr = mostr.Split("|".ToCharArray());
                if (moarr != null && moarr.Length > 0)
                {
                    foreach(string tempstr in moarr) {
                        string[] temparr = tempstr.Split(",".ToCharArray());
                        string basisvalue = Request["mo_" + temparr[1]];
                        if(basisvalue!=null) {
                            basisvalue = basisvalue.Trim().Replace("'", "''");
                        }
                        string sql = "insert into tbl_interface_config(InterfaceID,ConfigType,Value,[key],remark) values (" + interfaceinfo.interfaceID + ",'1','" + basisvalue + "','" + temparr[1] + "','" + temparr[0] + "')";
                        DbHelperSQL.ExecuteSql(sql);
                    }
                }
            }
            if (!string.IsNullOrEmpty(template.mtname))
            {
                string mtstr = template.mtname;
                // mtname entries come from mt_ fields and are stored as type '2'.
                string[] mtarr = mtstr.Split("|".ToCharArray());
                if (mtarr != null && mtarr.Length > 0)
                {
                    foreach(string tempstr in mtarr) {
                        string[] temparr = tempstr.Split(",".ToCharArray());
                        string basisvalue = Request["mt_" + temparr[1]];
                        if(basisvalue!=null) {
                            basisvalue = basisvalue.Trim().Replace("'", "''");
                        }
                        string sql = "insert into tbl_interface_config(InterfaceID,ConfigType,Value,[key],remark) values (" + interfaceinfo.interfaceID + ",'2','" + basisvalue + "','" + temparr[1] + "','" + temparr[0] + "')";
                        DbHelperSQL.ExecuteSql(sql);
                    }
                }
            }
            //更新通道的时间标记
            {
                // DateTime.Now is turned into text by string concatenation, so its format follows
                // the server's current culture.
                string sql = "update tbl_interface set updatetime='" + DateTime.Now + "' where interfaceid='" +
                             interfaceinfo.interfaceID + "'";
                DbHelperSQL.ExecuteSql(sql);
            }

            //更新所有关联用户的彩信权限
            {
                // The value written is the posted ismms, which is 0 when that field was absent
                // from the form.
                string sql = "update tbl_userinterface set ismms='" + interfaceinfo.ismms + "' where interfaceid='" +
                             interfaceinfo.interfaceID + "'";
                DbHelperSQL.ExecuteSql(sql);
            }

            {
                // Logs the client IP and the current user; Response.End then stops the request, so
                // Page_Load does not go on to rebuild the form.
                Model.Log modellog = new Model.Log();
                modellog.ip = Utils.GetIp();
                modellog.content = "编辑通道成功";
                modellog.userid = u.userid;
                new LogBLL().Add(modellog);

                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('编辑通道成功！');location='interface.aspx'</script>");
                Response.End();

            }
        }
        else
        {
            #region 日志
            {
                // The failure path logs and alerts the same way and also sends the user back to
                // interface.aspx.
                Model.Log modellog = new Model.Log();
                modellog.ip = Utils.GetIp();
                modellog.content = "编辑通道失败";
                modellog.userid = u.userid;
                new LogBLL().Add(modellog);

                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('编辑通道失败！');location='interface.aspx'</script>");
                Response.End();
            }
            #endregion
        }
    }

    /// <summary>
    /// Set in Page_Load from PubConstant.Url through GetUrlDomainName.
    /// </summary>
    public string ClientPath { get; set; }

    public string GetUrlDomainName(string url)
    {
        string realHost = "";
        string pattern = "http://(?<domain>[^/|?|:]*)";
        Regex rgx = new Regex(pattern, RegexOptions.IgnoreCase);
        Match matchesIpAddresses = rgx.Match(url);
        realHost = "http://" + matchesIpAddresses.Groups["domain"].Value;
        return realHost;
    }
    /// <summary>
    /// Session flags copied as strings in Page_Load.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    /// <summary>
    /// Stops the edit before any write when a LISTENURL field's port is a key in the dictionary
    /// from StringHelper.getlisportdic(). It walks the basicname, moname and mtname entries of the
    /// posted template, using the same bc_, mo_ and mt_ field names as update(). On the first
    /// blocked port it writes an alert script pointing back to interface.aspx and ends the
    /// response.
    /// </summary>
    public void valiport()
    {
        string templatestr = Request["template"];
        if (string.IsNullOrEmpty(templatestr))
        {
            templatestr = "0";
        }
        //获得禁用端口
         Dictionary<string, string> portdic = StringHelper.getlisportdic();
        Template template = new BLL.TemplateBLL().GetModel(int.Parse(templatestr));
        if (!string.IsNullOrEmpty(template.basicname))
        {
            string basicstr = template.basicname;
            string[] basicarr = basicstr.Split("|".ToCharArray());
            if (basicarr != null && basicarr.Length > 0)
            {
                foreach (string tempstr in basicarr)
                {
                    string[] temparr = tempstr.Split(",".ToCharArray());
                    string basisvalue = Request["bc_" + temparr[1]];
                    if (temparr != null && temparr.Length > 0 && temparr[1].Equals("LISTENURL"))
                    {
                        string[] valuearr = basisvalue.Split(":".ToCharArray());
                        if (valuearr != null && valuearr.Length == 3)
                        {
                            string[] valuepost = valuearr[2].Split("/".ToCharArray());
                            if (valuepost != null && valuepost.Length > 0 && portdic.ContainsKey(valuepost[0]))
                            {
                                StringBuilder strb = new StringBuilder();
                                strb.Append("<script language='javascript' defer>");
                                  strb.AppendFormat("alert('{0}');", "编辑通道失败，" + valuepost[0] + "端口已经被占用");
                                strb.Append("location='interface.aspx';");
                                strb.Append("</script>");
                                Response.Write(strb.ToString());
                                Response.End();
                                // Once one port is rejected, the remaining entries and sections
                                // are not checked.
                                return;
                            }
                        }
                    }
                }
            }
        }
        // Same port check for moname entries read from mo_ fields.
        if (!string.IsNullOrEmpty(template.moname))
        {
            string mostr = template.moname;
            string[] moarr = mostr.Split("|".ToCharArray());
            if (moarr != null && moarr.Length > 0)
            {
                foreach (string tempstr in moarr)
                {
                    string[] temparr = tempstr.Split(",".ToCharArray());
                    string basisvalue = Request["mo_" + temparr[1]];
                    if (temparr != null && temparr.Length > 0 && temparr[1].Equals("LISTENURL"))
                    {
                        string[] valuearr = basisvalue.Split(":".ToCharArray());
                        if (valuearr != null && valuearr.Length == 3)
                        {
                            string[] valuepost = valuearr[2].Split("/".ToCharArray());
                            if (valuepost != null && valuepost.Length > 0 && portdic.ContainsKey(valuepost[0]))
                            {
                                StringBuilder strb = new StringBuilder();
                                strb.Append("<script language='javascript' defer>");
                                strb.AppendFormat("alert('{0}');", "编辑通道失败，" + valuepost[0] + "端口已经被占用");
                                strb.Append("location='interface.aspx';");
                                strb.Append("</script>");
                                Response.Write(strb.ToString());
                                Response.End();
                                return;
                            }
                        }
                    }
                }
            }
        }
        // Same port check for mtname entries read from mt_ fields.
        if (!string.IsNullOrEmpty(template.mtname))
        {
            string mtstr = template.mtname;
            string[] mtarr = mtstr.Split("|".ToCharArray());
            if (mtarr != null && mtarr.Length > 0)
            {
                foreach (string tempstr in mtarr)
                {
                    string[] temparr = tempstr.Split(",".ToCharArray());
                    string basisvalue = Request["mt_" + temparr[1]];
                    if (temparr != null && temparr.Length > 0 && temparr[1].Equals("LISTENURL"))
                    {
                        string[] valuearr = basisvalue.Split(":".ToCharArray());
                        if (valuearr != null && valuearr.Length == 3)
                        {
                            string[] valuepost = valuearr[2].Split("/".ToCharArray());
                            if (valuepost != null && valuepost.Length > 0 && portdic.ContainsKey(valuepost[0]))
                            {
                                StringBuilder strb = new StringBuilder();
                                strb.Append("<script language='javascript' defer>");
                                strb.AppendFormat("alert('{0}');", "编辑通道失败，" + valuepost[0] + "端口已经被占用");
                                strb.Append("location='interface.aspx';");
                                strb.Append("</script>");
                                Response.Write(strb.ToString());
                                Response.End();
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Loaded in Page_Load from interfaceid; getUserList reads manageuserid from it. update() does
    /// not touch this property and builds its own local model instead.
    /// </summary>
    public Interface interfaceinfo
    {
        get { return _interface; }
        set { _interface = value; }
    }


    /// <summary>
    /// HTML table of bc_ inputs built in Page_Load; null when there are no type-4 rows or the
    /// request was redirected.
    /// </summary>
    public string showhtml
    {
        get { return _showhtml; }
        set { _showhtml = value; }
    }

    /// <summary>
    /// Remark of the interface's stored template, set in Page_Load.
    /// </summary>
    public string templateRemark
    {
        get { return _templateRemark; }
        set { _templateRemark = value; }
    }

    /// <summary>
    /// Name of the interface's stored template, set in Page_Load.
    /// </summary>
    public string templateName
    {
        get { return _templateName; }
        set { _templateName = value; }
    }
}
