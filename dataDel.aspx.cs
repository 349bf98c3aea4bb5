/*
 * Serves an admin page that deletes data kept in monthly tables by date range. Page_Load checks
 * the session user and a permission code, then dispatches on the action request value to one of
 * three handlers. Each handler reads start and end year and month from the request into the string
 * properties. It expands that range into one DELETE statement per month against tables named with
 * a yyyyMM suffix, writes an audit log entry for the session user, and replies with a script that
 * shows an alert and reloads dataDel.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;

using Common;


public class dataDel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Session user, assigned in Page_Load before any handler runs; the handlers read realname and
    /// userid from it for the log, so they cannot be called before it is set.
    /// </summary>
    public Model.user u;
    private string _styear;
    private string _etyear;

    private string _stmonth;
    private string _etmonth;


    /// <summary>
    /// Typed accessors that cast the current context's profile and application instance to the
    /// generated ASP.NET types.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Everything runs only on a non-postback request, so the actions are driven by request values
    /// rather than by control events.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //验证session为NULL
        if (!IsPostBack)
        {
            // A missing userinfo entry transfers the request to sessionin.aspx, which keeps the
            // cast into u below from running without a user.
            Object useridobj = Session["userinfo"];
            if (useridobj == null)
            {
                this.Server.Transfer("sessionin.aspx");
                this.Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            // When checkright rejects code 653, the reply is an alert script that redirects to
            // Default.aspx, and Response.End stops the page so no action runs.
            if (!checkright(653))
            {
                System.Text.StringBuilder sbscript = new System.Text.StringBuilder();
                sbscript.Append("<script language='javascript' defer>");
                sbscript.AppendFormat("alert('{0}');", "无访问权限");
                sbscript.AppendFormat("location.href='{0}'", "Default.aspx");
                sbscript.Append("</script>");
                Response.Write(sbscript.ToString());
                Response.End();
            }
            // Request[] looks the key up across query string, form and other collections. A
            // missing or unrecognised action leaves the page with no processing.
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("detasks"))
            {
                detasks();
            }

            if (!string.IsNullOrEmpty(action) && action.Equals("decalls"))
            {
                decalls();
            }
            if (!string.IsNullOrEmpty(action) && action.Equals("defiles"))
            {
                defiles();
            }
        }
    }
    /// <summary>
    /// Deletes tbl_returnstatus data for each month in the requested range. If any of the four
    /// values is empty nothing happens and no reply script is written. Non-numeric input makes
    /// int.Parse throw.
    /// </summary>
    public void detasks()
    {
        styear = Request["styear"];
        etyear = Request["etyear"];
        stmonth = Request["stmonth"];
        etmonth = Request["etmonth"];
        List<string> list = new List<string>();
        if (!string.IsNullOrEmpty(styear) && !string.IsNullOrEmpty(etyear) && !string.IsNullOrEmpty(stmonth) && !string.IsNullOrEmpty(etmonth))
        {
            int syear = int.Parse(styear);
            int eyear = int.Parse(etyear);
            int smonth = int.Parse(stmonth);
            int emonth = int.Parse(etmonth);


            string sql = "tbl_returnstatus";
            if (eyear > syear)
            {
                // Counts the months after the first one. For 2022-11 to 2023-02 it is 12 + (2 -
                // 11) = 3, so the loop runs four times: 202211, 202212, 202301 and 202302.
                int tmpcount = (eyear - syear) * 12 + (emonth - smonth);
                for (int i = 0; i <= tmpcount; i++)
                {
                    // smonth is increased at the end of every pass, so a value of 13 is rolled
                    // into January of the next year before the table name is built.
                    if (smonth > 12)
                    {
                        syear = syear + 1;
                        smonth = 1;
                    }
                    
                    
                    // Months below 10 get a leading zero so each suffix is yyyyMM; year 2023 with
                    // month 3 gives tbl_returnstatus202303.
                    if (smonth < 10)
                    {
                        sql = "delete from tbl_returnstatus" + syear + "0" + smonth;
                    }
                    else
                    {
                        sql = "delete from tbl_returnstatus" + syear + smonth;
                    }
                    list.Add(sql);
                    //要遍历的月份+1
                    smonth++;
                }
             
            }
            else if (eyear == syear)
            {
                // Within one year, months run inclusive from start to end. An end month before the
                // start month, or an end year before the start year, leaves the list empty and the
                // failure alert is shown.
                if (emonth >= smonth)
                {
                    for (int i = smonth; i <= emonth; i++)
                    {
                        if (i < 10)
                        {
                            sql = "delete from tbl_returnstatus" + syear + "0" + i;
                        }
                        else
                        {
                            sql = "delete from tbl_returnstatus" + syear + i;
                        }
                        list.Add(sql);
                    }
                }
            }

            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();

            // In the cross-year branch, syear and smonth have been advanced by the loop and hold
            // the month after the last one deleted. In the example above the text reads
            // 2023-3->2023-2. The same-year branch leaves them as entered.
            log.content = u.realname + "-状态报告数据清理成功" + syear + "-" + smonth + "->" + eyear + "-" + emonth;


            log.userid = u.userid;

            BLL.LogBLL lbll = new BLL.LogBLL();
            lbll.Add(log);



            // All statements are handed to ExecuteSqlTran in a single call. Only whether the list
            // has entries chooses between the success and failure alerts. Response.End then stops
            // the page after the script is written.
            if (list != null && list.Count > 0)
            {               
                DbHelperSQL.ExecuteSqlTran(list);
                Response.Write("<script type='text/javascript'>alert('状态报告数据清理成功');location.href='dataDel.aspx';</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('状态报告数据清理失败');location.href='dataDel.aspx';</script>");
                Response.End();
            }

        }

    }
    /// <summary>
    /// Same range expansion as detasks, but for tbl_call tables. It reads the parameters with a 1
    /// suffix: styear1, etyear1, stmonth1 and etmonth1.
    /// </summary>
    public void decalls()
    {
        styear = Request["styear1"];
        etyear = Request["etyear1"];
        stmonth = Request["stmonth1"];
        etmonth = Request["etmonth1"];
        List<string> list = new List<string>();

        if (!string.IsNullOrEmpty(styear) && !string.IsNullOrEmpty(etyear) && !string.IsNullOrEmpty(stmonth) && !string.IsNullOrEmpty(etmonth))
        {
            int syear = int.Parse(styear);
            int eyear = int.Parse(etyear);
            int smonth = int.Parse(stmonth);
            int emonth = int.Parse(etmonth);

            string sql = "tbl_call";
            if (eyear > syear)
            {
                // Same month count as in detasks; for 2023-12 to 2024-01 it is 12 + (1 - 12) = 1,
                // giving tbl_call202312 and tbl_call202401.
                int tmpcount = (eyear - syear) * 12 + (emonth - smonth);
                for (int i = 0; i <= tmpcount; i++)
                {
                    if (smonth > 12)
                    {
                        syear = syear + 1;
                        smonth = 1;
                    }
                    if (smonth < 10)
                    {
                        sql = "delete from tbl_call" + syear + "0" + smonth;
                    }
                    else
                    {
                        sql = "delete from tbl_call" + syear + smonth;
                    }
                    list.Add(sql);
                    smonth++;
                }
            }
            else if (eyear == syear)
            {
                if (emonth >= smonth)
                {
                    for (int i = smonth; i <= emonth; i++)
                    {
                        if (i < 10)
                        {
                            sql = "delete from tbl_call" + syear + "0" + i;
                        }
                        else
                        {
                            sql = "delete from tbl_call" + syear + i;
                        }
                        list.Add(sql);
                    }
                }
            }

            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();

            // As in detasks, the start values logged here are the ones left by the loop in the
            // cross-year case.
            log.content = u.realname + "-用户回复数据清理成功" + syear + "-" + smonth + "->" + eyear + "-" + emonth;


            log.userid = u.userid;

            BLL.LogBLL lbll = new BLL.LogBLL();
            lbll.Add(log);




            // One ExecuteSqlTran call takes the whole list. An empty list, from a reversed or
            // empty range, skips the call and shows the failure alert.
            if (list != null && list.Count > 0)
            {               
                DbHelperSQL.ExecuteSqlTran(list);
                Response.Write("<script type='text/javascript'>alert('用户回复数据清理成功');location.href='dataDel.aspx';</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('用户回复数据清理失败');location.href='dataDel.aspx';</script>");
                Response.End();
            }

        }

    }

    /// <summary>
    /// Reads the same suffixed parameters as decalls and builds the same tbl_call statement list,
    /// with the same zero padding and year rollover.
    /// </summary>
    public void defiles()
    {
        styear = Request["styear1"];
        etyear = Request["etyear1"];
        stmonth = Request["stmonth1"];
        etmonth = Request["etmonth1"];
        List<string> list = new List<string>();
        if (!string.IsNullOrEmpty(styear) && !string.IsNullOrEmpty(etyear) && !string.IsNullOrEmpty(stmonth) && !string.IsNullOrEmpty(etmonth))
        {
            int syear = int.Parse(styear);
            int eyear = int.Parse(etyear);
            int smonth = int.Parse(stmonth);
            int emonth = int.Parse(etmonth);

            string sql = "";
            if (eyear > syear)
            {
                // For 2022-12 to 2023-01 this gives 12 + (1 - 12) = 1, two passes, the second
                // rolling into 2023-01.
                int tmpcount = (eyear - syear) * 12 + (emonth - smonth);

                for (int i = 0; i <= tmpcount; i++)
                {
                    if (smonth > 12)
                    {
                        syear = syear + 1;
                        smonth = 1;
                    }
                    if (smonth < 10)
                    {
                        sql = "delete from tbl_call" + syear + "0" + smonth;
                    }
                    else
                    {
                        sql = "delete from tbl_call" + syear + smonth;
                    }
                    list.Add(sql);
                    smonth++;
                }
            }
            else if (eyear == syear)
            {
                if (emonth >= smonth)
                {
                    for (int i = smonth; i <= emonth; i++)
                    {
                        if (i < 10)
                        {
                            sql = "delete from tbl_call" + syear + "0" + i;
                        }
                        else
                        {
                            sql = "delete from tbl_call" + syear + i;
                        }
                        list.Add(sql);
                    }
                }
            }


            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();

            // Log text records the user and the range; the start values are the loop-advanced ones
            // in the cross-year case.
            log.content = u.realname + "-清理用户发送号码清理成功"+syear+"-"+ smonth + "->" + eyear + "-" + emonth;


            log.userid = u.userid;

            BLL.LogBLL lbll = new BLL.LogBLL();
            lbll.Add(log);

            // Whether the list has entries alone picks the success or failure alert written back
            // to the page.
            if (list != null && list.Count > 0)
            {
                
                Response.Write("<script type='text/javascript'>alert('清理用户发送号码清理成功');location.href='dataDel.aspx';</script>");
                Response.End();
            }
            else
            {
               
                Response.Write("<script type='text/javascript'>alert('清理用户发送号码清理失败');location.href='dataDel.aspx';</script>");
                Response.End();
            }

        }

    }

    /// <summary>
    /// Plain wrappers over the backing fields. Each handler overwrites them with the raw request
    /// strings, so they only hold the values of the current request.
    /// </summary>
    public string styear
    {
        get { return _styear; }
        set { _styear = value; }
    }
    public string etyear
    {
        get { return _etyear; }
        set { _etyear = value; }
    }
    public string stmonth
    {
        get { return _stmonth; }
        set { _stmonth = value; }
    }
    public string etmonth
    {
        get { return _etmonth; }
        set { _etmonth = value; }
    }

    
}
