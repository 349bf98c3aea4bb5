/*
 * Manages a list of phone numbers kept in table tbl_largeWhite. Page_Load requires a session user
 * and right 10103, then branches on the "action" request value. "import" reads an uploaded .txt
 * file and bulk-copies its unique valid numbers. "del", "add" and "handcleans" delete one number,
 * add one, or empty the table. Every one of these branches ends the response, so only a request
 * with no matching action reaches the final step, where getList builds the table rows and the
 * paging HTML and the rows go into ViewState.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Common;
using Model;
using BLL;

public partial class _largeWhite : Base, IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    private int recordCount;
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session user is handed to session.aspx, and processing of this page stops
        // there, so later code never sees a null userinfo.
        Object s= Session["userinfo"];
        if (s == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Right 10103 gates the whole page. Without it, a script alerts and sends the browser to
        // Default.aspx, and Response.End keeps the action branches from running.
        if (!checkright(10103))
        {
            System.Text.StringBuilder strRight = new System.Text.StringBuilder();
            strRight.Append("<script language='javascript' defer>");
            strRight.AppendFormat("alert('{0}');", "无访问权限");
            strRight.AppendFormat("location.href='{0}'", "Default.aspx");
            strRight.Append("</script>");
            Response.Write(strRight.ToString());
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        // A missing action becomes an empty string, so the Equals calls below never run on null.
        string action = Request["action"];
        if (string.IsNullOrEmpty(action)) { action = ""; }
        // phone feeds the add and del branches, and also the filter and paging link in getList.
        phone = Request["phone"];
        if (action.Equals("import"))
        {

            // The extension check ignores case, so ".TXT" passes. A missing or different extension
            // alerts, goes back, and ends the response before any reading.
            HttpPostedFile postedFile = file1.PostedFile;
            string ext = Path.GetExtension(postedFile.FileName);
            if (ext == null || ext == "" || ext.ToLower() != ".txt")
            {
                System.Text.StringBuilder strResult = new System.Text.StringBuilder();
                strResult.Append("<script language='javascript' defer>");
                strResult.AppendFormat("alert('{0}');", "只允许上传txt类型的文件！");
                strResult.Append("history.back();");
                strResult.Append("</script>");
                Response.Write(strResult.ToString());
                Response.End();
            }
            DataTable dt = new DataTable();
            // No column mappings are set on the SqlBulkCopy below, so it matches these columns to
            // tbl_largeWhite by position. ID is never filled and stays DBNull in each row.
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("ID",Type.GetType("System.Int32")),  
				new DataColumn("PHONE",Type.GetType("System.String")),  
				new DataColumn("CREATETIME",Type.GetType("System.String")),
			});
            StreamReader sr = new StreamReader(postedFile.InputStream);
            string record = "";
            int index = 0;
            // The date is taken once, so every row of one import gets the same yyyy-MM-dd value.
            string createtime = DateTime.Now.ToString("yyyy-MM-dd");
            // The dictionary removes repeats only within this upload. Numbers already in the table
            // are not looked up here.
            Dictionary<string, string> dllList = new Dictionary<string, string>();
            while ((record = sr.ReadLine()) != null)
            {
                if (!string.IsNullOrEmpty(record))
                {
                    // A line "A,B;" splits into "A", "B" and "", and the empty piece is skipped
                    // below.
                    string[] values = record.Split(",;".ToCharArray());
                    if (values != null && values.Length > 0)
                    {
                        foreach (string s1 in values)
                        {
                            if (!string.IsNullOrEmpty(s1))
                            {
                                if (DataValidate.IsMobile(s1))
                                {
                                    if (!dllList.ContainsKey(s1))
                                    {
                                        dllList[s1] = s1;

                                        DataRow newRow = dt.NewRow();
                                        newRow["PHONE"] = s1;
                                        newRow["CREATETIME"] = createtime;
                                        dt.Rows.Add(newRow);
                                        index = index + 1;
                                        // index counts rows in the current table. At 1,000,000
                                        // rows the chunk is written and a fresh table is started,
                                        // which bounds memory. For example, 2,500,000 unique
                                        // numbers give two writes here and a last write of 500,000
                                        // after the loop.
                                        if (index == 1000000)
                                        {
                                            // The bulk copy opens its own connection from the
                                            // connection string. BatchSize equal to the row count
                                            // sends the chunk as one batch, and the timeout is 500
                                            // seconds.
                                            SqlBulkCopy bcp = new SqlBulkCopy(PubConstant.ConnectionString);
                                            bcp.DestinationTableName = "tbl_largeWhite";
                                            bcp.BatchSize = dt.Rows.Count;
                                            SqlConnection myConnection = new SqlConnection(PubConstant.ConnectionString);
                                            myConnection.Open();
                                            if (dt != null && dt.Rows.Count > 0)
                                            {
                                                bcp.BulkCopyTimeout = 500;
                                                bcp.WriteToServer(dt);
                                            }
                                            bcp.Close();
                                            myConnection.Close();
                                            dt.Clear();
                                            dt.Dispose();
                                            // The new table must repeat the same three columns in
                                            // the same order, because the position mapping depends
                                            // on it.
                                            dt = new DataTable();
                                            dt.Columns.AddRange(new DataColumn[] {
                                                new DataColumn("ID",Type.GetType("System.Int32")),
                                                new DataColumn("PHONE",Type.GetType("System.String")),
                                                new DataColumn("CREATETIME",Type.GetType("System.String")),
                                           });
                                            index = 0;
                                        }
                                    }
                                }

                            }


                        }

                    }

                }
            }

            sr.Close();

            // This writes the rows left over after the last full chunk. If the file held no valid
            // numbers, nothing is written, but the notice and the log below still run.
            if (dt != null && dt.Rows.Count > 0)
            {
                SqlBulkCopy bcp = new SqlBulkCopy(PubConstant.ConnectionString);
                bcp.DestinationTableName = "tbl_largeWhite";
                bcp.BatchSize = dt.Rows.Count;
                SqlConnection myConnection = new SqlConnection(PubConstant.ConnectionString);
                myConnection.Open();
                bcp.BulkCopyTimeout = 500;
                bcp.WriteToServer(dt);
                bcp.Close();
                myConnection.Close();
                dt.Clear();
                dt.Dispose();

            }

            // A notice with key SMS_NOTICE_FILTER_LARGEWHITES is added after each change made by
            // import, add or del. Import also logs the client IP and the uploaded file name, then
            // reloads the page.
            NotifyBLL notifyBLL = new NotifyBLL();
            notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_LARGEWHITES);
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "白名单文件" + postedFile.FileName + "导入成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Redirect("largeWhite.aspx");
            Response.End();
        }
        else if (action.Equals("del"))
        {
            // Deleting needs the finer right 1010303. The same right guards handcleans and decides
            // whether getList draws delete links.
            if (!checkright(1010303))
            {
                Response.Write("<script type='text/javascript'>alert(\"无访问权限\");history.back();</script>");
                Response.End();
            }
            delBlack(phone);

            NotifyBLL notifyBLL = new NotifyBLL();
            notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_LARGEWHITES);

            Response.Redirect("largeWhite.aspx");
            Response.End();
        }
        else if (action.Equals("add"))
        {

            // An existing number is rejected first. A new number still has to be non-empty and
            // pass CommonsHelper.IsMobile, which is a different check from the
            // DataValidate.IsMobile used by import.
            LargeWhiteBLL bll = new LargeWhiteBLL();
            if (bll.Exists(phone))
            {
                Response.Write("<script type='text/javascript'>alert(\"该号码已经存在\");history.back();</script>");
                Response.End();

            }
            else
            {

                if (!string.IsNullOrEmpty(phone) && CommonsHelper.IsMobile(phone))
                {
                    largeWhite model = new largeWhite();
                    model.Phone = phone;
                    model.CreateTime = DateTime.Now.ToString("yyyy-MM-dd");
                    bll.Add(model);

                    NotifyBLL notifyBLL = new NotifyBLL();
                    notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_LARGEWHITES);

                    Model.Log log = new Model.Log();
                    log.ip = Utils.GetIp();
                    log.content = "白名单" + phone + "添加成功";
                    log.userid = u.userid;
                    new LogBLL().Add(log);

                    Response.Write("<script type='text/javascript'>alert(\"添加成功！\");location.href='largeWhite.aspx';</script>");
                    Response.End();
                }
                else
                {
                    Response.Write("<script type='text/javascript'>alert(\"添加失败，号码错误！\");location.href='largeWhite.aspx';</script>");
                    Response.End();
                }
            }
        }
        else if (action.Equals("handcleans"))
        {
            if (!checkright(1010303))
            {
                Response.Write("<script type='text/javascript'>alert(\"无访问权限\");history.back();</script>");
                Response.End();
            }
            // This branch empties the whole table and writes no notice or log.
            handcleans();
            Response.Write("<script type='text/javascript'>alert(\"清理成功！\");location.href='largeWhite.aspx';</script>");
            Response.End();
        }
        // Each action branch above ends the response, so only plain page requests reach this step.
        if (!IsPostBack)
        {
            ViewState["List"] = getList();
        }
    }

    public void handcleans()
    {
        // TRUNCATE removes every row at once, with no filter.
        DbHelperSQL.ExecuteSql(" truncate table tbl_largeWhite ");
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
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }

    public string phone { get { return _phone; } set { _phone = value; } }

    /// <summary>
    /// Builds one HTML row per phone on the requested page and sets RecordCount and pageStr as side
    /// effects.
    /// </summary>
    public string getList()
    {
        System.Text.StringBuilder strResult = new System.Text.StringBuilder();
        string strwhere = " 1=1 ";
        if (!string.IsNullOrEmpty(phone))
        {
            // Single quotes are doubled for the SQL literal. For example, a'b becomes phone
            // ='a''b'.
            strwhere += " and phone ='" + phone.Replace("'", "''") + "'";
        }
        int totalCount = 0;
        string fields = "*";
        string order = " order by id desc ";
        LargeWhiteBLL largeWhiteBLL = new LargeWhiteBLL();
        // The page number comes from the "page" request value, with 1 passed as the fallback. Each
        // page holds pageSize (30) rows in descending id order.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<largeWhite> listNoticeModel = largeWhiteBLL.GetPageList(pageSize, PageIndex, strwhere, fields, out totalCount, order);
        if (listNoticeModel != null && listNoticeModel.Count > 0)
        {

            foreach (largeWhite usertmp in listNoticeModel)
            {
                strResult.Append("<TR><td style='padding-left:5px;width:45%'>").Append(usertmp.Phone).Append("</td>");
                strResult.Append("<td style='padding-left:5px;width:45%'>").Append(usertmp.CreateTime).Append("</td>");
                if (checkright(1010303))
                {
                    // The phone is written unescaped inside the onclick string that calls the
                    // browser's delblack function.
                    strResult.Append("<td><a href='#' onclick='delblack(\"" + usertmp.Phone + "\");'>删除</a></td>");
                }
                strResult.Append("</TR>");
            }
        }
        else
        {
            // When there are no rows, a single row spanning 12 columns is shown instead.
            strResult.Append("<TR><td colspan='12' style='padding-left:5px;'>暂无数据</td></TR>");
        }
        RecordCount = totalCount;
        // curPage is parsed from the same "page" value with the same fallback, so it matches
        // PageIndex.
        int curPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // "phone=" plus the current filter is passed into the paging links so the filter carries
        // across pages. A null result becomes "".
        pageStr = MyPage.PageShow(pageSize, RecordCount, curPage, PageIndex, "phone=" + phone, "", "", "个白名单信息") ?? "";
        return strResult.ToString();
    }

    public void delBlack(string phone)
    {
        new LargeWhiteBLL().Delete(phone);
    }


    protected void WriteJs(string jsContent)
    {
        // jsContent is passed to AppendFormat as the format string, so any literal brace in it
        // must be doubled. Response.End stops the page after the script is written.
        System.Text.StringBuilder strResult = new System.Text.StringBuilder();
        strResult.Append("<script language='javascript' type='text/javascript'>");
        strResult.AppendFormat(jsContent);
        strResult.Append("</script>");
        Response.Write(strResult.ToString());
        Response.End();
    }

    /// <summary>
    /// pageSize sets the rows per page in getList, and pageIndex holds the page last parsed from
    /// the request.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _pageStr = "";
    private string _phone = "";

    /// <summary>
    /// 根据数据表结构创建DataTable的新实例
    /// </summary>
    private static DataTable GetTableSchema()
    {
        // The returned table has only a PHONE string column, unlike the three-column table built
        // during import.
        DataTable table = new DataTable();
        table.Columns.AddRange(new DataColumn[] {
					new DataColumn("PHONE",Type.GetType("System.String")),                    
				});

        return table;
    }
}
