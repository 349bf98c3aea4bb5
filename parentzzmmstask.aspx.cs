/*
 * Builds a paged HTML table of status-1 parent MMS tasks for the logged-in user, and lets a user
 * whose parentuserid is 0 stop or finish the tasks named in the taskid request value. Page_Load
 * does its work only on the first request. It requires Session["userinfo"], checks right 82, runs
 * the requested action and then stores getList's markup in ViewState. finishTask closes the parent
 * tasks, turns each pending sub-task's number file into tbl_mms_log rows and then closes those
 * sub-tasks; stopTask passes each in-scope id to ParentMMSTaskBLL. Both actions write a log entry
 * and end the response with a script that shows an alert and reloads this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using Model;
using BLL;
using System.IO;
using Common;

/// <summary>
/// Session state is needed because every path reads the current user from Session["userinfo"].
/// </summary>
public class _parentzzmmstask : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Stays null until Page_Load assigns it. finishTask, stopTask, listScope, getUser and getList
    /// all read u, so they must run after that assignment.
    /// </summary>
    public user u;
      /// <summary>
      /// Rows per page; the same value goes to GetPageParentList and to the pager.
      /// </summary>
      int pageSize=30;
     int pageIndex = 1;
     /// <summary>
     /// Filled by the out parameter of GetPageParentList and then copied to RecordCount.
     /// </summary>
     private int recordCount;
      private string _pageStr = "";

      public int PageIndex
      {
          set { this.pageIndex = value; }
          get { return pageIndex; }
      }
      public int RecordCount
      {
          get { return recordCount; }
          set { recordCount = value; }
      }
      /// <summary>
      /// Pager markup. It stays empty until the end of getList sets it.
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
      string _account;
      /// <summary>
      /// The account filter text from the request. It is kept so the pager links carry it forward
      /// as "account=...".
      /// </summary>
      public string account
      {
          get { return _account; }
          set { _account = value; }
      }
     
      protected void Page_Load(object sender, EventArgs e)
        {


            // Postbacks skip everything here and keep whatever getList stored earlier in
            // ViewState.
            if (!IsPostBack)
            {
                object obj = this.Session["userinfo"];
                if (obj == null)
                {
                    // Response.End afterwards stops the code below from reading a missing session
                    // user.
                    Server.Transfer("session.aspx");
                    Response.End();
                }

                //判断权限
                if (!checkright(82))
                {
                    // When checkright(82) is false, the script alerts and sends the browser to
                    // Default.aspx. Response.End keeps any action or listing from running.
                    System.Text.StringBuilder strscript = new System.Text.StringBuilder();
                    strscript.Append("<script language='javascript' defer>");
                    strscript.AppendFormat("alert('{0}');", "无访问权限");
                    strscript.AppendFormat("location.href='{0}'", "Default.aspx");
                    strscript.Append("</script>");
                     Response.Write(strscript.ToString());
                     Response.End();
                }
                //sql注入漏洞处理
                Common.DataSecurity.ProcessRequest();
                u = (user)this.Session["userinfo"];
                string action = Request["action"];
                // An empty action means the Equals checks below cannot throw on null.
                if (string.IsNullOrEmpty(action))
                {
                    action = "";
                }
                // Only users with parentuserid 0 can stop or finish tasks. Both action methods end
                // the response, so getList below runs only when no action was taken.
                if (u.parentuserid == 0)
                {
                    if (action.Equals("stop"))
                    {
                        stopTask(Request["taskid"]);
                    }
                    else if (action.Equals("finish"))
                    {
                        finishTask(Request["taskid"]);

                    }


                }

                
                // The list markup is kept in ViewState for the page to render.
                ViewState["taskList"] = getList();

            }
            

        }
      
       //完成
        public void finishTask(string taskid)
        {
            // Keeps only the comma-separated pieces that parse as int. For example, "5,x,7"
            // becomes "5,7".
            string safeIds = string.Join(",", (taskid ?? "").Split(",".ToCharArray()).Where(x => { int n; return int.TryParse(x, out n); }).ToArray());
            // Sets parent tasks to status 4 with success equal to TotalCount, narrowed to the
            // current user's scope by listScope.
            new InterfaceBLL().Update("update tbl_mms_task set status=4,success=TotalCount where taskid in(" + safeIds + ")" + listScope());

            /*获得发送历史号码文件*/
            string [] taskids=taskid.Split(",".ToCharArray());
            if (taskids != null && taskids.Length > 0)
            {
                foreach (string id in taskids)
                {
                    parentmmstask pmt = new ParentMMSTaskBLL().GetModel(int.Parse(id));
                  DateTime attime=pmt.AtTime;
                    string [] datetimes=attime.ToString().Split("-".ToCharArray());
                    string ym="";
                    for (int i = 0; i < datetimes.Length; i++)
                    {
                        string part = datetimes[i];
                        if (i == 0)
                        {
                            ym =part;
                        }
                        else if (i == 1)
                        {
                            if (int.Parse(part) >= 10)
                            {
                                ym += part;
                            }
                            else
                            {
                                ym = ym + "0" + part;
                            }
                        }
                    }
                    // Only sub-tasks of this parent that are still at status 0, within listScope,
                    // have their numbers logged.
                    List<mmstask> tlist = new MMSTaskBLL().GetModelList(" status=0 and taskid="+id + listScope());
                    if (tlist != null && tlist.Count > 0)
                    {
                        foreach (mmstask mtt in tlist)
                        {
                            string filename = mtt.NoFilePath;
                            if (File.Exists(filename))
                            {
                                FileStream fs = new FileStream(filename, FileMode.Open);
                                StreamReader sr = new StreamReader(fs);
                                string uiscontents = sr.ReadToEnd();
                                sr.Close();
                                // Turns line breaks into commas and collapses short runs of them.
                                // For example, "a\r\nb\r\n\r\nc" becomes "a,b,,c" and then
                                // "a,b,c".
                                uiscontents=uiscontents.Replace("\r\n", ",").Replace(",,,",",").Replace(",,",",");

                                string[] uiscontentss = uiscontents.Split(",".ToCharArray());

                                DateTime sendtimeStart = pmt.AtTime;
                                List<string> insertsql = new List<string>();

                                // i is 1-based and counts every piece, valid mobile or not. It
                                // feeds both the MMsID and the timing step below.
                                for (int i = 1; i <= uiscontentss.Length; i++)
                                {
                                    bool isMobile = DataValidate.IsMobile(uiscontentss[i - 1]);
                                    // The current time with '-', ' ' and ':' removed, followed by
                                    // i. The MMsID then appends the mobile and i again.
                                    string mmsIdPrefix = System.DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;
                                    if (isMobile)
                                    {
                                        // Every 20th piece pushes SendTime 2 seconds later. Pieces
                                        // 1–19 keep AtTime, 20–39 get AtTime+2s and 40–59 get
                                        // AtTime+4s.
                                        if (i % 20 == 0)
                                        {
                                            sendtimeStart = sendtimeStart.AddSeconds(2);
                                        }
                                        StringBuilder strSql2 = new StringBuilder();
                                        strSql2.Append("insert into tbl_mms_log(");
                                        strSql2.Append("MMsID,mobile,taskid,userid,status,SendTime,TaskName,interfaceid)");
                                        strSql2.Append(" values (");
                                        strSql2.Append("'" + mmsIdPrefix + uiscontentss[i-1] + i + "',");
                                        strSql2.Append("'" + uiscontentss[i-1] + "',");
                                        strSql2.Append("'" + pmt.TaskID + "',");
                                        strSql2.Append("'" + pmt.UserID + "',");
                                        strSql2.Append("'" + 0 + "',");
                                        strSql2.Append("'" + sendtimeStart + "',");
                                        // Single quotes in TaskName are doubled so the SQL text
                                        // literal stays intact. Status and interfaceid are always
                                        // written as 0.
                                        strSql2.Append("'" + (pmt.TaskName ?? "").Replace("'", "''") + "',0)");

                                        insertsql.Add(strSql2.ToString());
                                    }
                                }
                                // All inserts built from one number file go in a single call to
                                // ExecuteSqlTran.
                                DbHelperSQL.ExecuteSqlTran(insertsql);


                            }
                        }
                    }



                }

               
            }
            // This runs after the loop because the loop selects sub-tasks by status=0. Closing
            // them first would leave nothing to log.
            new InterfaceBLL().Update("update tbl_mms_sub_task set status=3,success=TotalCount where status=0 and taskid in(" + safeIds + ")" + listScope());

            /*获得发送历史号码文件-over*/
            Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "完成彩信任务" + taskid;
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);//记录日志
                    // Response.End here keeps Page_Load from going on to getList. The browser
                    // reloads this page instead.
                    System.Text.StringBuilder strscript = new System.Text.StringBuilder();
                    strscript.Append("<script language='javascript'>");
                    strscript.AppendFormat("alert('{0}');", "完成彩信任务！");
                    strscript.AppendFormat("location.href='{0}'", "parentzzmmstask.aspx");
                    strscript.Append("</script>");
                     Response.Write(strscript.ToString());
                     Response.End();
        }

        /// <summary>
        /// 列表(getList)的范围：业务员、财务、业务代表、区域经理为其名下客户的任务，管理员全部
        /// </summary>
        private string listScope()
        {
            // Finance users are limited to customers whose financialuserid is theirs. Every other
            // user type gets the base class's userScope clause.
            return u.usertype == UserType.财务 ? " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")" : userScope();
        }

        //终止
        public void stopTask(string taskid)
        {
            // The log entry is written before any task is stopped, so it exists even if a later id
            // fails to parse.
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "终止彩信任务" + taskid;
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);//记录日志

              string[] taskids=taskid.Split(",".ToCharArray());
            if (taskids != null && taskids.Length > 0)
            {
                foreach (string id in taskids)
                {
                    // The model is loaded for its UserID before the scope check. The status from
                    // StopZZMMSTask is not read afterwards.
                    parentmmstask pmt = new ParentMMSTaskBLL().GetModel(int.Parse(id));
                    int status = 0;
                    // Ids outside the user's scope are passed over without any message.
                    if (taskInScope("tbl_mms_task", int.Parse(id), listScope()))
                        new ParentMMSTaskBLL().StopZZMMSTask(int.Parse(id), pmt.UserID, out status);
                }

            }

                // Every path, whether or not any task was stopped, ends with the same alert and
                // reload.
                System.Text.StringBuilder strscript = new System.Text.StringBuilder();
                strscript.Append("<script language='javascript'>");
                strscript.AppendFormat("alert('{0}');", "终止彩信任务！");
                strscript.AppendFormat("location.href='{0}'", "parentzzmmstask.aspx");
                strscript.Append("</script>");
                 Response.Write(strscript.ToString());
                 Response.End();


        }
        /// <summary>
        /// Builds option markup for a user drop-down. The first option is "全部" with an empty value,
        /// followed by the users under the current user's role.
        /// </summary>
        private string getUser()
        {
            string userid=Request["userid"];
            if (string.IsNullOrEmpty(userid))
            {
                userid="";
            }
            // Starting with "1=1" lets each role clause begin with "and". User types other than
            // the three below add no clause.
            string where = " 1=1 ";
            UserBLL ubll=new UserBLL();
            if (u.usertype == UserType.业务员)
            {
                where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";

            }
            else if (u.usertype == UserType.业务代表)
            {
                where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";

            }
            else if (u.usertype == UserType.区域经理)
            {
                where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }

            UserBLL u1 = new UserBLL();
            string content = "<option value=''>全部</option>";
          
            DataSet ds=u1.GetList(where);
            // A null DataSet or one with no tables yields only the placeholder option. An empty
            // table yields just the "全部" option.
            if (ds == null || ds.Tables.Count == 0)
            {
                return "<option value=''>暂无下级用户</option>";
            }
            else
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The option whose userid equals Request["userid"] is marked selected.
                    if (userid.Equals(dr["userid"].ToString()))
                    {
                        content += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";

                    }
                    else
                    {
                        content += "<option value=\"" + dr["userid"].ToString() + "\">" + dr["account"].ToString() + "：" + dr["company"].ToString() + "</option>";

                    }

                }
            }
            return content;
        }

        #region 获取任务列表
        /// <summary>
        /// 获取任务列表
        /// </summary>
        /// <returns></returns>
      public string getList()
      {
          string str = "";
          // Only parent tasks with status 1 are listed. Unlike getUser, the role clauses below
          // also include finance users.
          string where = "( status=1) " ;
          UserBLL ubll=new UserBLL();


          if (u.usertype == UserType.业务员)
          {
              where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";

          }
          else if (u.usertype == UserType.财务)
          {
              where += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
          }
          else if (u.usertype == UserType.业务代表)
          {
              where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";

          }
          else if (u.usertype == UserType.区域经理)
          {
              where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
          }
          // Single quotes are doubled inside the LIKE pattern. The value is also kept in the
          // account property for the pager link.
          account = Request["account"];
          if (!string.IsNullOrEmpty(account))
          {
              where += " and userid in (select userid from tbl_user where account like '%"+account.Replace("'", "''")+"%')";
          }
          string userid = Request["userid"];
          if (!string.IsNullOrEmpty(userid))
          {
              int uid;
              // A userid that does not parse as an int is ignored instead of filtering.
              if (int.TryParse(userid, out uid))
              {
                  where += " and userid="+uid;
              }
          }
          string filedOrder = "*";
          string order = "order by taskid desc";
          ParentMMSTaskBLL tbll = new ParentMMSTaskBLL();

          // A missing or invalid page value falls back to page 1.
          PageIndex =Common.DataConverter.StrToInt(Request["page"], 1);
          List<parentmmstask> tlist = tbll.GetPageParentList(pageSize, PageIndex, where, filedOrder, out recordCount, order);

          if (tlist != null && tlist.Count > 0)
          {
              
              foreach (parentmmstask t in tlist)
              {
                  DateTime attime=t.AtTime;
                  string atstr = attime.ToString();
                  // AtTime text containing "1900-1-1" means no scheduled time, so the row shows
                  // the immediate-send label "立即发送".
                  if (string.IsNullOrEmpty(atstr) || atstr.Equals("1900-1-1") || atstr.Equals("1900-1-1 00:00:00")||atstr.IndexOf("1900-1-1")!=-1)
                  {
                      atstr = "立即发送";
                  }
                  str += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + t.TaskID + "' /> " + t.TaskID+
                    "</td><td>" + HttpUtility.HtmlEncode(t.account) + "</td>"+
                    "<td>"+t.Priority+"</td>"+
                    "<td>"+t.TotalCount+"</td>"+
                    "<td><font color='#ff9900'>"+t.CreateTime+"</font></td>"+
                    "<td><font color='#ff9900'>"+atstr+"</font></td>"+
                    "<td>"+HttpUtility.HtmlEncode(t.TaskName)+"</td>";
                  string content = "";
                  // Ismms equal to 1 is labelled 彩信; any other value is labelled 手机报.
                  if (t.Ismms == 1)
                  {
                      content = "彩信";
                  }
                  else
                  {
                      content = "手机报";
                  }
                  str += "<td>" + content + "</td>";
                  str += "<td>";
                  // Rights 824 and 219 decide separately whether each row shows the view link and
                  // the number-download link.
                  if (checkright(824))
                  {
                      str += " <a href='curmmstask.aspx?taskid=" + t.TaskID + "'>查看</a> |";
                  }
                  if (checkright(219))
                  {
                      str += " <a href='" + t.NoFileRelativePath + "'>下载号码</a>";
                  }
                  str += "</td>";
                   
                   
                    str += "</TR>";
              }

          }
          else
          {
              // With no tasks, one row spans 12 columns.
              str += "<TR><td colspan='12'>暂无任务</td></TR>";
          }


          // The string closes the table body and table, so the markup it is placed in must open
          // both.
          str += "</TBODY></TABLE>";
          this.RecordCount = recordCount;
          int pageindex=Common.DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
            // The pager gets the page size, the total count and the page index, with the account
            // filter appended to its links.
            pageStr = Common.MyPage.PageShow(pageSize, RecordCount, pageindex, PageIndex, "account=" + account, "","", "个任务信息") + "";
            return str;
      }
        #endregion
}
