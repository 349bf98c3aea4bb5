/*
 * Handles a point-to-point SMS submission from a logged-in user. Page_Load copies request values
 * into the page fields and calls doUpload. doUpload reads an uploaded file of tab-separated number
 * and message rows, counts billable segments with mobilecount and checks a prepaid balance. It
 * then calls addparenttask, which writes the file contents to the send folder through writePhone,
 * decides whether the task needs audit, stores the parent task and records a negative voucher. The
 * user object lives in Session["userinfo"] and is reloaded after the charge, and addAlarmtask
 * separately splits configured alarm numbers into three regex groups and queues one task per
 * group.
 */
using System;

using System.IO;
using System.Data.SqlClient;

using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;


using Common;
using BLL;
using Model;
using System.Collections.Generic;

public partial class p2psubmit2sms : Common.Base
{
    public string action = "";
    public string taskName = "";
    public string startTime = "";///定时发送时间
    public string msgcontent = "";
    public string mobilenumber = "";///手动添加的号码
    public string countnumber = "";///手动添加的匹配数量
    public string telephonenumber = "";//电话添加的匹配数量
    /// <summary>
    /// Copied from the request in Page_Load; it keeps its default "0" when the key is absent.
    /// </summary>
    public string checkcontent = "0";// 内容检查，1未检查、2、检查成功3、检查失败、4、审核发送队列成功、5、审核失败、6、逐条发送
    public string sms = "";///短信内容模板
    public string iscall = "0";///是否需要下行短信，2表示接收回复短信文件提取码，1表示需要下行短信
    public string useUserSign = "";//1表示在短息内容前加入自己的签名

    /// <summary>
    /// The session user, set in Page_Load before doUpload runs; doUpload reads its balance, smslong
    /// and payinfo from this object.
    /// </summary>
    public Model.user u;

    ///是否定时发送 0,立即发送,1定时发送
    public int isbad = 0;
    /// <summary>
    /// Name of the uploaded file that CommonsHelper.readFileContentsPhoneP2PTemps reads; it is
    /// reset to "" on every load so an absent key falls into the empty-content error.
    /// </summary>
    public string uploadsfilesnames;
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        

        // Without a session user the request is handed to the session page and Response.End stops
        // it, so nothing below runs without a user.
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Runs before any request value is copied into the page fields.
        Common.DataSecurity.ProcessRequest();
        
        u = (Model.user)Session["userinfo"];
        // Each request key is copied only when present, so a missing key leaves the field default
        // set in its declaration.
        if (Request["taskName"] != null)
        {
            taskName = Request["taskName"];
        }
        if (Request["startTime"] != null)
        {
            startTime = Request["startTime"];
        }
        if (Request["msgcontent"] != null)
        {
            msgcontent = Request["msgcontent"];
        }
        if (Request["iscall"] != null)
        {
            iscall = Request["iscall"];
        }
        if (Request["mobilenumber"] != null)
        {
            mobilenumber = Request["mobilenumber"];
        }
        if (Request["countnumber"] != null)
        {
            countnumber = Request["countnumber"];
        }
        if (Request["telephonenumber"] != null)
        {
            telephonenumber = Request["telephonenumber"];
        }
        if (Request["checkcontent"] != null)
        {
            checkcontent = Request["checkcontent"];
        }
        uploadsfilesnames = "";
        if (Request["uploadsfilesnames"] != null)
        {
            uploadsfilesnames = Request["uploadsfilesnames"];
        }
        // All processing happens in doUpload; Page_Load has no other output.
        doUpload();

    }
    /// <summary>
    /// 上传文件
    /// </summary>
    protected void doUpload()
    {
        string content = "";

        // Both an empty file name and an empty file end the request with the same message before
        // any counting or charging.
        if (string.IsNullOrEmpty(uploadsfilesnames))
        {
            Response.Write("短信内容不能为空！");
            Response.End();
        }
        else
        {
            content = CommonsHelper.readFileContentsPhoneP2PTemps(uploadsfilesnames);
        }
        if (content == "")
        {
            Response.Write("短信内容不能为空！");
            Response.End();
        }

        // The whole file, numbers and message text together, must pass checkSqlStr or the request
        // ends before any task is written.
        if (!DataSecurity.checkSqlStr(content))
        {
            Response.Write("发送内容包含sql注入字符");
            Response.End();
        }



        string tempContent = content;
        string[] allrows;
        // Splitting on the CR and LF characters separately with RemoveEmptyEntries accepts CRLF,
        // LF or CR line ends and drops blank lines, so a blank line is neither a recipient nor
        // billed.
        allrows = tempContent.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        // Seeded with "phone" so every number can be appended with a leading comma; addparenttask
        // strips the seed off again.
        StringBuilder phones = new StringBuilder("phone");
        int phonelength = 0;
        int count = 0;
        

        foreach (string temp in allrows)
        {
            string[] oneRow = temp.Split("\t".ToCharArray());

            // A valid row is number, tab, message text. Rows with any other column count still
            // count as a recipient and are billed, but their number is not added to the mobiles
            // list.
            if (oneRow.Length == 2)
            {
                phones.Append(",").Append(oneRow[0]);
                phonelength++;
                // Bills this row's own text length. With smslong 70, a 150-character message gives
                // ceil(150 / 67) = 3 segments.
                count += mobilecount(oneRow[1].Length, u.smslong, 1);
            }
            else
            {
                phonelength++;
                // A malformed row is billed as a 10-character message, which is 1 segment unless
                // smslong is between 4 and 9.
                count += mobilecount(10, u.smslong, 1);
            }


        }
       


        //P2P
        if (u.payinfo == 0 && count > u.point - u.isusedpoint)
        {
            // Only prepaid accounts (payinfo 0) are stopped. With point 100, isusedpoint 40 and
            // count 61, the 61 segments exceed the 60 remaining and the request ends.
            Response.Write("账户余额不足，请充值！");
            Response.End();
        }



        try
        {
            
            int userIscall = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {
                // A non-numeric iscall on the user makes int.Parse throw, which the catch below
                // reports to the client.
                userIscall = int.Parse(u.iscall);
            }
            // Converted to "0" and passed as addparenttask's isbad argument, so the task is stored
            // with issend 0.
            int interfaceID = 0;
            string filepath = "";

            // The whole file content goes in as the text to write to disk, and the comma list of
            // numbers goes in as mobiles. count becomes the task's billed num and the voucher
            // amount.
            int result = addparenttask(phones.ToString(), content, phonelength, u, 2, Convert.ToString(interfaceID), userIscall, startTime, count, out filepath);
            if (result > 0)
            {
                // An email notice is sent only when more than 50 segments are billed.
                if (count > 50)
                {
                    Model.config configInfo1 = getConfigInfo();
                    SmtpMail.SendMail(configInfo1, u.company + ",数量：" + count, "点对点短信");
                }

                // Reloaded after the charge so the session carries the new balance.
                Model.user userInfo = new UserBLL().GetModel(u.userid);
                Session["userinfo"] = userInfo;

                Model.Log log = new Model.Log();
                log.ip = Utils.GetIp();
                log.content = "提交短信任务" + result + "成功";
                log.userid = u.userid;
                
                new LogBLL().Add(log);
                // On success the response body is just the billed segment count; every other path
                // writes a text message instead.
                Response.Write(count);

            }
            else
            {
                // Reached when AddParent returns zero or less; no voucher was written on that
                // path.
                Response.Write("程序异常，请重试或联系客服！1");
            }
        }
        catch (Exception ex)
        {
            // Message, source and full text are logged separately, then the exception itself,
            // before the message is echoed to the client.
            LogsHelper.Error("p2psubmitsms {0} # ", ex.Message);
            LogsHelper.Error("p2psubmitsms {0} # ", ex.Source);
            LogsHelper.Error("p2psubmitsms {0} # ", ex.ToString());
            LogsHelper.Error(ex);
            Response.Write("程序异常，请重试或联系客服！"+ex.Message);
            Response.End();
        }
        

        
    }
    /// <summary>
    /// 检查扩展名称是否正确
    /// </summary>
    /// <returns></returns>
    private string GetExtension(string fileName, string id)
    {
        ///获取短信内容文件扩展名称
        try
        {
            // A name without a dot gives index -1, Substring then throws, and the catch shows the
            // txt-only alert.
            int index = fileName.LastIndexOf(".");
            string extension = fileName.Substring(index, fileName.Length - index);
            extension = extension.ToLower();

            // The lower-cased extension, dot included, is looked up inside ".txt"; a miss shows an
            // alert and returns an empty string.
            if (".txt".IndexOf(extension) == -1)
            {
                WriteJs("alert('只允许上传txt类型的文件！');");
                return string.Empty;
            }

            return extension;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("p2psubmitsms {0} # ", ex.Message);
            LogsHelper.Error("p2psubmitsms {0} # ", ex.Source);
            LogsHelper.Error("p2psubmitsms {0} # ", ex.ToString());
            WriteJs("alert('上传文件必须为txt');");
            return string.Empty;
        }
    }
    /// <summary>
    /// 写入到js脚本
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string with no arguments, so any literal brace in it must
        // be doubled or AppendFormat throws.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Ends the response, so nothing after a WriteJs call runs in the same request.
        Response.End();
    }
   
    
    /// <summary>
    /// 添加短信任务记录
    /// </summary>
    /// <param name="Mobiles"></param>
    /// <param name="u"></param>
    /// <param name="number"></param>
    /// <returns></returns>
    private int addparenttask(string mobiles, string phones,int phonelength,  Model.user u, int romdom, string isbad, int iscall, string startime, int number, out string filepath)
    {
        // Writes the whole uploaded content to a new file; filepath holds only the file name here
        // and is replaced by the physical path further down.
        filepath = writePhone(phones, romdom);

        Model.parenttask parenttask = new Model.parenttask();
        parenttask.taskName = "";
        // The same file is recorded twice: this web form under WwwneUrl, and the disk path in
        // fileurl below.
        parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
        parenttask.userid = u.userid;
        // This fixed text is also the filter of the accumulation query below, so changing one
        // without the other breaks the accumulated audit count.
        parenttask.msgContent = "--点对点短信，短信内容请查看号码文件！";
        // msgCount is the number of rows, num the billed segments; one row of 150 characters gives
        // msgCount 1 and num 3 with smslong 70.
        parenttask.msgCount = phonelength;
        parenttask.num = number;
        // An isbad of "1" is stored as 2; any other value is parsed as is, so a non-numeric one
        // makes int.Parse throw.
        if (isbad=="1")
        {
            isbad = "2";
        }
        
        if (string.IsNullOrEmpty(startime))
        {
            // With no start time the current time is used, formatted by the current culture.
            startime = DateTime.Now.ToString();
        }
        parenttask.startTime = startime;
        parenttask.issend = int.Parse(isbad);
        parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;//创建日志文件和重读文件的时候的路径

        parenttask.isread = 0;
       
        parenttask.isP2p = 1;
        //控制是否能够审核发送
        Model.config configInfo = getConfigInfo();
        // Audit is needed only for users with isaudit 1 when config status is not 1. Then more
        // rows than auditnum forces audit; otherwise, with isaccumulate 1, the P2P rows of the
        // last previoustime hours plus this task's rows must not exceed accumulate.
        if (u.isaudit == 1)
        {
            if (configInfo.status == 1)
            {
                //可以发送了自动审核
                parenttask.isaudit = 1;
            }
            else
            {
                //判断是否单条需要审核，只要其中有一个需要审核，就需要审核发送，全部通过才能发送
                if (u.auditnum < phonelength)
                {
                    parenttask.isaudit = 0; //需要审核
                }
                else
                {
                    //是否累计判断
                    if (u.isaccumulate == 1)
                    {
                        // ISNULL turns an empty history into 0. Example: 900 earlier rows, 150 now
                        // and accumulate 1000 give 1050, so the task needs audit.
                        string countTemp = new TaskBLL().GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='--点对点短信，短信内容请查看号码文件！' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                        if (string.IsNullOrEmpty(countTemp))
                        {
                            countTemp = "0";
                        }
                        if ((int.Parse(countTemp) + phonelength) > u.accumulate)
                        {
                            ///启用累审，而且数量访问赞单次审核数量
                            parenttask.isaudit = 0; //需要审核
                        }
                        else
                        {
                            parenttask.isaudit = 1; //不需要审核
                        }
                    }
                    else
                    {
                        parenttask.isaudit = 1; //不需要审核
                    }
                }
            }
        }
        else
        {
            parenttask.isaudit = 1; //不需要审核
        }







        // The task's iscall is set to 1 here whatever value was passed in.
        parenttask.iscall = 1;
        // Removes the "phone" seed. "phone,A,B" becomes "A,B", and a file with no valid rows
        // leaves the bare seed, which becomes an empty string.
        mobiles = mobiles.Replace("phone,", "").Replace("phone", "");
        parenttask.mobiles = mobiles;


        // A positive result is used as the new task's ID; the voucher and session refresh happen
        // only then.
        int result = new TaskBLL().AddParent(parenttask);

        if (result > 0)
        {
            //扣费
            string strsqlInsert = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) " +
                                "values(-" + number + "," + u.userid + "," + u.userid +
                                ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint-number) + "," + u.userid + ")";

            // The voucher stores the charge as a negative amount and the remaining balance from
            // the user object loaded before the charge. With point 100, isusedpoint 40 and number
            // 3 it records -3 and 57; apostrophes in the company name are doubled.
            new TaskBLL().UpdateSql(strsqlInsert);

            // The session is refreshed here, and doUpload reloads it once more after a successful
            // submit.
            Session["userinfo"] = new UserBLL().GetModel(u.userid);
        }

        // From here the out value is the physical path, not the bare file name written above.
        filepath = parenttask.fileurl;


        // This log entry is written whether or not AddParent succeeded.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "提交任务" + result + "成功";
        log.userid = u.userid;
        new LogBLL().Add(log);



        return result;

    }

    /// <summary>
    /// Returns false when alarmMobile is missing, blank or shorter than 5 characters, before and
    /// after clean-up; otherwise it returns true even if no group produced a task.
    /// </summary>
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        #region 测试短信通道告警

        string alarmmobliestr = configInfo.alarmMobile;

        if (alarmmobliestr == null || alarmmobliestr.Trim() == "" || alarmmobliestr.Trim().Length < 5)
        {
            return false;
        }
        alarmmobliestr = alarmmobliestr.Trim();
        // Line breaks become commas and one ",," pair is collapsed. Underscores, dashes and spaces
        // are removed so the regexes see bare digits.
        alarmmobliestr = alarmmobliestr.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",");

        alarmmobliestr = alarmmobliestr.Replace("_", "").Replace("-", "").Replace(" ", "");

        if (alarmmobliestr == null || alarmmobliestr.Trim() == "" || alarmmobliestr.Trim().Length < 5)
        {
            return false;
        }
        string[] mobiles = alarmmobliestr.Split(",".ToCharArray());

        StringBuilder mobileyd = new StringBuilder("yd");
        StringBuilder mobilelt = new StringBuilder("lt");
        StringBuilder mobiledx = new StringBuilder("dx");
        foreach (string one in mobiles)
        {
            // Patterns are tried in a fixed order: the lt group first, then yd, then dx. A number
            // that matches none is dropped.
            if (Regex.IsMatch(one, CommonsHelper.mobilelt3) || Regex.IsMatch(one, CommonsHelper.mobilelt5)
                  || Regex.IsMatch(one, CommonsHelper.mobilelt1) || Regex.IsMatch(one, CommonsHelper.mobilelt4) || Regex.IsMatch(one, CommonsHelper.mobilelt7))
            {
                mobilelt.Append(",").Append(one);
            }
            else if (Regex.IsMatch(one, CommonsHelper.mobileyd3) || Regex.IsMatch(one, CommonsHelper.mobileyd5)
                 || Regex.IsMatch(one, CommonsHelper.mobileyd8) || Regex.IsMatch(one, CommonsHelper.mobileyd9) || Regex.IsMatch(one, CommonsHelper.mobileyd7) || Regex.IsMatch(one, CommonsHelper.mobileyds))
            {
                mobileyd.Append(",").Append(one);
            }
            else if (Regex.IsMatch(one, CommonsHelper.mobiledxm1)
                 || Regex.IsMatch(one, CommonsHelper.mobiledxm2)
                   || Regex.IsMatch(one, CommonsHelper.mobiledxm3)
                    || Regex.IsMatch(one, CommonsHelper.mobiledxm4)
                    || Regex.IsMatch(one, CommonsHelper.mobiledxm7)
                   || Regex.IsMatch(one, CommonsHelper.mobiledxlt1))
            {
                mobiledx.Append(",").Append(one);
            }
        }
        // Strips each builder's seed prefix the same way addparenttask strips "phone".
        mobileyd = mobileyd.Replace("yd,", "").Replace("yd", "");
        mobilelt = mobilelt.Replace("lt,", "").Replace("lt", "");
        mobiledx = mobiledx.Replace("dx,", "").Replace("dx", "");

        #region 移动号码

        // A group is queued only when its list is longer than 5 characters.
        if (!string.IsNullOrEmpty(mobileyd.ToString()) && mobileyd.ToString().Length > 5)
        {
            int ydinterfaceID = 0;
            BLL.InterfaceBLL inftempBll = new InterfaceBLL();
            List<Model.Interface> listinterface = inftempBll.GetModelList(" interfacetype=2 and status=1 and ismms=0  order by priority desc");
            // The group's own interfacetype (2 here) is tried first, then the shared type 1. The
            // loop keeps the last row's ID, which under the descending order is the lowest
            // priority, and ID 0 means nothing is queued.
            if (listinterface == null || listinterface.Count == 0)
            {
                //没有专业通道用共享通道
                listinterface = inftempBll.GetModelList(" interfacetype=1 and status=1 and ismms=0  order by priority desc");
                if (listinterface != null && listinterface.Count != 0)
                {
                    foreach (Model.Interface model in listinterface)
                    {
                        ydinterfaceID = model.interfaceID;
                    }
                }
            }
            else
            {
                foreach (Model.Interface model in listinterface)
                {
                    ydinterfaceID = model.interfaceID;

                }
            }
            if (ydinterfaceID != 0)
            {
                // The group's numbers are written to their own file, which both the parent task
                // and the child task point to.
                string filepathTempDx = writePhone(mobileyd.ToString(), 2);
                TaskBLL tasktempBLL = new TaskBLL();
                Model.parenttask parenttask = new Model.parenttask();
                parenttask.taskName = taskname;
                parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + filepathTempDx;
                parenttask.userid = 10;
                parenttask.msgContent = content;
                parenttask.msgCount = 1;
                parenttask.num = 1;

                string startime = DateTime.Now.ToString();
                parenttask.startTime = startime;
                parenttask.issend = 0;

                // Stored with isaudit 2, isread 1 and issend 0; the update below then sets issend
                // to 6.
                parenttask.isaudit = 2;// 发送后台审核

                parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepathTempDx;//创建日志文件和重读文件的时候的路径

                parenttask.isread = 1;
                parenttask.iscall = 0;
                int result = tasktempBLL.AddParent(parenttask);

                Model.task model = new Model.task();
                model.interfaceID = ydinterfaceID;
                model.taskName = taskname;
                model.filepath = PubConstant.WwwneUrl + "sendfile/" + filepathTempDx;
                model.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + filepathTempDx;
                model.msgContent = content;
                model.msgCount = 1;

                model.userid = 10;
                model.priority = 5;
                // The child task is linked to the parent through the ID AddParent returned and is
                // bound to the chosen interface.
                model.parenttaskid = result;
                model.status = 0;
                tasktempBLL.Add(model);

                // Marks the parent as already split into its child task and waiting to send.
                string setSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + result;
                tasktempBLL.executeSql(setSql);
            }
        }

        #endregion

        #region 联通号段

        if (!string.IsNullOrEmpty(mobilelt.ToString()) && mobilelt.ToString().Length > 5)
        {
            int ltinterfaceID = 0;
            BLL.InterfaceBLL inftempBll = new InterfaceBLL();
            // Same flow as the yd group, but first looks for interfaces of type 3.
            List<Model.Interface> listinterface = inftempBll.GetModelList(" interfacetype=3 and status=1 and ismms=0  order by priority desc");
            if (listinterface == null || listinterface.Count == 0)
            {
                //没有专业通道用共享通道
                listinterface = inftempBll.GetModelList(" interfacetype=1 and status=1 and ismms=0  order by priority desc");
                if (listinterface != null && listinterface.Count != 0)
                {
                    foreach (Model.Interface model in listinterface)
                    {
                        ltinterfaceID = model.interfaceID;
                    }
                }
            }
            else
            {
                foreach (Model.Interface model in listinterface)
                {
                    ltinterfaceID = model.interfaceID;

                }
            }
            if (ltinterfaceID != 0)
            {
                string filepathTempDx = writePhone(mobilelt.ToString(), 2);
                TaskBLL tasktempBLL = new TaskBLL();
                Model.parenttask parenttask = new Model.parenttask();
                parenttask.taskName = taskname;
                parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + filepathTempDx;
                parenttask.userid = 10;
                parenttask.msgContent = content;
                parenttask.msgCount = 1;
                parenttask.num = 1;

                string startime = DateTime.Now.ToString();
                parenttask.startTime = startime;
                parenttask.issend = 0;
                parenttask.isaudit = 2;// 发送后台审核
                parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepathTempDx;//创建日志文件和重读文件的时候的路径

                parenttask.isread = 1;
                parenttask.iscall = 0;
                int result = tasktempBLL.AddParent(parenttask);

                Model.task model = new Model.task();
                model.interfaceID = ltinterfaceID;
                model.taskName = taskname;
                model.filepath = PubConstant.WwwneUrl + "sendfile/" + filepathTempDx;
                model.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + filepathTempDx;
                model.msgContent = content;
                model.msgCount = 1;

                model.userid = 10;
                model.priority = 5;
                model.parenttaskid = result;
                model.status = 0;
                tasktempBLL.Add(model);

                string setSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + result;
                tasktempBLL.executeSql(setSql);
            }
        }

        #endregion

        #region 电信号段

        if (!string.IsNullOrEmpty(mobiledx.ToString()) && mobiledx.ToString().Length > 5)
        {
            int dxinterfaceID = 0;
            BLL.InterfaceBLL inftempBll = new InterfaceBLL();
            // Same flow again, first looking for interfaces of type 4.
            List<Model.Interface> listinterface = inftempBll.GetModelList(" interfacetype=4 and status=1 and ismms=0  order by priority desc");
            if (listinterface == null || listinterface.Count == 0)
            {
                //没有专业通道用共享通道
                listinterface = inftempBll.GetModelList(" interfacetype=1 and status=1 and ismms=0  order by priority desc");
                if (listinterface != null && listinterface.Count != 0)
                {
                    foreach (Model.Interface model in listinterface)
                    {
                        dxinterfaceID = model.interfaceID;
                    }
                }
            }
            else
            {
                foreach (Model.Interface model in listinterface)
                {
                    dxinterfaceID = model.interfaceID;

                }
            }
            if (dxinterfaceID != 0)
            {
                string filepathTempDx = writePhone(mobiledx.ToString(), 2);
                TaskBLL tasktempBLL = new TaskBLL();
                Model.parenttask parenttask = new Model.parenttask();
                parenttask.taskName = taskname;
                parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + filepathTempDx;
                parenttask.userid = 10;
                parenttask.msgContent = content;
                parenttask.msgCount = 1;
                parenttask.num = 1;

                string startime = DateTime.Now.ToString();
                parenttask.startTime = startime;
                parenttask.issend = 0;
                parenttask.isaudit = 2;// 发送后台审核
                parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepathTempDx;//创建日志文件和重读文件的时候的路径

                parenttask.isread = 1;
                parenttask.iscall = 0;
                int result = tasktempBLL.AddParent(parenttask);

                Model.task model = new Model.task();
                model.interfaceID = dxinterfaceID;
                model.taskName = taskname;
                model.filepath = PubConstant.WwwneUrl + "sendfile/" + filepathTempDx;
                model.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + filepathTempDx;
                model.msgContent = content;
                model.msgCount = 1;

                model.userid = 10;
                model.priority = 5;
                model.parenttaskid = result;
                model.status = 0;
                tasktempBLL.Add(model);

                string setSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + result;
                tasktempBLL.executeSql(setSql);
            }
        }

        #endregion

        #endregion
        return true;
    }
    
    /// <summary>
    /// 写出号码到文件
    /// </summary>
    /// <param name="phones">号码</param>
    /// <returns></returns>
    private static string writePhone(string phones, int rondom)
    {
        // The file goes into the clientsite sendfile folder under PubConstant.Path, and only the
        // generated file name is returned; callers prefix the URL or disk path themselves.
        string savepath = PubConstant.Path + "clientsite\\sendfile\\";
        string savefile = Utils.GetSaveFilePath(rondom);
        // FileMode.Create overwrites a file of the same name if one exists.
        FileStream filestreamect = new FileStream(savepath + savefile, FileMode.Create);
        // Written as UTF-8, and this StreamWriter encoding puts a byte order mark at the start of
        // the file.
        StreamWriter swt = new StreamWriter(filestreamect, System.Text.Encoding.UTF8);
        swt.Write(phones);
        swt.Close();
        filestreamect.Close();
        return savefile;
    }
    /// <summary>
    /// 写日志文件
    /// </summary>
    /// <returns></returns>
    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime now = DateTime.Now;
        // Name is "log", the timestamp, the rondom value and ".txt". hh is the 12-hour clock with
        // no AM/PM marker, so the name alone does not tell morning from afternoon.
        return "log" + now.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }
    /// <summary>
    /// 话费类型
    /// </summary>
    /// <param name="payinfo"></param>
    /// <returns></returns>
    private static string getPayInfo(int payinfo)
    {
        string strRe = "";
        // payinfo 0 is prepaid, the only case doUpload checks the balance for; any other value
        // reads as postpaid.
        if (payinfo == 0)
        {
            strRe = "预付费";
        }
        else
        {
            strRe = "后付费";
        }

        return strRe;
    }



    /// <summary>
    /// Returns billed segments for phonelength recipients of a message of contentLength characters,
    /// using firstLength as the single-message limit.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {

        // A limit of 3 or less falls back to 70, which also keeps firstLength - 3 at 1 or more so
        // the division below never divides by zero or a negative.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        // Empty or negative lengths bill as one character, so every recipient costs at least one
        // segment.
        if (contentLength <= 0)
        {
            contentLength = 1;
        }


        int totalcount = phonelength;
        // Messages longer than one segment are split into parts of firstLength - 3 characters
        // each.
        int secondLength = firstLength - 3;

        if (contentLength <= firstLength)
        {
            totalcount = phonelength;
        }
        else
        {
            // Example: contentLength 150, firstLength 70, phonelength 1 gives ceil(150 / 67) = 3.
            // A 70-character message stays at 1 because it fits the first limit.
            totalcount = Convert.ToInt32(Math.Ceiling(contentLength * 1.00 / secondLength)) * phonelength;
        }
        return totalcount;


    }




}
