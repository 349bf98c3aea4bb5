/*
 * Runs an admin page that loads one registration template (Model.reg) through BLL.RegBLL and, when
 * asked, overwrites it from request fields. Page_Load checks every non-postback request for a
 * session user and a permission code. It then stores the user in u and the template in reginfo,
 * and calls edit when action is edit. edit builds a fresh Model.reg from the request, filling gaps
 * with fixed values and defaults, saves it, logs the outcome and replies with a script alert and
 * redirect. getInterfaceGroup, getUser and getParentUser build dropdown markup from database lists
 * and mark the passed value as selected; getInterfaceGroup reads u, so it needs Page_Load to have
 * run first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Unqualified calls to checkright and getConfigInfo resolve through Common.Base. Implementing
/// IRequiresSessionState gives the handler read and write access to Session, which Page_Load needs
/// to find the logged-in user.
/// </summary>
public class _regmodel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
        #region 属性
        /// <summary>
        /// Logged-in user copied from Session["userinfo"] in Page_Load; edit and getInterfaceGroup
        /// dereference it, so it is null until that assignment has run.
        /// </summary>
        private Model.user _user;
        public Model.user u
        {
            get { return _user; }
            set { _user = value; }
        }
        /// <summary>
        /// Template loaded by RegBLL.GetModel in Page_Load; no method in this class reads it back
        /// after loading.
        /// </summary>
        private Model.reg _reginfo;
        public Model.reg reginfo
        {
            get { return _reginfo; }
            set { _reginfo = value; }
        }
        #endregion
        /// <summary>
        /// Casts the request's profile to DefaultProfile; an InvalidCastException follows if the
        /// configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Casts the running application object to the page's global.asax class, with the same cast
        /// rule as Profile.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below, including the save path, runs only when the request is not a
            // postback; a postback does nothing in this handler.
            if (!IsPostBack)
            {
                object userinfo = Session["userinfo"];   //获取当前会话状态中是否有用户
                if (userinfo == null) //判断用户是否已登陆
                {
                    // Server.Transfer hands the request to session.aspx and ends this response, so
                    // nothing below runs for a visitor without a session user.
                    Server.Transfer("session.aspx"); //返回到登陆页
                    Response.End();
                }
                //判断访问权限
                if (!checkright(651))
                {
                    // When checkright(651) fails, the page writes an alert and a script redirect
                    // to Default.aspx, and Response.End stops it before any data is loaded or
                    // saved.
                    StringBuilder str1 = new StringBuilder();
                    str1.Append("<script language='javascript' defer>");
                    str1.AppendFormat("alert('{0}');", "无访问权限");
                    str1.AppendFormat("location.href='{0}'", "Default.aspx");
                    str1.Append("</script>");
                    Response.Write(str1.ToString());
                    Response.End();
                }
                // Called only after both access checks have passed and before any request field is
                // read by edit.
                Common.DataSecurity.ProcessRequest();
                u = (Model.user)userinfo; //把用户信息赋值给u
                reginfo = new BLL.RegBLL().GetModel(); //获取注册模板
                // Request[] searches the query string, form, cookies and server variables, so
                // action=edit may arrive by GET or POST.
                string action = Request["action"]; //获取前台传来的信息
                // The comparison is case-sensitive: "Edit" or "EDIT" does not trigger a save.
                if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
                {
                    edit();
                }
            }
        }
        /// <summary>
        /// 通道组
        /// </summary>
        /// <param name="inerfaceGroupId"></param>
        /// <param name="IsMms"></param>
        /// <returns></returns>
        public string getInterfaceGroup(int inerfaceGroupId, int IsMms)
        {
            // Returns a whole select element, for SMS groups when IsMms is 0 and for MMS groups
            // for any other value. Its names interfaceGroupId and interfaceMMSGroupId are the keys
            // edit reads, and the empty prompt value makes edit store 0.
            BLL.InterfaceGroupBLL bll = new BLL.InterfaceGroupBLL();
            string html = "";
            string strWhere = " IsMms=" + IsMms + "";
            Model.config configinfo = getConfigInfo();
            // Non-admin users see only the groups listed for them in tbl_right, and only when a
            // config exists and setuseagents is 1; the admin user, or a null config, sees every
            // group of the requested kind.
            if (u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configinfo != null && configinfo.setuseagents == 1)
            {
                strWhere += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
            }
            List<Model.InterfaceGroup> list = bll.GetModelList(strWhere);
            // A null or empty list yields a select holding just the prompt option with an empty
            // value.
            if (list == null || list.Count == 0)
            {
                if (IsMms == 0)
                {
                    html += "<select name='interfaceGroupId'><option value=''>--请先配置通道组--</option></select>";
                }
                else
                {
                    html += "<select name='interfaceMMSGroupId'><option value=''>--请先配置通道组--</option></select>";
                }
            }
            else
            {
                if (IsMms == 0)
                {
                    html += "<select name='interfaceGroupId'><option value=''>--请选择--</option>";
                }
                else
                {
                    html += "<select name='interfaceMMSGroupId'><option value=''>--请选择--</option>";
                }
                foreach (var l in list)
                {
                    bool selected = false;
                    // Example: inerfaceGroupId 3 marks the option whose interfaceGroupID is 3 as
                    // selected; 0 or an id not in the list leaves the empty prompt as the shown
                    // choice.
                    if (l.interfaceGroupID == inerfaceGroupId)
                    {
                        selected = true;
                    }
                    if (selected)
                    {
                        // Group names are HTML-encoded; the id is an int and is written as is.
                        html += "<option selected='selected' value='" + l.interfaceGroupID + "'>" + HttpUtility.HtmlEncode(l.interfaceGroupName) + "</option>";
                    }
                    else
                    {
                        html += "<option value='" + l.interfaceGroupID + "'>" + HttpUtility.HtmlEncode(l.interfaceGroupName) + "</option>";
                    }

                }
                html += "</select>";
            }
            return html;
        }
        //修改
        public void edit()
        {
            //获取信息
            Model.reg regmodel = new Model.reg();
            // Builds a new Model.reg rather than changing reginfo, so every field Update writes
            // comes from this request or from the fixed values here. Fields read with a bare
            // int.Parse are required: a missing key throws ArgumentNullException and non-numeric
            // text throws FormatException, which ends the request before Update runs.
            regmodel.isopen = int.Parse(Request["isopen"]);
            // useip, mmspoint, isalarm and isuse are set to fixed values (0, 0, 0 and 1) whatever
            // the form sends.
            regmodel.useip = 0;
            regmodel.usephone = int.Parse(Request["usephone"]);
            // Optional numeric fields all follow this pattern: a non-empty value is parsed, and an
            // absent or empty one takes a default, such as point 0, price 6, conntectsign 3 or
            // subpackage 4000.
            if (!string.IsNullOrEmpty(Request["point"]))
            {
                regmodel.point = int.Parse(Request["point"]);
            }
            else
            {
                regmodel.point = 0;
            }
            regmodel.usertype = int.Parse(Request["usertype"]);
            // Usertype 4 ignores any posted parentuserid and uses the admin constant; every other
            // type requires a numeric parentuserid.
            if (regmodel.usertype == 4)
            {
                regmodel.parentuserid = Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
            }
            else
            {
                regmodel.parentuserid = int.Parse(Request["parentuserid"]);
            }
            regmodel.payinfo = int.Parse(Request["payinfo"]);
            regmodel.iscall = int.Parse(Request["iscall"]);
            regmodel.islongsms = int.Parse(Request["islongsms"]);
            regmodel.issub = int.Parse(Request["issub"]);
            if (!string.IsNullOrEmpty(Request["charge"]))
            {
                regmodel.charge = int.Parse(Request["charge"]);
            }
            else
            {
                regmodel.charge = 0;
            }
            regmodel.isstatus = int.Parse(Request["isstatus"]);
            regmodel.isdownload = int.Parse(Request["isdownload"]);
            if (!string.IsNullOrEmpty(Request["price"]))
            {
                regmodel.price = int.Parse(Request["price"]);
            }
            else
            {
                regmodel.price = 6;
            }
            if (!string.IsNullOrEmpty(Request["isauto"]))
            {
                regmodel.isauto = int.Parse(Request["isauto"]);
            }
            else
            {
                regmodel.isauto = 0;
            }
            // deduct stays 0 when empty or rejected by DataValidate.IsNumber; otherwise it is
            // clamped to 0..100, so "150" is stored as 100.
            int deduct = 0;
            if (!string.IsNullOrEmpty(Request["deduct"]))
            {
                if (Common.DataValidate.IsNumber(Request["deduct"]))//判断数字
                {
                    deduct = int.Parse(Request["deduct"]);
                    if (deduct > 100)
                    {
                        deduct = 100;
                    }
                    else if (deduct < 0)
                    {
                        deduct = 0;
                    }
                }
            }
            regmodel.deduct = deduct;
            regmodel.smslong = int.Parse(Request["smslong"]);
            regmodel.mmspoint = 0;
            if (!string.IsNullOrEmpty(Request["ismms"]))
            {
                regmodel.ismms = int.Parse(Request["ismms"]);
            }
            else
            {
                regmodel.ismms = 0;
            }
            regmodel.businessuserid = int.Parse(Request["businessuserid"]);
            regmodel.financialuserid = int.Parse(Request["financialuserid"]);
            regmodel.serviceuserid = int.Parse(Request["serviceuserid"]);
            regmodel.manageruserid = int.Parse(Request["manageruserid"]);
            regmodel.isaudit = int.Parse(Request["isaudit"]);
            regmodel.isalarm = 0;
            regmodel.isshowinterface = int.Parse(Request["isshowinterface"]);
            if (!string.IsNullOrEmpty(Request["isbtnfilter"]))
            {
                regmodel.isbtnfilter = int.Parse(Request["isbtnfilter"]);
            }
            else
            {
                regmodel.isbtnfilter = 1;
            }
            if (!string.IsNullOrEmpty(Request["isbtnsecfilter"]))
            {
                regmodel.isbtnsecfilter = int.Parse(Request["isbtnsecfilter"]);
            }
            else
            {
                regmodel.isbtnsecfilter = 1;
            }
            if (!string.IsNullOrEmpty(Request["isbtnsame"]))
            {
                regmodel.isbtnsame = int.Parse(Request["isbtnsame"]);
            }
            else
            {
                regmodel.isbtnsame = 1;
            }
            if (!string.IsNullOrEmpty(Request["isqueryphone"]))
            {
                regmodel.isqueryphone = int.Parse(Request["isqueryphone"]);
            }
            else
            {
                regmodel.isqueryphone = 1;
            }
            if (!string.IsNullOrEmpty(Request["isqueryvoucher"]))
            {
                regmodel.isqueryvoucher = int.Parse(Request["isqueryvoucher"]);
            }
            else
            {
                regmodel.isqueryvoucher = 1;
            }
            if (!string.IsNullOrEmpty(Request["isresource"]))
            {
                regmodel.isresource = int.Parse(Request["isresource"]);
            }
            else
            {
                regmodel.isresource = 0;
            }
            if (!string.IsNullOrEmpty(Request["isfileresource"]))
            {
                regmodel.isfileresource = int.Parse(Request["isfileresource"]);
            }
            else
            {
                regmodel.isfileresource = 0;
            }
            // mmsprice is the one decimal field, and decimal.Parse reads it with the server's
            // current culture, so the decimal separator follows that culture; the default is 15.
            if (!string.IsNullOrEmpty(Request["mmsprice"]))
            {
                regmodel.mmsprice = decimal.Parse(Request["mmsprice"]);
            }
            else
            {
                regmodel.mmsprice = 15;
            }
            if (!string.IsNullOrEmpty(Request["isordersms"]))
            {
                regmodel.isordersms = int.Parse(Request["isordersms"]);
            }
            else
            {
                regmodel.isordersms = 1;
            }
            if (!string.IsNullOrEmpty(Request["conntectsign"]))
            {
                regmodel.conntectsign = int.Parse(Request["conntectsign"]);
            }
            else
            {
                regmodel.conntectsign = 3;
            }
            if (!string.IsNullOrEmpty(Request["isrepeat"]))
            {
                regmodel.isrepeat = int.Parse(Request["isrepeat"]);
            }
            else
            {
                regmodel.isrepeat = 0;
            }
            if (!string.IsNullOrEmpty(Request["isrestore"]))
            {
                regmodel.isrestore = int.Parse(Request["isrestore"]);
            }
            else
            {
                regmodel.isrestore = 0;
            }
            if (!string.IsNullOrEmpty(Request["subpackage"]))
            {
                regmodel.subpackage = int.Parse(Request["subpackage"]);
            }
            else
            {
                regmodel.subpackage = 4000;
            }
            regmodel.isuse = 1;
            regmodel.isaccumulate = int.Parse(Request["isaccumulate"]);
            if (!string.IsNullOrEmpty(Request["accumulate"]))
            {
                regmodel.accumulate = int.Parse(Request["accumulate"]);
            }
            else
            {
                regmodel.accumulate = 50;
            }
            if (!string.IsNullOrEmpty(Request["previoustime"]))
            {
                regmodel.previoustime = int.Parse(Request["previoustime"]);
            }
            else
            {
                regmodel.previoustime = 5;
            }
            if (!string.IsNullOrEmpty(Request["auditnum"]))
            {
                regmodel.auditnum = int.Parse(Request["auditnum"]);
            }
            else
            {
                regmodel.auditnum = 50;
            }
            regmodel.isreissue = int.Parse(Request["isreissue"]);
            if (!string.IsNullOrEmpty(Request["priority"]))
            {
                regmodel.priority = int.Parse(Request["priority"]);
            }
            else
            {
                regmodel.priority = 1;
            }
            regmodel.isresend = int.Parse(Request["isresend"]);
            if (!string.IsNullOrEmpty(Request["deductstart"]))
            {
                regmodel.deductstart = int.Parse(Request["deductstart"]);
            }
            else
            {
                regmodel.deductstart = 50;
            }
            // An empty value here comes from the prompt option built by getInterfaceGroup and is
            // stored as 0, as is the MMS group below.
            if (!string.IsNullOrEmpty(Request["interfaceGroupId"]))
            {
                regmodel.interfaceGroupId = int.Parse(Request["interfaceGroupId"]);
            }
            else
            {
                regmodel.interfaceGroupId = 0;
            }
            if (!string.IsNullOrEmpty(Request["interfaceMMSGroupId"]))
            {
                regmodel.interfaceMMSGroupId = int.Parse(Request["interfaceMMSGroupId"]);
            }
            else
            {
                regmodel.interfaceMMSGroupId = 0;
            }
            // With no sendForceSign value the field keeps the initial value of the new Model.reg,
            // unlike the other optional fields, which get an explicit default.
            if (!string.IsNullOrEmpty(Request["sendForceSign"]))
            {
                regmodel.sendForceSign = int.Parse(Request["sendForceSign"]);
            }
            
            // These text fields are copied as posted and are null when the key is absent.
            regmodel.forceSign = Request["forceSign"];
            regmodel.regmsg = Request["regmsg"];
            regmodel.iscollectwhite = int.Parse(Request["iscollectwhite"]);
            // iscollectwhite 0 forces isusewhite to 0 whatever is posted; otherwise an empty
            // isusewhite also becomes 0.
            if (regmodel.iscollectwhite == 0)
            {
                regmodel.isusewhite = 0;
            }
            else
            {
                if (!string.IsNullOrEmpty(Request["isusewhite"]))
                {
                    regmodel.isusewhite = int.Parse(Request["isusewhite"]);
                }
                else
                {
                    regmodel.isusewhite = 0;
                }
            }
            if (!string.IsNullOrEmpty(Request["mobilemaxsend"]))
            {
                regmodel.mobilemaxsend = int.Parse(Request["mobilemaxsend"]);
            }
            else
            {
                regmodel.mobilemaxsend = 0;
            }
            regmodel.regvalicode = Request["regvalicode"];
            regmodel.sendusedmsg = Request["sendusedmsg"];
            regmodel.sendregsmsg = Request["sendregsmsg"];
            BLL.RegBLL regBLL = new BLL.RegBLL();
            // Update's result is treated as a count: above 0 takes the success branch, and 0 or
            // less takes the failure branch. Both branches log the client IP and user name before
            // replying.
            int Line = regBLL.Update(regmodel);  //修改信息
            if (Line > 0)
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp(); //获取客户IP
                log.content = u.realname + "编辑注册模板成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log); //日志插入
                // Success reloads this page to show the saved template; failure steps back in
                // history. In both branches Response.End stops the page after the script is
                // written.
                Response.Write("<script type='text/javascript'>alert('编辑注册模板成功');location.href='regmodel.aspx';</script>");
                Response.End();
            }
            else
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp(); //获取客户IP
                log.content = u.realname + "编辑注册模板失败";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log); //日志插入
                Response.Write("<script type='text/javascript'>alert('编辑注册模板失败');history.go(-1);</script>");
                Response.End();
            }
        }

        //获取操作员
        public string getUser(int usertype, int userid)
        {
            // Returns option elements only, with no select wrapper. It lists users of the given
            // type plus type 0, highest userid first, labelled by realname. The order by clause
            // rides inside the where text passed to UserBLL.GetList.
            string strWhere = " (usertype=" + usertype + " or usertype=0) order by userid desc"; //查询客户的账号信息
            BLL.UserBLL bll = new BLL.UserBLL();
            string html = ""; //定义字符串
            DataSet ds = bll.GetList(strWhere); //dataset信息
            // A null DataSet or one with no tables gives one empty-valued placeholder option,
            // while a table with no rows returns an empty string.
            if (ds == null || ds.Tables.Count == 0)
            {
                return "<option value=''>暂无业务员</option>";
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string uid = dr["userid"].ToString(); //获取用户ID
                // Selection compares text: userid 12 becomes "12" and matches the row whose userid
                // prints as "12".
                if ((userid + "") == uid)
                {
                    html += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
                }
                else
                {
                    html += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
                }
            }
            return html;
        }
        /// <summary>
        /// 获取租户
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public string getParentUser(int userid)
        {
            // Same shape as getUser, but lists only usertype 4 accounts and labels options with
            // the account column instead of realname; its selection and empty-result rules match
            // getUser.
            string strWhere = " usertype=4 order by userid desc";
            BLL.UserBLL bll = new BLL.UserBLL();
            string html = "";
            DataSet ds = bll.GetList(strWhere);
            if (ds == null || ds.Tables.Count == 0)
            {
                return "<option value=''>暂无客户</option>";
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string uid = dr["userid"].ToString();
                if ((userid + "") == uid)
                {
                    html += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["account"].ToString()) + "</option>";
                }
                else
                {
                    html += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["account"].ToString()) + "</option>";
                }
            }
            return html;
        }
}
