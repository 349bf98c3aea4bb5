/*
 * Serves SMS status reports as GB2312 XML, choosing one of two paths by the "action" parameter.
 * "query" reads up to a requested count of rows, oldest first, from a temporary status table.
 * "customquery" searches the last 21 days of the log table by task ID, mobile number and status.
 * Both paths first check the account, password and user ID against UserBLL and then the user's
 * isstatus permission. Each check that fails writes an error XML and calls Response.End, which
 * halts the request, so the later steps can assume that u is non-null and that userid is numeric.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Model;
using BLL;
using System.Collections.Generic;
using Common;
using System.Text;


/// <summary>
/// statusApiGBK，拉取用户状态报告
/// </summary>
public partial class statusApiGBK : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing action becomes "" so the Equals calls below cannot throw, and the request
        // falls through to the "参数不正确" error branch.
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        string username = Request["account"];
        string pwd = Request["password"];

        // The content type and charset are set before Clear, which only discards buffered body
        // output, so the headers stay in place.
        Response.ContentType = "text/xml";
        Response.Charset = "gb2312";
        Response.Clear();

        string userid = Request["userid"]; //用户ID
        string statusNum = Request["statusNum"];//统计数量

        if (action.Equals("query"))
        {
            string retval = "";
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(userid))
            {
                retval = CreateGbkResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(retval);
                // Response.End throws ThreadAbortException and stops the page here; without it,
                // execution would continue into GetModel with empty credentials.
                Response.End();
            }

            // statusNum is optional; it is only checked as numeric when it is present and
            // non-empty.
            if (statusNum != null && statusNum != "")
            {
                statusNum = statusNum.Trim();
                if (!DataValidate.IsNumber(statusNum))
                {
                    retval = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                    Response.Write(retval);
                    Response.End();
                }
            }

            UserBLL ubll = new UserBLL();
            user u = ubll.GetModel(username, pwd, userid); //用户信息
            // userid is checked as numeric here because it is later concatenated, unquoted, into
            // the SQL filter.
            if (u == null || !DataValidate.IsNumber(userid))
            {
                retval = CreateGbkResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(retval);
                Response.End();
            }
            if (!ispass(pwd))
            {
                retval = CreateGbkResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(retval);
                Response.End();
            }
            // An isstatus value of 0 blocks report access; any other value allows it.
            if (u.isstatus == 0) //判断此用户是否允许查看状态报告
            {
                retval = CreateGbkResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
                Response.Write(retval);
                Response.End();
            }


            string where = " userid=" + userid + " ";

            StatusBLL statusbll = new StatusBLL();

            // The default is 30 rows. For example, statusNum "50" gives 50, "0" fails the lower
            // bound, and "20000" fails the upper bound of 10000.
            int statusCount = 30;
            if (statusNum != null && statusNum != "")
            {
                statusCount = int.Parse(statusNum);
            }
            if (statusCount < 1)
            {
                retval = CreateResponseXml.getErrorStatusXml("4", "号码数不能小于1");
                Response.Write(retval);
                Response.End();
            }
            else if (statusCount > 10000)
            {
                retval = CreateResponseXml.getErrorStatusXml("4", "号码数不能大于10000");
                Response.Write(retval);
                Response.End();
            }
            try// ''输出信息 # 输出报告
            {
                // Rows are read by ascending id from tbl_sms_status_temp. The same table name is
                // passed to the XML builder so it can shape the output for that source.
                List<Model.tempstatus> tempstatuslist = statusbll.GetTempModelList(statusCount, where, " id asc", "tbl_sms_status_temp");//获取短信状态信息
                retval = CreateGbkResponseXml.getStatusXml(tempstatuslist, "tbl_sms_status_temp");
                // Only non-empty results are logged; the XML is still written when the list is
                // empty.
                if (tempstatuslist != null && tempstatuslist.Count > 0)
                {
                    Common.LogsHelper.Status("短信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}",
                    Common.Utils.GetIp(), userid, username, tempstatuslist.Count, retval);
                }
                Response.Write(retval);

            }
            catch (Exception msg)
            {
                Common.LogsHelper.Error("statusApiGBK # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}",
                    Common.Utils.GetIp(), userid, username, statusNum, action);
                Common.LogsHelper.Error("statusApiGBK # reports # {0}", msg.Message);
                Common.LogsHelper.Error("statusApiGBK # reports # {0}", msg.Source);
                Common.LogsHelper.Error("statusApiGBK # reports # {0}", msg.ToString());
                Common.LogsHelper.Error(msg);

                // The exception message is appended to the client-facing error text with code 5.
                retval = CreateGbkResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + msg.Message);
                Response.Write(retval);
            }
        }
        else if (action.Equals("customquery"))
        {
            string customtaskid = Request["customtaskid"];
            string customstatus = Request["customstatus"];
            string mobile = Request["mobile"];

            // The window runs from midnight 21 days before today to 23:59:59 today. endTime is
            // used only to compute endweek; the addtime filter below applies only the lower bound.
            string startTime = DateTime.Now.AddDays(-21).ToString("yyyy-MM-dd") + " 00:00:00";
            string endTime = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";

            DateTime st = DateTime.Parse(startTime);
            DateTime et = DateTime.Parse(endTime);

            // Integer division by 7 turns the day of the year into a week index: days 1 to 6 give
            // 0, day 7 gives 1, and day 45 gives 6.
            int startweek = st.DayOfYear / 7;//开始时间的年排位周
            int endweek = et.DayOfYear / 7;//结束时间的年排位周

            string retval = "";
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(userid))
            {
                retval = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(retval);
                Response.End();
            }

            if (statusNum != null && statusNum != "")
            {
                statusNum = statusNum.Trim();
                if (!DataValidate.IsNumber(statusNum))
                {
                    retval = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                    Response.Write(retval);
                    Response.End();
                }
            }

            UserBLL ubll = new UserBLL();
            user u = ubll.GetModel(username, pwd, userid); //用户信息
            if (u == null || !DataValidate.IsNumber(userid))
            {
                retval = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(retval);
                Response.End();
            }
            if (!ispass(pwd))
            {
                retval = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(retval);
                Response.End();
            }
            if (u.isstatus == 0) //判断此用户是否允许查看状态报告
            {
                retval = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
                Response.Write(retval);
                Response.End();
            }

            // At least one of customtaskid or mobile must be numeric. If both are missing or
            // non-numeric, the request ends with code 1.
            if (string.IsNullOrEmpty(customtaskid) || !DataValidate.IsNumber(customtaskid))
            {
                if (string.IsNullOrEmpty(mobile) || !DataValidate.IsNumber(mobile))
                {
                    retval = CreateResponseXml.getErrorStatusXml("1", "任务ID或手机号码不能同时为空");
                    Response.Write(retval);
                    Response.End();
                }
            }


            StringBuilder where = new StringBuilder();

            where.Append(" userid=").Append(userid).Append(" ");
            // A non-numeric mobile can still reach this point when the task ID is valid, so single
            // quotes are doubled before the value is placed inside the quoted literal.
            if (!string.IsNullOrEmpty(mobile))
            {
                where.Append("and Mobile='").Append(mobile.Trim().Replace("'", "''")).Append("' ");
            }
            // The task ID is trimmed before the check and before it is appended, so surrounding
            // spaces do not reject a valid number.
            if (!string.IsNullOrEmpty(customtaskid) && DataValidate.IsNumber(customtaskid.Trim()))
            {
                where.Append("and taskid=").Append(customtaskid.Trim()).Append(" ");
            }
            where.Append("and addtime>='").Append(startTime).Append("' ");
            where.Append(" ").Append(MyPage.weekIndexStr(startweek, endweek)).Append(" ");
            // The status filter is added only for a numeric value; otherwise every status in the
            // window is returned.
            if (!string.IsNullOrEmpty(customstatus) && DataValidate.IsNumber(customstatus))
            {
                where.Append("and status=").Append(customstatus).Append(" ");
            }

            StatusBLL statusbll = new StatusBLL();

            try// ''输出信息 # 输出报告
            {



                int recordCount = 0;
                // This fetches page 1 with a page size of 20000, ordered by mid descending so the
                // newest rows come first. The total match count is returned through recordCount
                // but is not used afterwards.
                List<_status> statuslist = statusbll.GetPageList(20000, 1, where.ToString(), " * ", ref recordCount, "order by mid desc", "tbl_sms_log");
                retval = CreateResponseXml.getCustomStatusXml(statuslist);

                if (statuslist != null && statuslist.Count > 0)
                {
                    Common.LogsHelper.Status("输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}",
                    Common.Utils.GetIp(), userid, username, statuslist.Count, retval);
                }
                Response.Write(retval);

            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("statusApiGBK # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}",
                      Common.Utils.GetIp(), userid, username, statusNum, action);
                Common.LogsHelper.Error("statusApiGBK # reports # {0}", ex.Message);
                Common.LogsHelper.Error("statusApiGBK # reports # {0}", ex.Source);
                Common.LogsHelper.Error("statusApiGBK # reports # {0}", ex.ToString());
                Common.LogsHelper.Error(ex);

                retval = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
                Response.Write(retval);
            }
            finally
            {
                // The finally block ends the response after both a successful write and an error
                // write, so nothing further is appended to the XML.
                Response.End();
            }
        }
        else
        {
            // Any action other than "query" or "customquery" gets error code 4.
            string sretval = CreateGbkResponseXml.getErrorStatusXml("4", "参数不正确");
            Response.Write(sretval);
            Response.End();
        }
    }

    public bool ispass(string str)
    {
        return true;
    }
}
