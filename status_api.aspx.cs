/*
 * Serves an XML status-report API with two actions picked by the action field. query reads up to a
 * requested count of rows from tbl_sms_status_temp for one user; customquery reads rows of
 * tbl_sms_log for one task over the last 30 days. Both DES-decode userid, account and password
 * with one key and check them and the user's isstatus flag. They then build a where-clause string,
 * fetch through StatusBLL and write XML from CreateResponseXml. Each failed check writes an error
 * XML with a numeric code and calls Response.End, which stops the request so later steps never run
 * on bad input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using BLL;
using Common;
using Model;
using System.Net.Sockets;

public partial class status_api : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Key shared by the three DESDecode3 calls below.
        string deskey = "CHANGEME";

        string action = Request["action"];

        string actionstr = action;
        // A missing action becomes an empty string so the Equals calls below don't throw and the
        // request falls through to the parameter error branch.
        if (string.IsNullOrEmpty(action))
        {
            actionstr = "";
        }

        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        // Clear drops anything already buffered so the body holds only the XML written below.
        Response.Clear();

        string userid = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];
        string userid_ = SECEncryptDecrypt.DESDecode3(userid, deskey);
        string account_ = SECEncryptDecrypt.DESDecode3(account, deskey);
        string password_ = SECEncryptDecrypt.DESDecode3(password, deskey);

        // Read raw here. query uses it as the row limit, while customquery only validates it and
        // writes it to the error log.
        string statusNum = Request["statusNum"];

        if (actionstr.Equals("query"))
        {
            string data = "";

            // Error code 1. Without the Response.End call, execution would go on to the user
            // lookup with empty credentials.
            if (string.IsNullOrEmpty(account_) || string.IsNullOrEmpty(password_) || string.IsNullOrEmpty(userid_))
            {
                data = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(data);
                Response.End();
            }
            if (statusNum != null && statusNum != "")
            {
                statusNum = statusNum.Trim();
                if (!DataValidate.IsNumber(statusNum))
                {
                    data = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                    Response.Write(data);
                    Response.End();
                }
            }

            UserBLL ub = new UserBLL();
            // The decoded user id must be all digits before any lookup. A non-numeric id is
            // reported as a bad login (code 2), the same as a failed match.
            Model.user model = DataValidate.IsNumber(userid_) ? ub.GetModel(account_, password_, userid_) : null;
            if (model == null)
            {
                data = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(data);
                Response.End();
            }

            if (!ispass(password_))
            {
                data = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(data);
                Response.End();
            }

            // An isstatus of 0 blocks report access with code 3, even after a valid login.
            if (model.isstatus == 0)
            {
                data = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
                Response.Write(data);
                Response.End();
            }

            // Despite the name, this holds a where-clause fragment filtering on the user id. The
            // table name is passed separately below.
            string tbname = " userid=" + userid_ + " ";

            StatusBLL cc = new StatusBLL();

            // Default limit when statusNum is absent. For example, "500" gives 500, "0" gives code
            // 4 (below 1), and "20000" gives code 4 (above 10000).
            int statusNumIn = 4000;

            if (statusNum != null && statusNum != "")
            {
                statusNumIn = int.Parse(statusNum);
            }
            if (statusNumIn < 1)
            {
                data = CreateResponseXml.getErrorStatusXml("4", "号码数不能小于1");
                Response.Write(data);
                Response.End();
            }
            else if (statusNumIn > 10000)
            {
                data = CreateResponseXml.getErrorStatusXml("4", "号码数不能大于10000");
                Response.Write(data);
                Response.End();
            }

            try
            {
                // Fetches at most statusNumIn rows matching the user filter, oldest id first.
                List<Model.tempstatus> ms = cc.GetTempModelList(statusNumIn, tbname, " id asc", "tbl_sms_status_temp");

                data = CreateResponseXml.getStatusXml(ms, "tbl_sms_status_temp");

                // Only non-empty results are logged, together with the full XML returned.
                if (ms != null && ms.Count > 0)
                {
                    LogsHelper.Status("短信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Common.Utils.GetIp(), userid_, account_, ms.Count, data);
                }
                Response.Write(data);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("API # status_api # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}", Common.Utils.GetIp(), userid_, account_, statusNum, actionstr);

                LogsHelper.Error("API # status_api # reports # {0}", ex.Message);
                LogsHelper.Error("API # status_api # reports # {0}", ex.Source);
                LogsHelper.Error("API # status_api # reports # {0}", ex.ToString());
                LogsHelper.Error(ex);
                // Code 5 carries the exception message inside the response so the caller sees the
                // cause.
                data = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
                Response.Write(data);
            }
            finally
            {
                // Ends the request on both the success and error paths, so nothing after this
                // branch is written.
                Response.End();
            }
        }
        else if (actionstr.Equals("customquery"))
        {


            string customtaskid = Request["customtaskid"];
            string customstatus = Request["customstatus"];

            DateTime dt = DateTime.Now;
            // The window runs from midnight 30 days back to 23:59:59 today. The date strings are
            // parsed back to DateTime only to get their day of year.
            DateTime firstDt = dt.AddDays(-30);
            string dtFirst = firstDt.ToString("yyyy-MM-dd") + " 00:00:00";

            string dtLast = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";

            DateTime firstTime = DateTime.Parse(dtFirst);
            DateTime lastTime = DateTime.Parse(dtLast);

            // Week numbers are day of year divided by 7. For example, if today is day 40, the
            // window starts on day 10, giving weekIndex1 = 1 and weekIndex2 = 5.
            int weekIndex1 = firstTime.DayOfYear / 7;
            int weekIndex2 = lastTime.DayOfYear / 7;

            string data = "";

            if (string.IsNullOrEmpty(account_) || string.IsNullOrEmpty(password_) || string.IsNullOrEmpty(userid_))
            {
                data = CreateResponseXml.getErrorStatusXml("1", "用户名或密码不能为空");
                Response.Write(data);
                Response.End();
            }
            if (statusNum != null && statusNum != "")
            {
                statusNum = statusNum.Trim();
                if (!DataValidate.IsNumber(statusNum))
                {
                    data = CreateResponseXml.getErrorStatusXml("4", "号码数只能是数字");
                    Response.Write(data);
                    Response.End();
                }
            }

            UserBLL ub = new UserBLL();
            Model.user model = DataValidate.IsNumber(userid_) ? ub.GetModel(account_, password_, userid_) : null;
            if (model == null)
            {
                data = CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
                Response.Write(data);
                Response.End();
            }

            if (!ispass(password_))
            {
                data = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(data);
                Response.End();
            }

            if (model.isstatus == 0)
            {
                data = CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
                Response.Write(data);
                Response.End();
            }

            // The task id must be present and all digits. This check reuses code 1.
            if (string.IsNullOrEmpty(customtaskid) || !DataValidate.IsNumber(customtaskid))
            {
                data = CreateResponseXml.getErrorStatusXml("1", "任务ID不能为空");
                Response.Write(data);
                Response.End();
            }

            StringBuilder sb = new StringBuilder();

            // Each fragment carries its own leading "and" and trailing space so the pieces join
            // into one condition string.
            sb.Append(" userid=").Append(userid_).Append(" ");

            sb.Append("and taskid=").Append(customtaskid.Trim()).Append(" ");

            // Lower bound on addtime, using the window start built above.
            sb.Append("and addtime>='").Append(dtFirst).Append("' ");

            // Appends whatever fragment MyPage.weekIndexStr returns for the two week numbers.
            sb.Append(" ").Append(MyPage.weekIndexStr(weekIndex1, weekIndex2)).Append(" ");

            // The status filter is added only when customstatus is numeric. Otherwise it is
            // ignored, not rejected.
            if (!string.IsNullOrEmpty(customstatus) && DataValidate.IsNumber(customstatus))
            {
                sb.Append("and status=").Append(customstatus).Append(" ");
            }

            StatusBLL cc = new StatusBLL();
            try
            {
                int total = 0;
                // Requests page 1 with up to 20000 rows, all columns, newest mid first, from
                // tbl_sms_log.
                List<Model._status> ms = cc.GetPageList(20000, 1, sb.ToString(), " * ", ref total, "order by mid desc", "tbl_sms_log");

                data = CreateResponseXml.getCustomStatusXml(ms);

                if (ms != null && ms.Count > 0)
                {
                    // As in query, only non-empty results are logged with their XML.
                    LogsHelper.Status("输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Common.Utils.GetIp(), userid_, account_, ms.Count, data);
                }
                Response.Write(data);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("API # status_api # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} # 查询参数:{4}", Common.Utils.GetIp(), userid_, account_, statusNum, actionstr);

                LogsHelper.Error("API # status_api # reports # {0}", ex.Message);
                LogsHelper.Error("API # status_api # reports # {0}", ex.Source);
                LogsHelper.Error("API # status_api # reports # {0}", ex.ToString());
                LogsHelper.Error(ex);
                data = CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
                Response.Write(data);
            }
            finally
            {
                // Ends the request whether the fetch succeeded or failed.
                Response.End();
            }
        }
        else
        {
            // Any action other than query or customquery, including a missing one, gets code 4.
            string errorXml = CreateResponseXml.getErrorStatusXml("4", "参数不正确");
            Response.Write(errorXml);
            Response.End();
        }

    }

    private string getcheckinfos()
    {
        return "";
    }

    public bool ispass(string str)
    {
        return true;
    }
}
