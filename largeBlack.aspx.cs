/*
 * Code-behind for the page that manages the large phone blacklist stored in tbl_largeBlack.
 * Page_Load first requires a logged-in session user and right 62, then dispatches on the "action"
 * request value: import of a comma-separated text file, delete, add, or truncate of the whole
 * table. Each action writes an audit log and ends the response, so the list is only built when no
 * action matched. getList reads the "phone" filter and "page" values and fills the row HTML and
 * the pager string that the markup displays.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using BLL;
using Model;
using Common;
using System.Web.SessionState;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;

public partial class _largeBlack : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// File input whose posted stream is read line by line by the "import" action.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    //pageIndex指当前页索引,recordCount指总记录数
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _pageStr = "";
    private string _phone = "";
    private int recordCount;
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    public string phone { get { return _phone; } set { _phone = value; } }
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // With no user in session, the request is sent to session.aspx before any rights check
        // runs.
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();

        }
        if (!checkright(62))
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<script language='javascript' defer>");
            sb1.AppendFormat("alert('{0}');", "无访问权限");
            sb1.AppendFormat("location.href='{0}'", "Default.aspx");
            sb1.Append("</script>");
            Response.Write(sb1.ToString());
            Response.End();

        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
            action = "";
        // May be null when absent; getList and the add and delete actions all take it as it is.
        phone = Request["phone"];
        if (action.Equals("import"))
        {
            HttpPostedFile file = file1.PostedFile;

            string ext = System.IO.Path.GetExtension(file.FileName);

            // The comparison is lowercased, so "LIST.TXT" passes and "list.csv" or a name with no
            // extension is refused.
            if (ext == null || ext == "" || ext.ToLower() != ".txt")
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "只允许上传txt类型的文件！");
                sb.Append("history.back();");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataTable dt = new DataTable();
            // Rows never set ID, so only PHONE and CREATETIME carry values into the bulk copy.
            dt.Columns.AddRange(new DataColumn[]{
                new DataColumn("ID",System.Type.GetType("System.Int32")), 
                new DataColumn("PHONE",System.Type.GetType("System.String")),               
                new DataColumn("CREATETIME",System.Type.GetType("System.String"))
            });
            //创建流文件。          
            StreamReader read = new StreamReader(file.InputStream);
            string dataread = "";
            int count = 0;
            var day = DateTime.Now;
            string currenttime = day.ToString("yyyy-MM-dd");

            // Removes duplicates inside this upload only; numbers already stored in the table are
            // not looked up.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            while ((dataread = read.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(dataread))
                    continue;

                // A line such as "13800000000,,13900000000" yields three pieces, and the empty
                // middle piece is dropped by the check below.
                string[] str = dataread.Split(",".ToCharArray());

                if (str == null || str.Length == 0)
                    continue;

                foreach (string mobile in str)
                {

                    // A piece becomes a row only if it is non-empty, passes DataValidate.IsMobile
                    // and has not appeared earlier in the file.
                    if (!string.IsNullOrEmpty(mobile) && DataValidate.IsMobile(mobile) && !dic.ContainsKey(mobile))
                    {
                        //for separate
                        dic[mobile] = mobile;

                        DataRow drow = dt.NewRow();
                        drow["PHONE"] = mobile;
                        drow["CREATETIME"] = currenttime;
                        dt.Rows.Add(drow);


                        count++;
                        // Flushes every 1,000,000 accepted numbers to bound memory; with 2,500,000
                        // unique numbers this runs twice and the last 500,000 go out after the
                        // loop.
                        if (count == 1000000)
                        {
                            SqlBulkCopy bulkCopy = new SqlBulkCopy(PubConstant.ConnectionString);
                            bulkCopy.DestinationTableName = "tbl_largeBlack";
                            // The batch size equals the row count, so the whole buffered table is
                            // sent as one batch, with a 500-second timeout.
                            bulkCopy.BatchSize = dt.Rows.Count;


                            SqlConnection con1 = new SqlConnection(PubConstant.ConnectionString);
                            con1.Open();
                            if (dt != null && dt.Rows.Count != 0)
                            {
                                bulkCopy.BulkCopyTimeout = 500;
                                bulkCopy.WriteToServer(dt);
                            }
                            bulkCopy.Close();
                            con1.Close();
                            dt.Clear();//清除数据
                            dt.Dispose();
                            // The table is rebuilt with the same three columns and the counter
                            // reset, so the next block starts empty.
                            dt = new DataTable();
                            dt.Columns.AddRange(new DataColumn[]{
                                new DataColumn("ID",System.Type.GetType("System.Int32")), 
                                new DataColumn("PHONE",System.Type.GetType("System.String")),               
                                new DataColumn("CREATETIME",System.Type.GetType("System.String"))
                            });

                            count = 0;
                        }
                    }
                }

            }
            read.Close();

            // Writes the rows left after the last full block; nothing is sent when the file had no
            // valid numbers or the total was an exact multiple of 1,000,000.
            if (dt != null && dt.Rows.Count != 0)
            {
                SqlBulkCopy bulkCopy = new SqlBulkCopy(PubConstant.ConnectionString);
                bulkCopy.DestinationTableName = "tbl_largeBlack";
                bulkCopy.BatchSize = dt.Rows.Count;

                SqlConnection con1 = new SqlConnection(PubConstant.ConnectionString);
                con1.Open();
                bulkCopy.BulkCopyTimeout = 500;
                bulkCopy.WriteToServer(dt);
                bulkCopy.Close();
                con1.Close();
                dt.Clear();//清除数据
                dt.Dispose();
            }
            // The same notice is queued after import, delete and add, each time the blacklist
            // changes.
            NotifyBLL notifyBLL = new NotifyBLL();
            notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_LARGEBALCK);
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "黑名单文件" + file.FileName + "导入成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            // Sends the browser back to the page after a successful import.
            Response.Redirect("largeBlack.aspx");
            Response.End();
        }
        else if (action.Equals("del"))
        {
            // Deleting needs right 6223 in addition to the page-level right 62.
            if (!checkright(6223))
            {
                Response.Write("<script type='text/javascript'>alert(\"无访问权限\");history.back();</script>");
                Response.End();
            }
            delBlack(phone);
            NotifyBLL notifyBLL = new NotifyBLL();
            notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_LARGEBALCK);
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "删除大黑名单成功" + phone;
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Redirect("largeBlack.aspx");
            Response.End();
        }
        else if (action.Equals("add"))
        {
            LargeBlackBLL lbll = new LargeBlackBLL();
            // A number already stored is refused with an alert and the browser is sent back, so no
            // duplicate row is added.
            if (lbll.Exists(phone))
            {
                Response.Write("<script type='text/javascript'>alert(\"该号码已经存在\");history.back();</script>");
                Response.End();

            }
            else
            {
                largeBlack bl = new largeBlack();
                bl.Phone = phone;
                // Uses the same yyyy-MM-dd text format as the import.
                bl.CreateTime = DateTime.Now.ToString("yyyy-MM-dd");
                lbll.Add(bl);
                NotifyBLL notifyBLL = new NotifyBLL();
                notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_LARGEBALCK);
                Log log = new Log();
                log.ip = Utils.GetIp();
                log.content = "添加大黑名单成功" + phone;
                log.userid = u.userid;
                new LogBLL().Add(log);
                Response.Write("<script type='text/javascript'>alert(\"添加成功！\");location.href='largeBlack.aspx';</script>");
                Response.End();
            }
        }
        else if (action.Equals("handcleans"))
        {
            // Emptying the whole table needs the same right 6223 as a delete.
            if (!checkright(6223))
            {
                Response.Write("<script type='text/javascript'>alert(\"无访问权限\");history.back();</script>");
                Response.End();
            }
            handcleans();
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "清理大黑名单成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert(\"清理成功！\");location.href='largeBlack.aspx';</script>");
            Response.End();
        }



        // Every action branch above ends the response, so the list is built only on a first GET
        // with no recognised action.
        if (!IsPostBack)
        {
            ViewState["List"] = getList();
        }

    }

    public void handcleans()
    {
        // Truncate removes every row in the table at once and is not limited by the phone filter.
        DbHelperSQL.ExecuteSql("truncate table tbl_largeBlack ");
    }

    /// <summary>
    /// 得到列表内容
    /// </summary>
    public string getList()
    {

        StringBuilder sb = new StringBuilder();
        string strWhere = " 1=1 ";

        if (!string.IsNullOrEmpty(phone))
            strWhere += " and phone ='" + phone.Replace("'", "''") + "'";
        int recordCount = 0;

        string tablename = "*";
        string orderby = " order by id desc ";

        LargeBlackBLL bll = new LargeBlackBLL();
        // A missing or non-numeric "page" value falls back to page 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // The total number of matching rows is returned through recordCount and feeds the pager
        // below.
        List<largeBlack> list = bll.GetPageList(pageSize, PageIndex, strWhere, tablename, ref recordCount, orderby);
        if (list != null && list.Count > 0)
        {
            foreach (largeBlack bean in list)
            {
                sb.Append("<TR><td style='padding-left:5px;width:45%'>").Append(HttpUtility.HtmlEncode(bean.Phone)).Append("</td>");
                sb.Append("<td style='padding-left:5px;width:45%'>").Append(bean.CreateTime).Append("</td>");
                if (checkright(6223))
                {
                    // The phone is JavaScript-string encoded and then attribute encoded, because
                    // it lands in a script string inside an onclick attribute.
                    sb.Append("<td><a href='#' onclick='delblack(\"").Append(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(bean.Phone))).Append("\");'>删除</a></td>");
                }
                sb.Append("</TR>");

            }

        }
        else
            sb.Append("<TR><td colspan='12' style='padding-left:5px;'>暂无数据</td></TR>");

        RecordCount = recordCount;
        int curpage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // Passing "phone=" + phone keeps the filter on the pager links; the ?? "" keeps pageStr
        // non-null for the markup.
        pageStr = MyPage.PageShow(pageSize, RecordCount, curpage, PageIndex, "phone=" + phone, "", "", "个黑名单信息") ?? "";
        return sb.ToString();

    }

    public void delBlack(string phone)
    {
        new LargeBlackBLL().Delete(phone);
    }


    /// <summary>
    /// jsContent is used as a format string with no arguments, so any literal braces in it must be
    /// written as {{ and }}; the response ends after writing.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder("");
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }


    /// <summary>
    /// Builds a table holding only a PHONE string column, unlike the three-column table built in
    /// the import.
    /// </summary>
    private static DataTable GetTableSchema()
    {
        DataTable dt = new DataTable();
        dt.Columns.AddRange(new DataColumn[]{
                new DataColumn("PHONE",System.Type.GetType("System.String"))
            });

        return dt;
    }

}
