/*
 * Handles mobile-phone self-registration from form parameters and replies with XML built by
 * CreateResponseXml. Page_Load loads the shared registration settings from RegBLL and refuses
 * every request while registration or phone sign-up is off. It then dispatches on the action
 * parameter: reg_code texts a random six-digit code, reg_api either re-sends an existing account's
 * credentials or creates an account through add, and anything else gets an error reply. add copies
 * the registration defaults onto a new user, binds its channel groups, links notices through
 * addnews and inserts a default group and menu set. Every text goes out through addAlarmtask,
 * which picks a channel from the number, writes the number to a file with writePhone and queues a
 * parent task and a child task.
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
using BLL;
using System.Text;
using Model;
using Common;
using System.Collections.Generic;
using System.IO;

//注册 格式：form传参
public class reg_api : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    #region 属性
    /// <summary>
    /// Backing field for the u property.
    /// </summary>
    private Model.user _user;
    /// <summary>
    /// Profile property.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // The cast throws InvalidCastException if the running application instance is not
            // ASP.global_asax.
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    #region 方法Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // Content type and charset match the XML string returned by getCommonsXml.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        // Clearing first means each reply holds only the XML written below.
        Response.Clear();
        string returnXml = "";
        RegBLL apiBLL = new RegBLL();
        UserBLL userbll = new UserBLL();
        //mark注册信息 
        Model.reg model = apiBLL.GetModel();
        //注册不是开放否
        if (model.isopen == 0 || model.usephone == 0)
        {
            // Either flag at 0 closes every action, reg_code included, before the action parameter
            // is read.
            returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                , "暂未开放注册！请联系管理员");
            Response.Write(returnXml);
            // Response.End ends the request by throwing ThreadAbortException, so the code below
            // runs only when this check passes; the same holds for every later Response.End.
            Response.End();
        }

        // A missing or unrecognised action skips every branch and reaches the generic error at the
        // end.
        string action = Request["action"];
        #region  action=reg_api
        if (!string.IsNullOrEmpty(action) && action.Equals("reg_api"))
        {
            string reg_mobile = Request["reg_mobile"];          //手机
            string reg_valicode = Request["reg_valicode"];      //校验码
            // IsMobile is called only for a non-empty value, because the OR short-circuits.
            if (string.IsNullOrEmpty(reg_mobile) || !DataValidate.IsMobile(reg_mobile))
            {
                returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                    , "手机号码错误！请检查");
                Response.Write(returnXml);
                Response.End();
            }
            // The code is compared with the single regvalicode value in the registration settings,
            // not with anything issued per number by reg_code; an empty or missing code is
            // rejected before the comparison.
            if (string.IsNullOrEmpty(reg_valicode) || reg_valicode != model.regvalicode)
            {
                returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                    , "校验内容错误！请检查");
                Response.Write(returnXml);
                Response.End();
            }
            //检测手机是否存在，存在直接发帐号密码
            Model.user user = userbll.GetTestModelForMobile(reg_mobile);
            bool result = false;
            // A match with a positive userid counts as an existing account. It is not created
            // again, and its stored account and password are sent back through the sendusedmsg
            // template.
            if (user != null && user.userid > 0)
            {
                // Checked first because Replace on a null template would throw.
                if (string.IsNullOrEmpty(model.sendusedmsg))
                {
                    returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                        , "发送信息内容为空！请检查");
                    Response.Write(returnXml);
                    Response.End();
                }

                // Placeholders are replaced literally; e.g. template 'acct {account} pwd
                // {password}' with account 13800000000 and password 123456 gives 'acct 13800000000
                // pwd 123456'.
                string contentl = model.sendusedmsg.Replace("{account}", user.account).Replace("{password}", user.password);

                result = addAlarmtask(reg_mobile, "注册发送帐号密码", contentl);
                // True here means a task was queued, not that the text was delivered.
                if (result)
                {
                    returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_10
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_SUCCESS
                        , "该手机号码已经存在！帐号密码已经发送到手机，请查收");

                }
                else
                {
                    returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                        , "该手机号码已经存在！但短信发送失败，请检查");
                }
                Response.Write(returnXml);
                Response.End();
            }

            // Reached only for a number with no account. add returns null when UserBLL.Add reports
            // -1, and that leads to the failure reply.
            user = add(reg_mobile);
            if (user != null)
            {
                //返回帐号密码
                string accountMessage = model.sendregsmsg.Replace("{account}", user.account).Replace("{password}", user.password);
                // A new account's credentials use the sendregsmsg template rather than
                // sendusedmsg.
                result = addAlarmtask(reg_mobile, "注册发送帐号密码", accountMessage);
                if (result)
                {
                    returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_10
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_SUCCESS
                        , "该手机号码已经注册成功！帐号密码已经发送到手机，请查收");

                }
                else
                {
                    returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                        , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                        , "该手机号码已经注册！但短信发送失败，请检查");
                }
            }
            else
            {
                returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                  , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                  , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                  , "该手机号码注册失败！请检查");
            }
            // Written once for whichever of the three new-account outcomes was chosen; the return
            // keeps the later action checks from running.
            Response.Write(returnXml);
            Response.End();
            return;
        }
        #endregion

        #region action=reg_src
        // reg_src returns at once, leaving the cleared response empty.
        if (!string.IsNullOrEmpty(action) && action.Equals("reg_src"))
        {
            return;
        }
        #endregion
        #region action = reg_code 取验证码
        if (!string.IsNullOrEmpty(action) && action.Equals("reg_code"))
        {
            string reg_mobile = Request["reg_mobile"];          //手机
            string reg_valicode = Request["reg_valicode"];      //校验码
            if (string.IsNullOrEmpty(reg_mobile) || !DataValidate.IsMobile(reg_mobile))
            {
                returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                    , "手机号码错误！，请检查");
                Response.Write(returnXml);
                Response.End();
            }
            // Unlike reg_api, this action refuses numbers that already have an account.
            if (userbll.isExistsMobile(reg_mobile))
            {
                returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                    , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                    , "该手机号码已经被使用！");
                Response.Write(returnXml);
                Response.End();
            }


            int iCode;
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buf = new byte[4];
                rng.GetBytes(buf);
                // Modulo 899999 gives 0 to 899998, so the code always has six digits, from 100000
                // to 999998; e.g. a random value of 1000000 leaves 100001 and yields 200001.
                iCode = 100000 + (int)(BitConverter.ToUInt32(buf, 0) % 899999u);
            }
            // The code replaces {code} in the regmsg template. The result of addAlarmtask is not
            // checked and no XML is written, so the response body stays empty.
            string content = model.regmsg;
            content = content.Replace("{code}", iCode.ToString());
            addAlarmtask(reg_mobile, "注册", content);
            return;
        }
        #endregion
        // Generic failure reply for an empty or unknown action.
        returnXml = BLL.CreateResponseXml.getCommonsXml(CommonsParamatersHelper.RETURN_REG_CODE_101
                , CommonsParamatersHelper.RETURN_COMMON_CODE_20
                , CommonsParamatersHelper.RETURN_COMMON_CODE_FAILED
                , "操作错误！请检查信息");
        Response.Write(returnXml);
        Response.End();

    }
    #endregion
    #region 短信发送
    /// <summary>
    /// Creates or overwrites a file under PubConstant.Path plus clientsite\sendfile, named by
    /// Common.Utils.GetSaveFilePath from the given number, and writes the phones text into it. Only
    /// the file name is returned; addAlarmtask turns it into both a URL and a disk path.
    /// </summary>
    private static string writePhone(string phones, int rondom)
    {
        string spath = PubConstant.Path + "clientsite\\sendfile\\";
        string fileName = Common.Utils.GetSaveFilePath(rondom);
        Console.WriteLine(fileName + ":" + rondom);
        FileStream fs = new FileStream(spath + fileName, FileMode.Create);

        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        // Closing the writer flushes the text before the underlying stream is closed.
        sw.Close();
        fs.Close();

        return fileName;
    }
    //添加任务
    private bool addAlarmtask(string mobile, string taskname, string content)
    {
        // Type 1 is kept when none of the pattern groups below matches the number.
        int interfaceType = 1;
        #region 通道选择
        // The groups are tried in the order 3, 2, 4, so a number that matches patterns in more
        // than one group takes the type of the first group it matches.
        if (System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt3)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt5)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt1)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt4)
                || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt7))
        {
            interfaceType = 3;
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd3)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd5)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd8)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd9)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd7)
                || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyds))
        {
            interfaceType = 2;
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm1)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm2)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm3)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm4)
            || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm7)
                || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxlt1))
        {
            interfaceType = 4;
        }
        #endregion
        //验证码通道通道
        int interfaceid = 0;
        BLL.InterfaceBLL interfacebll = new InterfaceBLL();
        // The filter is passed as a where-style text fragment; e.g. a number matching only the
        // second group asks for ' interfacetype=2 '.
        interfaceid = interfacebll.getRegModeInterface(" interfacetype=" + interfaceType + " ");
        // If no interface exists for the chosen type, the lookup falls back to type 1.
        if (interfaceid == 0)
        {
            interfaceid = interfacebll.getRegModeInterface(" interfacetype=1 ");
        }
        if (interfaceid == 0)
        {
            // False is returned only when neither lookup finds an interface, before any file or
            // task is written.
            return false;
        }
        // Trimmed before writePhone so the file holds the bare number; the pattern checks above
        // used the untrimmed value.
        mobile = mobile.Trim();
        //写文件
        string path = writePhone(mobile, 100102);

        TaskBLL taskbll = new TaskBLL();
        parenttask taskpmodel = new parenttask();
        taskpmodel.taskName = taskname;
        // The same file name is stored twice: filepath as a URL under PubConstant.WwwneUrl and
        // fileurl as the disk path writePhone wrote to.
        taskpmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + path;
        taskpmodel.userid = 10;
        taskpmodel.msgContent = content;
        taskpmodel.msgCount = 1;
        taskpmodel.num = 1;
        DateTime date = DateTime.Now;
        string senddate = date.ToString();
        taskpmodel.startTime = senddate;
        taskpmodel.issend = 0;
        taskpmodel.isaudit = 2;
        taskpmodel.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + path;
        taskpmodel.isread = 2;
        taskpmodel.iscall = 0;

        // The parent id returned here links the child task below and keys the later update.
        int taskpid = taskbll.AddParent(taskpmodel);

        Model.task taskmodel = new Model.task();
        // Only the child task carries the chosen channel, through interfaceid.
        taskmodel.interfaceID = interfaceid;
        taskmodel.taskName = taskname;
        taskmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + path;
        taskmodel.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + path;
        taskmodel.msgContent = content;
        taskmodel.msgCount = 1;
        taskmodel.userid = 10;
        taskmodel.priority = 2;
        taskmodel.parenttaskid = taskpid;
        taskmodel.status = 0;
        taskbll.Add(taskmodel);
        //改变对接任务 
        string sqlupdate = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + taskpid;
        // Runs after both inserts and updates the parent row by taskpid. The method then returns
        // true without checking the results of AddParent, Add or this update.
        taskbll.executeSql(sqlupdate);
        return true;

    }
    #endregion

    #region 得到实体
    /// <summary>
    /// 得到实体
    /// </summary>
    public Model.user u
    {
        // Plain get and set over _user.
        get { return _user; }
        set { _user = value; }

    }
    #endregion 
    #region 注册帐号
    /// <summary>
    /// 注册帐号
    /// </summary>
    /// <param name="reg_mobile"></param>
    /// <returns></returns>
    public user add(string reg_mobile)
    {
        Model.user model = new Model.user();
        // The number is used as the account, mobile, realname and company.
        model.account = reg_mobile;
        using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] buf = new byte[4];
            rng.GetBytes(buf);
            // The password uses the same six-digit range, 100000 to 999998, as the reg_code code.
            model.password = (100000 + (int)(BitConverter.ToUInt32(buf, 0) % 899999u)).ToString();
        }
        model.realname = reg_mobile;
        model.company = reg_mobile;
        model.mobile = reg_mobile;
        model.qq = "";
        model.email = "";


        #region 注册参数
        // add loads the registration settings itself instead of taking them from Page_Load; every
        // per-user default below is copied from them.
        RegBLL bllreg = new RegBLL();
        Model.reg revalue = bllreg.GetModel();
        model.iscall = revalue.iscall.ToString();
        model.manager = "注册用户";
        model.address = "";
        model.price = (decimal)revalue.price;
        model.issub = revalue.issub;
        model.islongsms = revalue.islongsms;
        model.isdownload = revalue.isdownload;
        model.smslong = revalue.smslong;
        model.parentuserid = revalue.parentuserid;
        model.isstatus = revalue.isstatus;
        model.charge = revalue.charge;
        model.isrestore = revalue.isrestore;
        model.payinfo = revalue.payinfo;
        model.deduct = revalue.deduct;
        model.usertype = revalue.usertype;
        model.point = revalue.point;
        model.isusedpoint = 0;
        // A new user starts with the whole point allowance unused: remainpoint equals point and
        // isusedpoint is 0.
        model.remainpoint = revalue.point;
        model.ismms = revalue.ismms;
        model.businessuserid = revalue.businessuserid;
        model.financialuserid = revalue.financialuserid;
        model.serviceuserid = revalue.serviceuserid;
        model.manageruserid = revalue.manageruserid;
        model.deductstart = revalue.deductstart;
        model.iscollectwhite = revalue.iscollectwhite;
        model.isusewhite = revalue.isusewhite;
        model.isresend = revalue.isresend;
        model.isaudit = revalue.isaudit;
        model.isalarm = revalue.isalarm;
        model.isshowinterface = revalue.isshowinterface;
        model.isaccumulate = revalue.isaccumulate;
        model.accumulate = revalue.accumulate;
        model.previoustime = revalue.previoustime;
        model.isreissue = revalue.isreissue;
        model.subpackage = revalue.subpackage;
        model.auditnum = revalue.auditnum;
        model.sendForceSign = revalue.sendForceSign;
        model.forceSign = revalue.forceSign;
        model.interfaceGroupId = revalue.interfaceGroupId;
        model.interfaceMMSGroupId = revalue.interfaceMMSGroupId;
        // Set to 1 for every account created here.
        model.isreguser = 1;
        model.isbtnfilter = revalue.isbtnfilter;
        model.isbtnsecfilter = revalue.isbtnsecfilter;
        model.isbtnsame = revalue.isbtnsame;
        model.isqueryphone = revalue.isqueryphone;
        model.isqueryvoucher = revalue.isqueryvoucher;
        model.isfileresource = revalue.isfileresource;
        model.isresource = revalue.isresource;
        model.isordersms = revalue.isordersms;
        model.isrepeat = revalue.isrepeat;
        model.mobilemaxsend = revalue.mobilemaxsend;

        #endregion
        UserBLL bll = new UserBLL();
        int userid = bll.Add(model);
        // -1 is the only failure value checked. On it, no channels, notices, group or menus are
        // added and null is returned.
        if (userid == -1)
        {
            return null;
        }
        #region 绑定通道组 循环绑定
        
        #region 短信通道组

        // A group id of 0 skips binding. Otherwise every interface in the group is bound to the
        // user with AddInterface, which takes both ids as strings.
        if (model.interfaceGroupId != 0)//绑定短信通道组
        {
            InterfaceGroupBLL ibll = new InterfaceGroupBLL();
            List<Model.InterfaceRelation> relationlist = ibll.GetRelationModelList(model.interfaceGroupId);
            if (relationlist != null && relationlist.Count > 0)
            {
                foreach (Model.InterfaceRelation value in relationlist)
                {
                    bll.AddInterface(userid + "", value.interfaceID + "");
                }
            }
        }
        #endregion
        #region 彩信通道组

        // The MMS group is bound with the same AddInterface calls, so interfaces from both groups
        // end up on the same user.
        if (model.interfaceMMSGroupId != 0)//绑定彩信通道组
        {
            InterfaceGroupBLL ibll = new InterfaceGroupBLL();
            List<Model.InterfaceRelation> relationlist = ibll.GetRelationModelList(model.interfaceMMSGroupId);
            if (relationlist != null && relationlist.Count > 0)
            {
                foreach (Model.InterfaceRelation value in relationlist)
                {
                    bll.AddInterface(userid + "", value.interfaceID + "");
                }
            }
        }
        #endregion
        #endregion
        #region 通知 功能介绍
        //跟随存储过程经常出问题 所以留到外面来
        addnews(userid);
        #endregion
        #region 添加默认组别，菜单

        //添加默认组别

        StringBuilder strSql = new StringBuilder();
        // Inserts one default group row for the new user with fixed values. userid is an int, so
        // it is appended straight into the SQL text.
        strSql.Append("insert into tbl_group ");
        strSql.Append("(groupname, userid, groupgreet, codees, parentscodees, levels) ");
        strSql.Append("values ");
        strSql.Append("('不归属组', ");
        strSql.Append(userid).Append(", ");
        strSql.Append("'', -2, 0, 1)");
        DbHelperSQL.ExecuteSql(strSql.ToString());


        //添加默认菜单

        strSql = new StringBuilder();
        // Copies every menu in tbl_menu_client except ids 905 and 906 to the new user in a single
        // insert-select.
        strSql.Append("insert into tbl_usermenu_client ");
        strSql.Append("(menuid, userid) ");
        strSql.Append("select menuid, ").Append(userid).Append(" ");
        strSql.Append("from tbl_menu_client ");
        strSql.Append("where menuid not in (905, 906) ");
        DbHelperSQL.ExecuteSql(strSql.ToString());

        #endregion
        // Reloads the saved user by id, so the caller gets the stored account and password for the
        // SMS template.
        model = bll.GetModel(userid);
        return model;
    }
    #endregion
    #region 通知
    /// <summary>
    /// Links the new user to notices whose optuserid is a user with usertype 0, 1, 2, 3 or 6, or is
    /// the new user. One newsRelation with isact 1 is added per notice; an empty or null list adds
    /// nothing.
    /// </summary>
    public void addnews(int userid)
    {
        NewsBLL billl = new NewsBLL();
        string strWhere = "  optuserid in(select userid from tbl_user where usertype in(0,1,2,3,6)) or optuserid=" + userid;
        List<Model.news> newslist = billl.GetModelList(strWhere);
        if (newslist != null && newslist.Count > 0)
        {
            // A single relation object is reused: newid and optuserid are overwritten before each
            // Add, while userid and isact stay fixed.
            Model.newsRelation relationModel = new newsRelation();
            relationModel.isact = 1;    //未回复
            relationModel.userid = userid;
            NewsRelationBLL nBLL = new NewsRelationBLL();
            foreach (Model.news newvalue in newslist)
            {
                relationModel.newid = newvalue.newid;
                relationModel.optuserid = newvalue.optuserid;
                nBLL.Add(relationModel);
            }
        }
    }
    /// <summary>
    /// 把news集合转换成书签
    /// </summary>
    /// <param name="news"></param>
    /// <returns></returns>
    public Dictionary<string, string> getnewDic(List<Model.news> news)
    {
        // Returns an empty dictionary for a null or empty list.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        if (news != null && news.Count > 0)
        {
            string innerKey = "";
            foreach (Model.news value in news)
            {
                // The key joins title, content and a trailing 0 with '='; e.g. title A and content
                // B give 'A=B=0', mapped to the notice's optuserid as text.
                innerKey = value.title + "=" + value.content + "=0";
                // When two notices produce the same key, the first notice's optuserid is kept.
                if (!dic.ContainsKey(innerKey))
                {
                    dic[innerKey] = value.optuserid + "";
                }
            }
        }
        return dic;
    }
    #endregion
    /// <summary>
    /// JS输入
    /// </summary>
    /// <param name="jsContent">jsContent</param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string with no arguments, so a literal brace in it must be
        // doubled, or AppendFormat throws FormatException.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Ends the request, so nothing after a WriteJs call runs.
        Response.End();
    }
}
