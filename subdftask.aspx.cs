using System;
using Common;
using BLL;
using Model;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Data;

public partial class _subdftask : Base, System.Web.SessionState.IRequiresSessionState
{
    public user u;
    private int recordCount;
    private string _param;

    private string _interfaceType;
    private string _phoneArea;
    private string _interfaceid;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Object m = Session["userinfo"];
            if (m == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];
            interfaceid = Request["interfaceid"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("finish") && base.checkright(212))
            {
                this.finishTask(Request["taskid"]);
            }
            else if (action.Equals("stop") && base.checkright(213))
            {
                this.stopTaskSub(Request["taskid"]);
            }
            else if (action.Equals("restart") && base.checkright(222))
            {
                this.restartTask(Request["taskid"]);
            }
            ViewState["taskList"] = getList();
            ViewState["interfaceList"] = getinterfaceList();
        }
    }
    private int pageSize = 10;
    private int pageIndex = 1;
    private string _pageStr = "";


    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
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
    public string getinterfaceList()
    {
        string strwhere = " 1=1 ";
        string parenttaskid = Request["parenttaskid"];
        int parentid;
        if (int.TryParse(parenttaskid, out parentid))
        {
            strwhere = strwhere + " and InterfaceID in (select InterfaceID from tbl_sms_sub_task where Parenttaskid=" + parentid + ")";
        }
        InterfaceBLL bll = new InterfaceBLL();
        List<Model.Interface> items = bll.GetModelList(strwhere);

        StringBuilder builder = new StringBuilder();
        builder.Append("<option value=\"\" selected=\"selected\">").Append("请选择").Append("</option>");
        if (items != null && items.Count > 0)
        {
            foreach (Model.Interface ci in items)
            {
                builder.Append("<option value=\"").Append(ci.interfaceID).Append("\" >").Append(ci.interfaceName).Append("</option>");
            }
        }
        return builder.ToString();
    }
    public void restartTask(string taskid)
    {
        int id;
        if (!int.TryParse(taskid, out id))
        {
            return;
        }
        InterfaceBLL ibll = new InterfaceBLL();
        ibll.Update("update tbl_sms_sub_task set status=0 where taskid=" + id);

        //添加操作日志
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = "审核通过子任务" + taskid;
        log.userid = u.userid;
        LogBLL logbll = new LogBLL();
        logbll.Add(log);
    }
    public void finishTask(string taskids)
    {
        TaskBLL tbll = new TaskBLL();
        string info = "";
        string ok = "";
        string no = "";
        string[] idArr = taskids.Split(",".ToCharArray());

        foreach (string iidd in idArr)
        {
            string _taskid = iidd.Trim();
            task _model = tbll.GetModel(int.Parse(_taskid));
            parenttask parentmodel = tbll.GetParentModel(_model.parenttaskid);
            if (_model.status == 0)
            {
                InterfaceBLL ibll = new InterfaceBLL();
                ibll.Update("update tbl_sms_sub_task set status=3,ismakestatus=1 where taskid=" + _taskid);

                string mobiles = "";

                string[] mobilelist = new string[0];
                if (parentmodel.isP2p == 1)
                {
                    string filePath = _model.absolutepath;
                    if (File.Exists(filePath))
                    {
                        FileStream objFile = new FileStream(filePath, FileMode.Open);
                        StreamReader objReader = new StreamReader(objFile);
                        string content = objReader.ReadToEnd().ToString();
                        objReader.Close();
                        objFile.Close();
                        content = content.Replace(",", "\r\n");
                        mobilelist = content.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                }
                else
                {
                    mobiles = _model.mobiles;
                    mobiles = mobiles.Replace("\r\n", ",");

                    mobilelist = mobiles.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                }

                DateTime start;
                if (!System.DateTime.TryParse(_model.startTime, out start))
                {
                    start = System.DateTime.Now;
                }
                string iDate = start.DayOfYear / 7 + "";

                Model.user um = new UserBLL().GetModel(_model.userid);

                int len = mobilecount(_model.msgContent.Length, um.smslong, 1);

                int jcount = 0;

                DataTable dt = new DataTable(string.Format("tbl_sms_log"));
                try
                {
                    dt.Columns.AddRange(new DataColumn[]{ new DataColumn("ID",typeof(Int32)), new DataColumn("MID",typeof(String)), new DataColumn("WeekIndex",typeof(Int32)),
                                                        new DataColumn("Mobile",typeof(String)), new DataColumn("TaskID",typeof(Int32)), new DataColumn("InterfaceID",typeof(Int32)),
                                                        new DataColumn("Content",typeof(String)), new DataColumn("Userid",typeof(Int32)), new DataColumn("UpdateTime",typeof(DateTime)),
                                                        new DataColumn("AddTime",typeof(DateTime)), new DataColumn("Status",typeof(Int32)), new DataColumn("SubmitErrorCode",typeof(String)),
                                                        new DataColumn("ReportErrorCode",typeof(String)), new DataColumn("mobilearea",typeof(String)), new DataColumn("ActualCount",typeof(Int32)) });

                    foreach (string mobile in mobilelist)
                    {
                        jcount++;
                        string _mobile = mobile;
                        string _content = _model.msgContent;
                        if (parentmodel.isP2p == 1)
                        {
                            string[] p2p = mobile.Split("\t".ToCharArray());
                            if (p2p.Length == 2)
                            {
                                _mobile = p2p[0];
                                _content = p2p[1];
                                len = mobilecount(_content.Length, um.smslong, 1);
                            }
                            else
                            {
                                _mobile = mobile;
                                _content = "";
                            }
                        }
                        string MidQz = (DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "")) + jcount;
                        mobiles = mobiles + "," + _mobile;

                        _status s = new _status();
                        DataRow row = dt.NewRow();

                        row["MID"] = MidQz + "-" + _mobile + "-" + jcount;
                        row["WeekIndex"] = iDate;
                        row["Mobile"] = _mobile;
                        row["TaskID"] = parentmodel.taskID;
                        row["InterfaceID"] = 0;
                        row["Content"] = _content;
                        row["Userid"] = _model.userid;

                        row["UpdateTime"] = DBNull.Value;

                        if (jcount % 500 == 0)
                        {
                            start = start.AddSeconds(2);
                        }
                        row["AddTime"] = start;
                        row["Status"] = 0;
                        row["SubmitErrorCode"] = "";
                        row["ReportErrorCode"] = "";
                        row["mobilearea"] = "";
                        row["ActualCount"] = len;

                        dt.Rows.Add(row);
                    }

                    DbHelperSQL.ExecuteBulkInsert(dt);

                    string otherport = "";

                    if (_model.PhoneType == 1)
                    {
                        otherport = ",ydnum=ydnum-" + jcount;
                    }
                    else if (_model.PhoneType == 2)
                    {
                        otherport = ",ltnum=ltnum-" + jcount;
                    }
                    else if (_model.PhoneType == 3)
                    {
                        otherport = ",dxnum=dxnum-" + jcount;
                    }

                    tbll.UpdateSql("update tbl_sms_task set klnum=" + (parentmodel.klnum + jcount) + otherport + " where taskid=" + _model.parenttaskid);

                }
                catch (Exception ex)
                {
                    LogsHelper.Error("_subdftask#{0} error={1}", ex.Message, ex.ToString());
                    DbHelperSQL.ExecuteSql("update tbl_sms_sub_task set status=0 where taskid=@taskid", new System.Data.SqlClient.SqlParameter("@taskid", int.Parse(_taskid)));
                    no += _taskid + ",";
                    continue;
                }
                bool istrue = tbll.isExistOtherTask(_model.parenttaskid, _model.taskID);
                if (istrue)
                {
                    if (parentmodel.issend == 7 || parentmodel.issend == 8)
                    {
                        //判断是否存在没有发送通道的任务
                        bool existnull = tbll.isExistInterfaceIsNull("" + _model.parenttaskid);
                        if (!existnull)
                        {
                            tbll.UpdateSql("update tbl_sms_task set issend=6,isread=1,readerror='分包完成，待发送' where taskid=" + _model.parenttaskid);
                        }
                    }
                }
                else
                {
                    tbll.UpdateSql("update tbl_sms_task set issend=2 where taskid=" + _model.parenttaskid);
                }

                ok += _taskid + ",";
            }
            else
            {
                no += _taskid + ",";
            }
        }
        if (ok != "")
        {
            info += "完成子任务" + ok + "成功！";
        }
        if (no != "")
        {
            info += "完成子任务" + no + "失败！";
        }
        //添加操作日志
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = info;
        log.userid = u.userid;
        LogBLL logbll = new LogBLL();
        logbll.Add(log);
    }

    public string getList()
    {
        string s = "";
        string strwhere = " 1=1 ";
        string css = "";
        string sk = "";
        int TotalCount = 0;
        string parenttaskid = Request["parenttaskid"];
        int parentid;
        if (int.TryParse(parenttaskid, out parentid))
        {
            strwhere += " and parenttaskid=" + parentid + "";
        }

        interfaceType = Request["interfaceType"];
        if (!string.IsNullOrEmpty(interfaceType))
        {
            strwhere += " and PhoneType='" + interfaceType.Replace("'", "''") + "'";
        }

        phoneArea = Request["phoneArea"];
        if (!string.IsNullOrEmpty(phoneArea))
        {
            strwhere += " and remark='" + phoneArea.Replace("'", "''") + "'";
        }

        if (!string.IsNullOrEmpty(interfaceid))
        {
            strwhere += " and InterfaceID='" + interfaceid.Replace("'", "''") + "'";
        }

        string fileds = "*";
        string order = "order by taskid desc";
        TaskBLL tbll = new TaskBLL();
        this.PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<taskuserinterface> items = tbll.GetPageSubTaskList(pageSize, PageIndex, strwhere, fileds, out TotalCount, order);
        RecordCount = TotalCount;
        int _pageIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        if (items != null && items.Count > 0)
        {
            foreach (taskuserinterface n in items)
            {
                string starttime = n.startTime;
                if (string.IsNullOrEmpty(starttime) || starttime.Equals("1900-1-1") || starttime.Equals("1900-1-1 00:00:00") || starttime.IndexOf("1900-1-1") != -1)
                {
                    starttime = "立即发送";
                }

                if (n.status == 0)
                {
                    sk = "<td>" + n.priority + "</td><td>等待发送</td>";

                    css = "<td>";
                    if (base.checkright(212))
                    {
                        css = css + "<a onclick='return confirm(\"你确定要完成该任务吗？\")' href='subdftask.aspx?cylaniastr=" + Request["cylaniastr"] + "&action=finish&parenttaskid=" + n.parenttaskid + "&taskid=" + n.taskID + "'>完成</a> |";
                    }
                    if (base.checkright(213))
                    {
                        css = css + " <a onclick='return confirm(\"你确定要终止该任务吗？\")' href='subdftask.aspx?cylaniastr=" + Request["cylaniastr"] + "&action=stop&parenttaskid=" + n.parenttaskid + "&taskid=" + n.taskID + "'>终止</a> |";
                    }
                    if(base.checkright(214))
                    {
                        css = css+" <a href='#' onclick=\"setpriority('设置优先级','"+n.taskID+"','"+n.parenttaskid+"');return false;\">优先级</a> |";
                    }
                    if(base.checkright(215))
                    {
                        css = css + " <a href='#' onclick=\"setinterface('设置通道','" + n.taskID + "','" + n.interfaceID + "','" + n.parenttaskid + "');return false;\">通道</a>";
                    }
                    css += "</td>";
                }
                else if (n.status == 1)
                {
                    sk = "<td>" + n.priority + "</td><td>正在发送</td>";
                    css = "<td></td>";
                }
                else if (n.status == 2)
                {
                    sk = "<td>" + n.priority + "</td><td>已完成</td>";
                    css = "<td></td>";
                }
                else if (n.status == 3)
                {
                    sk = "<td>" + n.priority + "</td><td>手工完成</td>";
                    css = "<td></td>";
                }
                else if (n.status == 4)
                {
                    sk = "<td>" + n.priority + "</td><td>终止</td>";
                    css = "<td></td>";
                }
                else if (n.status == 5)
                {
                    sk = "<td>" + n.priority + "</td><td>暂停</td>";
                    css = "<td></td>";
                }
                else if (n.status == 6)
                {
                    sk = "<td>" + n.priority + "</td><td>失败</td>";
                    css = "<td></td>";
                }
                else if (n.status == 10)
                {
                    sk = "<td>" + n.priority + "</td><td>待审核</td>";

                    css = "<td>";
                    if (base.checkright(212))
                    {
                        css = css + "<a href='subdftask.aspx?cylaniastr=" + Request["cylaniastr"] + "&action=finish&parenttaskid=" + n.parenttaskid + "&taskid=" + n.taskID + "'>完成</a> |";
                    }
                    if (base.checkright(222))
                    {
                        css = css + " <a href='subdftask.aspx?cylaniastr=" + Request["cylaniastr"] + "&action=restart&parenttaskid=" + n.parenttaskid + "&taskid=" + n.taskID + "'>审核通过</a> |";
                    }
                    if (base.checkright(213))
                    {
                        css = css + " <a href='subdftask.aspx?cylaniastr=" + Request["cylaniastr"] + "&action=stop&parenttaskid=" + n.parenttaskid + "&taskid=" + n.taskID + "'>终止</a> |";
                    }
                    if (base.checkright(214))
                    {
                        css = css + " <a href='#' onclick=\"setpriority('设置优先级','" + n.taskID + "');return false;\">优先级</a> |";
                    }
                    if (base.checkright(215))
                    {
                        css = css + " <a href='#' onclick=\"setinterface('设置通道','" + n.taskID + "','" + n.interfaceID + "','" + n.parenttaskid + "');return false;\">通道</a>";
                    }

                    css += "</td>";
                }
                string phone = "";
                if (n.PhoneType == 0)
                {
                    phone = "自动";
                }
                else if (n.PhoneType == 1)
                {
                    phone = "移动";
                }
                else if (n.PhoneType == 2)
                {
                    phone = "联通";
                }
                else if (n.PhoneType == 3)
                {
                    phone = "电信";
                }
                else if (n.PhoneType == 4)
                {
                    phone = "黑名单";
                }

                s += "<TR><td style='padding-left:5px;'>";
                if (n.status == 0 || n.status == 10)
                {
                    s += "<input type='checkbox' name='checkbox' value='" + n.taskID + "' />";
                }
                s += n.taskID + "</td>";
                s += "<td>" + n.interfaceName + "</td><td>" + n.remark + "</td><td>" + phone + "</td><td>" + n.company + "</td>" + sk + "<td>" + n.msgCount + "</td><td>";
                if (base.checkright(220))
                {
                    if (n.absolutepath != null && n.absolutepath != "")
                    {
                        s = s + "<a href='" + n.filepath + "'>查看</a>";
                    }
                    else
                    {
                        s = s + "<a href='#' onclick=\"getmobiles('查看所有号码','getMobiles.aspx?getType=task&isSub=1&taskid=" + n.taskID + "');return false;\">查看</a>";
                    }
                }
                s += "</td>" + css + "</TR>";
                s += "<TR><td colspan='10' align='right' style='text-align:right'><div style='word-wrap:break-word;word-break:break-all;width:860px;float:right;margin-right:5px;'>创建时间:<font color='#ff9900'>" + n.createTime + "</font>&nbsp;&nbsp;发送时间:<font color='#ff9900'>" + starttime + "</font>&nbsp;&nbsp;" + Server.HtmlEncode(n.msgContent) + "</div></td></TR>";
            }
        }
        else
        {
            s += "<TR style='padding-left:5px;'><td colspan='10'>暂无任务</td></TR>";
        }


        pageStr = MyPage.PageShow(pageSize, RecordCount, _pageIndex, PageIndex, "parenttaskid=" + parenttaskid + "&interfaceType=" + interfaceType + "&phoneArea=" + phoneArea + "&interfaceid=" + interfaceid + "&cylaniastr=" + Request["cylaniastr"], "", "", "个任务信息");

        return s;


    }
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int count = phonelength;
        int length = firstLength - 3;
        if (contentLength <= firstLength)
        {
            count = phonelength;
        }
        else
        {
            count = Convert.ToInt32(Math.Ceiling((Double)contentLength / (Double)length)) * phonelength;
        }
        return count;
    }
    public string param
    {
        get { return _param; }
        set { _param = value; }
    }

    public string interfaceType
    {
        get { return _interfaceType; }
        set { _interfaceType = value; }
    }

    public string phoneArea
    {
        get { return _phoneArea; }
        set { _phoneArea = value; }
    }

    public string interfaceid
    {
        get { return _interfaceid; }
        set { _interfaceid = value; }
    }
    public string getInterface(string interfaceid)
    {
        InterfaceBLL ibll = new InterfaceBLL();
        string str = " ismms=0 and errstatus=1 ";
        Model.config config = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null && config.setuseagents == 1)
        {
            str = str + " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = ibll.GetList(str);
        string re = "<select name='interfaceid' id='interfaceid'>" + "<option value=''>全部通道</option>";
        if (ds == null || ds.Tables.Count == 0)
        {
            return re + "</select>";
        }
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            if (interfaceid == row["interfaceid"].ToString())
            {
                re += "<option value=\"" + row["interfaceid"].ToString() + "\" selected>" + row["interfaceName"].ToString() + "</option>";
            }
            else
            {
                re += "<option value=\"" + row["interfaceid"].ToString() + "\">" + row["interfaceName"].ToString() + "</option>";
            }
        }
        return re + "</select>";
    }
    public void stopTaskSub(string taskid)
    {
        InterfaceBLL ibll = new InterfaceBLL();
        Model.config config = ibll.GetConfigModel();
        if (config.stoptaskTypes == 2)
        {
            createSmslogs(taskid);
        }
        else
        {
            stopsSmsTask(taskid);
        }

        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript'>");
        sb.AppendFormat("alert('{0}');", "终止子任务！");
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    public void createSmslogs(string taskids)
    {
        TaskBLL tbll = new TaskBLL();
        string info = "";
        string ok = "";
        string no = "";
        string[] idArr = taskids.Split(",".ToCharArray());

        foreach (string iidd in idArr)
        {
            string _taskid = iidd.Trim();
            task _model = tbll.GetModel(int.Parse(_taskid));
            if (_model.status == 0)
            {
                UserBLL ubll = new UserBLL();
                Model.user um = ubll.GetModel(_model.userid);

                parenttask parentmodel = tbll.GetParentModel(_model.parenttaskid);
                int msgcount = _model.msgCount;

                if (!string.IsNullOrEmpty(_taskid.Trim()))
                {
                    string[] mobilelist = new string[0];
                    if (parentmodel.isP2p == 1)
                    {
                        string filePath = _model.absolutepath;
                        FileStream objFile = new FileStream(filePath, FileMode.Open);
                        StreamReader objReader = new StreamReader(objFile);
                        string content = objReader.ReadToEnd().ToString();
                        objReader.Close();
                        objFile.Close();
                        content = content.Replace(",", "\r\n");
                        mobilelist = content.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        string mobiles = _model.mobiles;
                        mobilelist = mobiles.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    }

                    MobileSet black1 = new MobileSet();
                    black1.FromString("");
                    MobileSet black2 = new MobileSet();
                    black2.FromString("");
                    MobileSet black3 = new MobileSet();
                    black3.FromString("");

                    DateTime start = System.DateTime.Parse(_model.startTime);
                    string iDate = start.DayOfYear / 7 + "";

                    int len = Common.CommonsPagesCtrlDealHelper.mobilecount(_model.msgContent.Length, um.smslong, 1);

                    int jcount = 0;

                    DataTable dt = new DataTable(string.Format("tbl_sms_log"));
                    try
                    {
                        dt.Columns.AddRange(new DataColumn[]{ new DataColumn("ID",typeof(Int32)), new DataColumn("MID",typeof(String)), new DataColumn("WeekIndex",typeof(Int32)),
                                                        new DataColumn("Mobile",typeof(String)), new DataColumn("TaskID",typeof(Int32)), new DataColumn("InterfaceID",typeof(Int32)),
                                                        new DataColumn("Content",typeof(String)), new DataColumn("Userid",typeof(Int32)), new DataColumn("UpdateTime",typeof(DateTime)),
                                                        new DataColumn("AddTime",typeof(DateTime)), new DataColumn("Status",typeof(Int32)), new DataColumn("SubmitErrorCode",typeof(String)),
                                                        new DataColumn("ReportErrorCode",typeof(String)), new DataColumn("mobilearea",typeof(String)), new DataColumn("ActualCount",typeof(Int32)) });

                        foreach (string mobile in mobilelist)
                        {
                            jcount++;
                            string _mobile = mobile;
                            string _content = _model.msgContent;
                            if (parentmodel.isP2p == 1)
                            {
                                string[] p2p = mobile.Split("\t".ToCharArray());
                                if (p2p.Length == 2)
                                {
                                    _mobile = p2p[0];
                                    _content = p2p[1];
                                    len = Common.CommonsPagesCtrlDealHelper.mobilecount(_content.Length, um.smslong, 1);
                                }
                                else
                                {
                                    _mobile = mobile;
                                    _content = "";
                                }
                            }
                            string MidQz = (DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "")) + jcount;

                            if (!black1.Contains(_mobile) && !black2.Contains(_mobile) && !black3.Contains(_mobile))
                            {
                                _status s = new _status();
                                DataRow row = dt.NewRow();

                                row["MID"] = MidQz + "-" + _mobile + "-" + jcount;
                                row["WeekIndex"] = iDate;
                                row["Mobile"] = _mobile;
                                row["TaskID"] = _model.parenttaskid;
                                row["InterfaceID"] = 0;
                                row["Content"] = _content;
                                row["Userid"] = _model.userid;

                                row["UpdateTime"] = DBNull.Value;

                                if (jcount % 20 == 0)
                                {
                                    start = start.AddSeconds(2);
                                }
                                row["AddTime"] = start;
                                row["Status"] = 20;
                                row["SubmitErrorCode"] = "终止任务";
                                row["ReportErrorCode"] = "终止任务";
                                row["mobilearea"] = "";
                                row["ActualCount"] = len;

                                dt.Rows.Add(row);
                            }
                        }

                        DbHelperSQL.ExecuteBulkInsert(dt);
                    }
                    catch (Exception ex)
                    {
                        LogsHelper.Error("_parentdftask#{0} error={1}", ex.Message, ex.ToString());
                    }
                }
                InterfaceBLL ibll = new InterfaceBLL();
                ibll.Update("update tbl_sms_sub_task set status=4 where taskid=" + _taskid);

                bool istrue = tbll.isExistOtherTask(_model.parenttaskid, _model.taskID);
                if (istrue)
                {
                    if (parentmodel.issend == 7 || parentmodel.issend == 8)
                    {
                        //判断是否存在没有发送通道的任务
                        bool existnull = tbll.isExistInterfaceIsNull("" + _model.parenttaskid);
                        if (!existnull)
                        {
                            tbll.UpdateSql("update tbl_sms_task set issend=6,isread=1,readerror='分包完成，待发送' where taskid=" + _model.parenttaskid);
                        }
                    }
                    tbll.UpdateSql("update tbl_sms_task set success=msgcount-" + msgcount + " where taskid=" + _model.parenttaskid);
                }
                else
                {
                    tbll.UpdateSql("update tbl_sms_task set issend=2,success=msgcount-" + msgcount + " where taskid=" + _model.parenttaskid);
                }
                ok += _taskid + ",";
            }
            else
            {
                no += _taskid + ",";
            }
        }
        if (ok != "")
        {
            info += "终止子任务" + ok + "成功！";
        }
        if (no != "")
        {
            info += "终止子任务" + no + "失败！";
        }
        //添加操作日志
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = info;
        log.userid = u.userid;
        LogBLL logbll = new LogBLL();
        logbll.Add(log);
    }
    public void stopsSmsTask(string taskids)
    {
        TaskBLL tbll = new TaskBLL();
        string info = "";
        string ok = "";
        string no = "";
        string[] idArr = taskids.Split(",".ToCharArray());

        foreach (string iidd in idArr)
        {
            string _taskid = iidd.Trim();
            task _model = tbll.GetModel(int.Parse(_taskid));
            if (_model.status == 0)
            {
                UserBLL ubll = new UserBLL();
                Model.user um = ubll.GetModel(_model.userid);

                parenttask parentmodel = tbll.GetParentModel(_model.parenttaskid);
                int msgcount = _model.msgCount;
                int okok = _model.num;

                InterfaceBLL ibll = new InterfaceBLL();
                ibll.Update("update tbl_sms_sub_task set status=4 where taskid=" + _taskid);

                ibll.Update("update tbl_user set isusedpoint=isusedpoint-" + okok + ",remainpoint=remainpoint+" + okok + " where userid=" + _model.userid);
                ibll.Update("insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(" + okok + "," + _model.userid + "," + u.userid + ",'" + _model.userid + "','任务" + _model.parenttaskid + "子任务" + _model.taskID + "终止返还',0," + (um.point - um.isusedpoint + okok) + "," + u.userid + ")");

                bool istrue = tbll.isExistOtherTask(_model.parenttaskid, _model.taskID);
                if (istrue)
                {
                    if (parentmodel.issend == 7 || parentmodel.issend == 8)
                    {
                        //判断是否存在没有发送通道的任务
                        bool existnull = tbll.isExistInterfaceIsNull("" + _model.parenttaskid);
                        if (!existnull)
                        {
                            tbll.UpdateSql("update tbl_sms_task set issend=6,isread=1,readerror='分包完成，待发送' where taskid=" + _model.parenttaskid);
                        }
                    }
                    tbll.UpdateSql("update tbl_sms_task set success=msgcount-" + msgcount + " where taskid=" + _model.parenttaskid);
                }
                else
                {
                    tbll.UpdateSql("update tbl_sms_task set issend=2,success=msgcount-" + msgcount + " where taskid=" + _model.parenttaskid);
                }
                ok += _taskid + ",";
            }
            else
            {
                no += _taskid + ",";
            }
        }
        if (ok != "")
        {
            info += "终止子任务" + ok + "成功！";
        }
        if (no != "")
        {
            info += "终止子任务" + no + "失败！";
        }
        //添加操作日志
        Log log = new Log();
        log.ip = Common.Utils.GetIp();
        log.content = info;
        log.userid = u.userid;
        LogBLL logbll = new LogBLL();
        logbll.Add(log);
    }
}
