/*
 * Serves MMS status reports over HTTP as XML, choosing its work from the "action" request value.
 * "query" returns up to a requested number of rows from tbl_mms_statues_temp for one user, oldest
 * first. "customquery" searches tbl_mms_log over roughly the last three weeks by task ID and/or
 * mobile, optionally filtered by status. Both branches run the same order of steps: input checks,
 * a credential lookup through UserBLL.GetModel, a permission check on isstatus, and then the
 * query, with CreateResponseXml building the XML. Each failed check writes an error document with
 * a numeric code and calls Response.End, which ends the request, so a later step runs only once
 * every earlier check has passed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Text;
using BLL;
using Model;
using Common;
using System.Collections.Generic;

/// <summary>
/// Page class that implements IRequiresSessionState, so ASP.NET gives this handler read/write
/// access to session state.
/// </summary>
public class _mmsStatusApi : Common.Base, System.Web.SessionState.IRequiresSessionState
{

   protected void Page_Load(object sender, EventArgs e)
   {
       // A missing action becomes an empty string, so the Equals calls below cannot throw and the
       // request falls through to the "参数不正确" error.
       string strAction = Request["action"];

       if (string.IsNullOrEmpty(strAction))
       {
           strAction = "";
       }

       string account = Request["account"];//用户名
       string password = Request["password"];//密码
       Response.ContentType = "text/xml";
       Response.Charset = "UTF-8";
       // Clears anything already buffered, so the body holds only the single XML document written
       // below.
       Response.Clear();

       string ss = Request["userid"];//用户编号
       string statusNum = Request["statusNum"];//获取报告数量

       if (strAction.Equals("query"))
       {
           string strret = "";
           if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(ss))
           {

               strret = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
               Response.Write(strret);
               Response.End();
           }
           // The user number is later concatenated straight into the WHERE clause, so it must be
           // numeric before it is used there.
           if (!DataValidate.IsNumber(ss))
           {
               strret = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
               Response.Write(strret);
               Response.End();
           }
           // The count is optional; when it is present it is trimmed and must be numeric. For
           // example, " 50 " becomes "50" and passes.
           if (statusNum != null && statusNum != "")
           {
               statusNum = statusNum.Trim();
               if (!DataValidate.IsNumber(statusNum))
               {
                   strret = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                   Response.Write(strret);
                   Response.End();
               }
           }

           UserBLL bll = new UserBLL();
           // Looks the user up by account, password and user number together; a null result means
           // the three values do not match.
           user usermodel = bll.GetModel(account, password, ss);

           if (usermodel == null)
           {
               strret = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
               Response.Write(strret);
               Response.End();
           }
           if (!ispass(password))
           {
               strret = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
               Response.Write(strret);
               Response.End();
           }
           // An isstatus value of 0 marks a user who may not read status reports, and that user
           // gets error code 3.
           if (usermodel.isstatus == 0)
           {
               strret = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
               Response.Write(strret);
               Response.End();
           }
           string whereStr = " userid=" + ss + " ";

           StatusBLL statusbll = new StatusBLL();
           // Uses 4000 rows when no count is sent. A sent count must fall within 1 to 10000, so
           // "0" gets the "不能小于1" error and "20000" gets the "不能大于10000" error.
           int statusCount = 4000;
           if (statusNum != null && statusNum != "")
           {
               statusCount = int.Parse(statusNum);
           }

           if (statusCount < 1)
           {
               strret = CreateResponseXml.getErrorStatusXml("4", "号码数不能小于1");
               Response.Write(strret);
               Response.End();
           }
           else if (statusCount > 10000)
           {
               strret = CreateResponseXml.getErrorStatusXml("4", "号码数不能大于10000");
               Response.Write(strret);
               Response.End();
           }
           try
           {
               // Reads at most statusCount rows for this user, ordered by id ascending, so the
               // oldest pending reports come first.
               List<tempstatus> tempStatusList = statusbll.GetTempModelList(statusCount, whereStr, " id asc", "tbl_mms_statues_temp");
               string xmlText = CreateResponseXml.getStatusXml(tempStatusList, "tbl_mms_statues_temp");

               // Logs only when there are rows to report. The log entry holds the caller's IP and
               // the full XML that was sent.
               if (tempStatusList != null && tempStatusList.Count > 0)
               {
                   string str_info = "彩信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}";
                   Common.LogsHelper.Status(str_info, Common.Utils.GetIp(), ss, account, tempStatusList.Count, xmlText);
               }
               Response.Write(xmlText);
           }
           catch (Exception ex)
           {
               Common.LogsHelper.Error("彩信状态 # statusApi # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}", Common.Utils.GetIp(), ss, account,statusNum, strAction);

               Common.LogsHelper.Error("statusApi # reports # {0}", ex.Message);
               Common.LogsHelper.Error("statusApi # reports # {0}", ex.Source);
               Common.LogsHelper.Error("statusApi # reports # {0}", ex.ToString());
               Common.LogsHelper.Error(ex);
               strret = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
               Response.Write(strret);
           }
           finally
           {
               // Ends the response after either the result or the error XML has been written.
               Response.End();
           }

       }
       else if (strAction.Equals("customquery"))
       {

           string customtaskid = Request["customtaskid"];
           string customstatus = Request["customstatus"];
           string mobile = Request["mobile"];
           // The window starts at midnight 21 days before today and ends at 23:59:59 today.
           DateTime nowTime = System.DateTime.Now.AddDays(-21);
           string beginTime = nowTime.ToString("yyyy-MM-dd") + " 00:00:00";
           string endTime = System.DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";

           DateTime begintime = DateTime.Parse(beginTime);
           DateTime endtime = DateTime.Parse(endTime);

           // Week indexes come from day-of-year divided by 7. For example, if today is day 30, the
           // start is day 9, so the flags are 9/7=1 and 30/7=4. Both flags are passed to
           // MyPage.weekIndexStr.
           int beginweekflag = begintime.DayOfYear / 7;
           int endweekflag = endtime.DayOfYear / 7;

           string strret = "";
           if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(ss))
           {

               strret = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
               Response.Write(strret);
               Response.End();
           }
           if (!DataValidate.IsNumber(ss))
           {
               strret = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
               Response.Write(strret);
               Response.End();
           }
           if (statusNum != null && statusNum != "")
           {
               statusNum = statusNum.Trim();
               if (!DataValidate.IsNumber(statusNum))
               {
                   strret = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                   Response.Write(strret);
                   Response.End();
               }
           }

           UserBLL bll = new UserBLL();
           user usermodel = bll.GetModel(account, password, ss);

           if (usermodel == null)
           {
               strret = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
               Response.Write(strret);
               Response.End();
           }
           if (!ispass(password))
           {
               strret = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
               Response.Write(strret);
               Response.End();
           }
           if (usermodel.isstatus == 0)
           {
               strret = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
               Response.Write(strret);
               Response.End();
           }

           if ((string.IsNullOrEmpty(customtaskid) || !DataValidate.IsNumber(customtaskid)) && (string.IsNullOrEmpty(mobile) || !DataValidate.IsNumber(mobile)))
           {
               strret = CreateResponseXml.getErrorStatusXml("1", "任务ID或手机号码不能同时为空");
               Response.Write(strret);
               Response.End();
           }
           if (!string.IsNullOrEmpty(customtaskid) && !DataValidate.IsNumber(customtaskid.Trim()))
           {
               strret = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！");
               Response.Write(strret);
               Response.End();
           }

           StringBuilder queryStr = new StringBuilder();
           queryStr.Append(" userid="+ss+" ");
           if (!string.IsNullOrEmpty(mobile))
           {
               // Doubling single quotes keeps the mobile value inside the SQL string literal.
               queryStr.Append("and Mobile='" + mobile.Trim().Replace("'", "''") + "' ");
           }
           if (!string.IsNullOrEmpty(customtaskid))
           {
               // The task ID is appended unquoted, which relies on the numeric check above.
               queryStr.Append("and taskid=" + customtaskid.Trim() + " ");
           }
           queryStr.Append("and SendTime>='" + beginTime + "' ");
           queryStr.Append(" "+MyPage.weekIndexStr(beginweekflag,endweekflag)+" ");
           // A status filter is added only when the value is numeric; any other value is ignored
           // rather than rejected.
           if (!string.IsNullOrEmpty(customstatus) && DataValidate.IsNumber(customstatus))
           {
               queryStr.Append("and status=" + customstatus + " ");
           }
           StatusBLL statusbll = new StatusBLL();
           try
           {
               int totalcount = 0;
               // Requests page 1 with a page size of 20000 from tbl_mms_log, newest id first. The
               // column list aliases the log columns and adds constant AccessCode and oldinterface
               // columns for the rows that go into getCustomStatusXml. totalcount is filled by
               // reference but is not read afterwards.
               List<_status> _statusList = statusbll.GetPageList(20000, 1, queryStr.ToString(), " *,MMsID as mid,TaskName as content,DeliverTime as updatetime,SendTime as addtime,'' as AccessCode,0 as oldinterface " , ref totalcount, "order by id desc", "tbl_mms_log");
               string xmlText = CreateResponseXml.getCustomStatusXml(_statusList);
               if (_statusList != null && _statusList.Count > 0)
               {
                   string str_info = "输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}";
                   Common.LogsHelper.Status(str_info, Common.Utils.GetIp(), ss, account, _statusList.Count, xmlText);
               }
               Response.Write(xmlText);
           }
           catch (Exception ex)
           {
               // The log entry records statusNum, although this branch does not use it to limit
               // the number of rows.
               Common.LogsHelper.Error("statusApi # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}", Common.Utils.GetIp(), ss, account, statusNum, strAction);

               Common.LogsHelper.Error("statusApi # reports # {0}", ex.Message);
               Common.LogsHelper.Error("statusApi # reports # {0}", ex.Source);
               Common.LogsHelper.Error("statusApi # reports # {0}", ex.ToString());
               Common.LogsHelper.Error(ex);
               strret = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
               Response.Write(strret);
           }
           finally
           {
               Response.End();
           }
       }
       else
       {
           // Any action other than "query" or "customquery" gets error code 4.
           string strret = CreateResponseXml.getErrorStatusXml("4", "参数不正确");
           Response.Write(strret);
           Response.End();
       }

   }

    public bool ispass(string str)
    {
        return true;
    }
}
