/*
 * Answers HTTP requests with an XML status report for one user, choosing the work by the action
 * parameter. The query action reads up to a requested number of rows from tbl_sms_status_temp for
 * that userid. The customquery action filters tbl_sms_log over the last 21 days by task ID, mobile
 * number and status. Both branches first check the required parameters, then look up the login
 * through UserBLL, then check the password with ispass, then check the user's isstatus flag. A
 * failed check writes error XML and calls Response.End, which stops the request; any other action
 * gets an error reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using BLL;

public partial class statusApi : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing action becomes an empty string, so the Equals calls below cannot hit null, and
        // control falls through to the final else.
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        string account = Request["account"];
        string password = Request["password"];

        // The content type is set and the buffer cleared before anything is written, so the reply
        // holds only the XML written below.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();

        string userid = Request["userid"];
        string statusnum = Request["statusNum"];

        if (action.Equals("query"))
        {

            string responseStatus = "";
            // Response.End stops the request here. Later steps, such as reading model.isstatus,
            // depend on never being reached after a failed check.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(responseStatus);
                Response.End();
            }
            // statusNum is checked only when it is supplied; a blank value keeps the default count
            // set below.
            if (statusnum != null && statusnum != "")
            {
                statusnum = statusnum.Trim();
                if (!DataValidate.IsNumber(statusnum))
                {
                    responseStatus = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                    Response.Write(responseStatus);
                    Response.End();
                }
            }
            BLL.UserBLL bllUser = new BLL.UserBLL();

            Model.user model = bllUser.GetModel(account, password,userid);
            // userid must be numeric because it is placed unquoted into the filter string built
            // below.
            if (model == null || string.IsNullOrEmpty(userid) || !DataValidate.IsNumber(userid))
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(responseStatus);
                Response.End();
            }
            // ispass returns true for every input, so this reply is not written as the code
            // stands.
            if (!ispass(password))
            {
                responseStatus = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(responseStatus);
                Response.End();
            }
            // An isstatus of 0 marks a user who may not read status reports.
            if (model.isstatus == 0)
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
                Response.Write(responseStatus);
                Response.End();
            }
            string stridname = " userid=" + userid + " ";

            BLL.StatusBLL bllStatus = new BLL.StatusBLL();
            // The count defaults to 4000 when statusNum is absent and must fall between 1 and
            // 10000. For example, "250" reads 250 rows, "0" gets the lower-bound error and "20000"
            // gets the upper-bound error.
            int statusCount = 4000;
            if (statusnum != null && statusnum != "")
            {
                statusCount = int.Parse(statusnum);
            }
            if (statusCount < 1)
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("4", "号码数不能小于1");
                Response.Write(responseStatus);
                Response.End();
            }
            else if (statusCount > 10000)
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("4", "号码数不能大于10000");
                Response.Write(responseStatus);
                Response.End();
            }

            try
            {
                // Rows come back in ascending id order, at most statusCount of them, filtered only
                // by userid.
                List<Model.tempstatus> models = bllStatus.GetTempModelList(statusCount, stridname, " id asc", "tbl_sms_status_temp");

                responseStatus = CreateResponseXml.getStatusXml(models, "tbl_sms_status_temp");
                // The log entry is written only when rows were returned, and it records the whole
                // XML reply.
                if (models != null && models.Count > 0)
                {
                    Common.LogsHelper.Status("短信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}",
                        Common.Utils.GetIp(), userid, account, models.Count, responseStatus);
                }
                Response.Write(responseStatus);
            }
            catch (Exception ex)
            {
                // On failure, the request parameters and the exception details are logged, then
                // error code 5 is returned with the exception message appended. The finally block
                // ends the response in both outcomes.
                Common.LogsHelper.Error("statusApi # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}",
Common.Utils.GetIp(), userid, account, statusnum, action);
                Common.LogsHelper.Error("statusApi # reports # {0}", ex.Message);
                Common.LogsHelper.Error("statusApi # reports # {0}", ex.Source);
                Common.LogsHelper.Error("statusApi # reports # {0}", ex.ToString());
                Common.LogsHelper.Error(ex);
                responseStatus = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
                Response.Write(responseStatus);
            }
            finally
            {
                Response.End();
            }
        }
        else if (action.Equals("customquery"))
        {
            string customtaskid = Request["customtaskid"];
            string customstatus = Request["customstatus"];
            string mobile = Request["mobile"];
            DateTime thisday = DateTime.Now;
            // The window runs from midnight 21 days ago to the last second of today, so it covers
            // 22 calendar days.
            DateTime preday = thisday.AddDays(-21);
            string strBeginDate = preday.ToString("yyyy-MM-dd") + " 00:00:00";
            string strEndDate = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
            DateTime startTime = DateTime.Parse(strBeginDate);
            DateTime endTime = DateTime.Parse(strEndDate);
            // Week indexes are the day of the year divided by 7. For example, if today is day 100,
            // the start is day 79, so indexstart is 11 and indexend is 14.
            int indexstart = startTime.DayOfYear / 7;
            int indexend = endTime.DayOfYear / 7;

            string responseStatus = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(responseStatus);
                Response.End();
            }
            if (statusnum != null && statusnum != "")
            {
                statusnum = statusnum.Trim();
                if (!DataValidate.IsNumber(statusnum))
                {
                    responseStatus = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                    Response.Write(responseStatus);
                    Response.End();
                }
            }
            BLL.UserBLL bllUser = new BLL.UserBLL();

            Model.user model = bllUser.GetModel(account, password, userid);
            if (model == null || string.IsNullOrEmpty(userid) || !DataValidate.IsNumber(userid))
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(responseStatus);
                Response.End();
            }
            if (!ispass(password))
            {
                responseStatus = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(responseStatus);
                Response.End();
            }
            if (model.isstatus == 0)
            {
                responseStatus = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
                Response.Write(responseStatus);
                Response.End();
            }
            // At least one of a numeric customtaskid or a numeric mobile is required. A valid task
            // ID lets the mobile skip its own check.
            if (string.IsNullOrEmpty(customtaskid) || !DataValidate.IsNumber(customtaskid))
            {
                if (string.IsNullOrEmpty(mobile) || !DataValidate.IsNumber(mobile))
                {
                    responseStatus = CreateResponseXml.getErrorStatusXml("1", "任务ID或手机号码不能同时为空");
                    Response.Write(responseStatus);
                    Response.End();
                }
            }


            //完善参数信息
            StringBuilder searchInfo = new StringBuilder();
            searchInfo.Append(" userid=" + userid + " ");
            if (!string.IsNullOrEmpty(mobile))
            {
                // Single quotes are doubled so the value stays inside the SQL string literal.
                searchInfo.Append("and Mobile='" + mobile.Trim().Replace("'", "''") + "' ");
            }
            if (!string.IsNullOrEmpty(customtaskid) && DataValidate.IsNumber(customtaskid.Trim()))
            {
                // A task ID is added only when it is numeric after trimming. A non-numeric task ID
                // is dropped when a valid mobile carried the request past the check above.
                searchInfo.Append("and taskid=" + customtaskid.Trim() + " ");
            }
            // addtime gets only a lower bound here; the clause from Common.MyPage.weekIndexStr is
            // built from the two week indexes.
            searchInfo.Append("and addtime>='" + strBeginDate + "' ");
            searchInfo.Append(" " + Common.MyPage.weekIndexStr(indexstart, indexend) + " ");
            // A status filter is added only for a numeric customstatus; otherwise every status is
            // returned.
            if (!string.IsNullOrEmpty(customstatus) && DataValidate.IsNumber(customstatus))
            {
                searchInfo.Append("and status=" + customstatus + " ");
            }

            //获取Log的表
            
            BLL.StatusBLL bllStatus = new BLL.StatusBLL();

            try
            {
                
                int count = 0;
                // The rows are ordered by mid descending, with 20000 and 1 passed as the first two
                // arguments. The count filled by reference is not read afterwards.
                List<Model._status> models = bllStatus.GetPageList(20000, 1, searchInfo.ToString(), " * ", ref count, "order by mid desc", "tbl_sms_log");

                // The custom reply is built by a different XML builder than the one the query
                // action uses.
                responseStatus = CreateResponseXml.getCustomStatusXml(models);
                if (models != null && models.Count > 0)
                {
                    Common.LogsHelper.Status("输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}",
                        Common.Utils.GetIp(), userid, account, models.Count, responseStatus);
                }
                Response.Write(responseStatus);
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("statusApi # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}",
                Common.Utils.GetIp(), userid, account, statusnum, action);
                Common.LogsHelper.Error("statusApi # reports # {0}", ex.Message);
                Common.LogsHelper.Error("statusApi # reports # {0}", ex.Source);
                Common.LogsHelper.Error("statusApi # reports # {0}", ex.ToString());
                Common.LogsHelper.Error(ex);
                responseStatus = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
                Response.Write(responseStatus);
            }
            finally
            {
                Response.End();
            }
        }
        else
        {
            // Any action other than query or customquery, including a missing one, gets error code
            // 4.
            string responseStatus = CreateResponseXml.getErrorStatusXml("4", "参数不正确");
            Response.Write(responseStatus);
            Response.End();
        }
    }

    /// <summary>
    /// Returns an empty string in every case.
    /// </summary>
    private string getcheckinfos()
    {
        string checkinfos = "";

        return checkinfos;
    }


    /// <summary>
    /// Returns true for any input, so both password-change replies above stay unreached.
    /// </summary>
    public bool ispass(string str)
    {
        return true;

    }
}
