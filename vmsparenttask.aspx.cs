/*
 * Lists parent tasks whose status is 2 to 5 as HTML table rows plus a pager string, limited to the
 * users the signed-in account may see and to the filters in the request. On first load, Page_Load
 * checks the session and right 103, runs sendTask when action=send, then stores getList's markup
 * in ViewState. getList builds a SQL filter string, fetches one page through VmsParentTaskBLL, and
 * writes the filter values back into the public properties so the pager links carry them. getList
 * and getUser both read the field u, so it must be set from the session before either runs.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using Common;
using System.Text;

public partial class _vmsparenttask : Base, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Rows per page, passed both to the paged query and to the pager.
        /// </summary>
        private int pageSize = 30;
        private int pageIndex = 1;
        private string _account = "";
        public string account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
            }
        }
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
        private string _taskName = "";
        public string taskName
        {
            get
            {
                return _taskName;
            }
            set
            {
                _taskName = value;
            }
        }


        private string _endtime = "";
        public string endtime
        {
            get
            {
                return _endtime;
            }
            set
            {
                _endtime = value;
            }
        }

        private string _starttime = "";
        public string starttime
        {
            get
            {
                return _starttime;
            }
            set
            {
                _starttime = value;
            }
        }

        private string _pageStr = "";
        /// <summary>
        /// Filled by getList with MyPage.PageShow output; because getList appends with +=, calling
        /// it twice on one request would join two pagers.
        /// </summary>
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

        private string _Taskid="";
        public string TaskID
        {
            get
            {
                return _Taskid;
            }
            set
            {
                _Taskid = value;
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
        /// <summary>
        /// Set from Session["userinfo"] in Page_Load; getList and getUser read its usertype and
        /// userid to scope the queries, so it is null until that assignment runs.
        /// </summary>
        public Model.user u;
        private int recordCount;
        protected void Page_Load(object sender, EventArgs e)
        {

            // All work happens on the first request only; a postback keeps the earlier list
            // through ViewState.
            if (!IsPostBack)
            {               
                object userobj = Session["userinfo"];
                if (userobj == null)
                {
                    // With no user in the session, the request is handed to session.aspx and goes
                    // no further.
                    Server.Transfer("session.aspx");
                    Response.End();
                }

                // Without right 103 the page writes a script that shows an alert and sends the
                // browser to Default.aspx, then ends the response so no list is built.
                if (!checkright(103))
                {
                    StringBuilder alertMsg = new StringBuilder();

                    alertMsg.Append("<script language='javascript' defer>");
                    alertMsg.AppendFormat("alert('{0}');", "无访问权限");
                    alertMsg.AppendFormat("location.href='{0}'", "Default.aspx");
                    alertMsg.Append("</script>");

                    Response.Write(alertMsg.ToString());
                    Response.End();
                }
                DataSecurity.ProcessRequest();
                // Read only after the null check above, so the cast sees a user object.
                u = (Model.user)Session["userinfo"];
                string action = Request["action"];
                if (string.IsNullOrEmpty(action))
                {
                    action = "";
                }
                // A send request updates the task before getList runs, so the list built on the
                // same request already reflects the change.
                if (action.Equals("send"))
                {
                    sendTask(Request["taskid"]);
                }               
                // getList's markup is kept in ViewState, so it survives postbacks that skip this
                // block.
                this.ViewState["taskList"] = getList();
            }
        }

        public void sendTask(string taskid)
        {
            InterfaceBLL bll = new InterfaceBLL();
            // A taskid that is not a number becomes 0 here, so the update then targets taskid 0.
            string sql="update tbl_vms_task set status=0 where taskid="+DataConverter.StrToInt(taskid, 0);
            // userScope() comes from the base class, and its text is appended to the where clause.
            bll.Update(sql + userScope());
        }
        /// <summary>
        /// Builds option markup for a user drop-down: an "all" entry first, then one option per
        /// user within the current user's scope, with the request's userid marked selected. Values
        /// are HTML-encoded before output.
        /// </summary>
        private string getUser()
        {
            string userid = Request["userid"];
            if (string.IsNullOrEmpty(userid))
            {
                userid = "";
            }

            string filter = " 1=1 ";
            UserBLL bll = new UserBLL();
            // Business, service and manager users see only users whose matching owner column
            // equals their own userid; finance and any other type add no restriction.
            if (u.usertype == UserType.business)
            {
                filter += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
            }
            else if (u.usertype == UserType.service)
            {
                filter += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            }
            else if (u.usertype == UserType.finance)
            {
            }
            else if (u.usertype == UserType.manager)
            {
                filter += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }
           
            UserBLL bllUser = new UserBLL();
            string result = "<option value=''>全部</option>";
            DataSet ds = bllUser.GetList(filter);
            // Only a null result or a result with no tables gives the "no users" option; an empty
            // table gives just the "all" option.
            if (ds == null || ds.Tables.Count == 0)
            {
                return "<option value=''>暂无下级用户</option>";
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
               
                if (userid.Equals(dr["userid"].ToString()))
                {
                    result += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["account"].ToString()) + "：" + HttpUtility.HtmlEncode(dr["company"].ToString()) + "</option>";
                }
                else
                {
                    result += "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["account"].ToString()) + "：" + HttpUtility.HtmlEncode(dr["company"].ToString()) + "</option>";
                }
            }
            return result;
        }
        public string getList()
        {

            string container = "";
            // Only tasks with status 2, 3, 4 or 5 are listed, and each of these gets one of the
            // four status labels below.
            string filter = " status in (2,3,4,5) ";
            UserBLL bllUser = new UserBLL();
    

            if (u.usertype == UserType.business)
            {
                filter += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
            }
            else if (u.usertype == UserType.service)
            {
                filter += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            }
            else if (u.usertype == UserType.finance)
            {
            }
            else if (u.usertype == UserType.manager)
            {
                filter += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }

            account = Request["account"];
            if (!string.IsNullOrEmpty(account))
            {
                // Single quotes are doubled before the value is placed inside the LIKE literal;
                // the same is done for taskName and for the two time bounds.
                filter += " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
            }

            string userid = Request["userid"];
            if (!string.IsNullOrEmpty(userid))
            {
                // A non-numeric userid converts to 0, which filters to userid 0 rather than
                // dropping the filter; taskid below behaves the same way.
                filter += " and userid=" + DataConverter.StrToInt(userid, 0);
            }


            TaskID = Request["taskid"];
            if (!string.IsNullOrEmpty(TaskID))
            {
                filter += " and TaskID=" + DataConverter.StrToInt(TaskID, 0);
            }

            taskName = Request["taskName"];
            if (!string.IsNullOrEmpty(taskName))
            {
                filter += " and taskName like '%" + taskName.Replace("'", "''") + "%'";
            }

            starttime = Request["starttime"];

            if (!string.IsNullOrEmpty(starttime))
            {
                filter += " and createtime>='" + starttime.Replace("'", "''") + "'";
            }
            else
            {
                // With no starttime, the range begins today at 00:00:00, and with no endtime it
                // ends at the current second. The default list is therefore today's tasks, and
                // these defaults are also echoed into the pager links.
                DateTime now = DateTime.Now;
                starttime = now.ToString("yyyy-MM-dd") + " 00:00:00";
                filter += " and createtime>='" + starttime + "'";

            }
            endtime = Request["endtime"];
            if (!string.IsNullOrEmpty(endtime))
            {
                filter += " and createtime<='" + endtime.Replace("'", "''") + "'";
            }
            else
            {
                DateTime now = DateTime.Now;
                endtime = now.ToString("yyyy-MM-dd HH:mm:ss");
                filter += " and createtime<='" + endtime + "'";

            }
           

            string order = "order by taskid desc";
            string fields = "*";
            int count = 0;
            List<Model.vmsparenttask> list;
            VmsParentTaskBLL bll = new VmsParentTaskBLL();
           
            // The page number defaults to 1 when "page" is missing or not numeric. count comes
            // back by ref as the total matching rows for the pager.
            PageIndex = DataConverter.StrToInt(Request["page"], 1);
            list = bll.GetPageParentList(pageSize, PageIndex, filter, fields, ref count, order);
            if (list != null && list.Count > 0)
            {
                foreach (Model.vmsparenttask info in list)
                {
                    DateTime dt = info.SendTime;
                    string sendTimeText = dt.ToString();

                    string zxztmc = "";

                    if (info.Status == 2)
                    {
                        zxztmc += "<td>自动完成</td>";
                    }
                    else if (info.Status == 3)
                    {
                        zxztmc += "<td>终止发送</td>";
                    }
                    else if (info.Status == 4)
                    {
                        zxztmc += "<td>手动完成</td>";
                    }
                    else if (info.Status == 5)
                    {
                        zxztmc += "<td>异常完成</td>";
                    }
                    // A send time whose text contains "1900-1-1" is shown with the immediate-send
                    // label instead of a time. This relies on the culture's DateTime.ToString
                    // format producing that text.
                    if (string.IsNullOrEmpty(sendTimeText) || sendTimeText.Equals("1900-1-1") || sendTimeText.Equals("1900-1-1 00:00:00") || sendTimeText.IndexOf("1900-1-1") != -1)
                    {
                        sendTimeText = "立即发送";
                    }


                    // Each task produces two rows: a data row, and a right-aligned row with send
                    // time, submit time and the encoded task name.
                    container += "<TR><td style='padding-left:5px;'>" + info.TaskID + "</td>" +
                            "<td>"+HttpUtility.HtmlEncode(info.Account)+"</td>";
                    if (info.Status == 2)
                    {
                        container += "<td>自动完成</td>";
                    }
                    else if (info.Status == 3)
                    {
                        container += "<td>终止发送</td>";
                    }
                    else if (info.Status == 4)
                    {
                        container += "<td>手动完成</td>";
                    }
                    else if (info.Status == 5)
                    {
                        container += "<td>异常完成</td>";
                    }
                   
                    // Rights decide which cells appear. Right 220 adds number-view links, 1031
                    // adds the extra count column, and 219 adds the download link. Rights 1033 and
                    // 1032 add the action cell with sub-task and detail links, and 1034 adds an
                    // embedded player inside that cell. The player is the mp3 one when the path
                    // ends in ".mp3" and the other one otherwise; this needs FileRelativePath to
                    // be at least four characters long.
                    container+="<td>" + info.TotalCount + 
                    (checkright(220)?" <a href='#' onclick=\"getmobiles('查看所有号码','vmsgetMobiles.aspx?taskid=" + info.TaskID + "');return false;\">查看</a>":"")+
                    "</td><td>" + info.Errnum + "</td>" +
                    (checkright(1031)?("<td>" + info.DeductNum +(checkright(220)? " <a href='#' onclick=\"getmobiles('查看其他数量号码','vmsgetMobiles.aspx?action=kl&taskid=" + info.TaskID + "');return false;\">查看</a>":"")+"</td>"):"") +
                    "<td>" +
                    (checkright(219) ? ("<a href='" + PubConstant.Url + info.FileRelativePath + "' title='右键另存为'>下载语音</a>") : "") +
                    "</td>" + ((checkright(1033) || checkright(1032)) ? ("<td>" +
                    (checkright(1033) ? ("<a href='vmssubdftask.aspx?taskid=" + info.TaskID + "'>子任务</a> |") : "") +
                    (checkright(1032) ? ("  <a href='vmsstatustask.aspx?taskid=" + info.TaskID + "'>详情</a> |") : "") +(checkright(1034)?(info.FileRelativePath.Substring(info.FileRelativePath.Length-4,4)==".mp3"? (" <object type='application/x-shockwave-flash' data='dewplayer.swf?mp3=" + info.FileRelativePath+"' width='60' height='20' id='dewplayer'><param name='wmode' value='transparent' /><param name='movie' value='dewplayer.swf?mp3=" + info.FileRelativePath+"' /></object> "):(" <object classid='clsid:d27cdb6e-ae6d-11cf-96b8-444553540000' width='18' height='18' id='audio" + info.TaskID + "' align='middle'><embed src='wavplayer.swf?gui=mini&h=38&w=38&sound=" + info.FileRelativePath + "' bgcolor='#ffffff' width='18' height='18' allowScriptAccess='always' type='application/x-shockwave-flash' pluginspage='http://www.macromedia.com/go/getflashplayer' /></object> ")):"") + "</td>") : "") + "</TR>"
                    + "<TR><td colspan='14' align='right' style='text-align:right;'><div>发送时间：<font color='#ff9900'>" + sendTimeText + "</font>   提交时间：<font color='#ff9900'>" + info.CreateTime + "</font> &nbsp;&nbsp;" + HttpUtility.HtmlEncode(info.TaskName) + "</div></td></TR>";

                }

            }
            else
            {
                // The empty-list row spans 12 columns, while the second row of each task spans 14.
                container += "<TR><td colspan='12'>暂无任务</td></TR>";
            }
            RecordCount = count;
            // Reads the "page" request value again, defaulting to 1, and passes it as PageShow's
            // third argument.
            int totalPageCount = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
            // The pager query string carries every filter value, so moving between pages keeps the
            // same search. The values are joined into it without encoding.
            pageStr += MyPage.PageShow(pageSize, RecordCount, totalPageCount, PageIndex, "endtime=" + endtime + "&starttime=" + starttime + "&account=" + account + "&taskName=" + taskName + "&taskid=" + TaskID + "&userid=" + userid,"","","个任务信息");
            return container;
        }
    }
