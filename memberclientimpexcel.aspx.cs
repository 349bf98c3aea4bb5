/*
 * Imports an uploaded Excel sheet of member contacts into a chosen group for the logged-in user.
 * Page_Load checks the session and a permission code, loads the session user into u, and calls
 * doUpload when the query string carries a non-empty action. doUpload saves the file, reads its
 * rows into column-indexed dictionaries, and adds one record per row. It then writes an operation
 * log and returns a script alert that sends the parent frame back to memberclient.aspx. getGroup
 * builds the group dropdown options for the same user.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using Common;
using BLL;
using Model;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Text;

public class memberclientimpexcel : Common.Base
{
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";

    /// <summary>
    /// getGroup marks as selected the option whose id text equals this value, so while it stays
    /// empty no option is preselected.
    /// </summary>
    public string groupid = "";

    /// <summary>
    /// Page_Load replaces this with the user object from the session, and both the imported rows
    /// and the log entries take their userid from it.
    /// </summary>
    public Model.user u = new Model.user();

    protected void Page_Load(object sender, EventArgs e)
    {
        Object userinfo = (Object)Session["userinfo"];
        if (userinfo == null)
        {
            // Requests without a session user are sent to session.aspx instead of running the rest
            // of the page.
            Server.Transfer("session.aspx");
            Response.End();
        }
        //管理权限
        if (!checkright(50102))
        {
            // When the permission check fails, the page writes an alert script that redirects to
            // Default.aspx, and Response.End stops the request before any import runs.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("<script language='javascript' defer>");
            builder.AppendFormat("alert('{0}');", "无访问权限");
            builder.AppendFormat("location.href='{0}'", "Default.aspx");
            builder.Append("</script>");
            this.Response.Write(builder.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
       
        // Any non-empty action value triggers the import, and the value itself is never compared.
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
    }

    protected void doUpload()
    {
        //注：此例中的HttpPostedFile类提供了对客户端上传的文件进行访问的帮助器属性
        HttpPostedFile file = this.file1.PostedFile;
        // Lowercasing the extension lets ".XLS" and ".Xlsx" pass the check below. A file with any
        // other extension, or none, gets no response script at all.
        string fileType = Path.GetExtension(file.FileName).ToLower();
        //如果文件类型为xls或者xlsx，其他类型的文件的处理
        if (fileType.Equals(".xls") || fileType.Equals(".xlsx"))
        {
            try
            {
                //定义文件的保存路径
                string filePath = "~/sendfile/memberclient/" + DateTime.Now.Year + DateTime.Now.Minute + DateTime.Now.Second + Guid.NewGuid().ToString("N") + fileType;
                //保存路径
                string serverFile = Server.MapPath(filePath);
                //保存文件
                file.SaveAs(serverFile);
                // Each dictionary is one sheet row, keyed by zero-based column index.
                List<Dictionary<int, string>> list = ExcelFilter.LoadSheetToExcelDataToListDicTwo(serverFile, fileType);
                if (list == null || list.Count == 0)
                {
                    WriteJs("alert('你所导入的通讯录没有数据或数据读取失败，请检查');parent.locationframehref('memberclient.aspx');");
                }
                else
                {
                    TblMemberClientBLL bll = new TblMemberClientBLL();
                    int failcount = 0;
                    //导入的联系人数据
                    foreach (Dictionary<int, string> dic in list)
                    {
                        try
                        {
                            // The count guards assume keys run 0..count-1. A row whose keys skip
                            // an index throws on lookup, lands in the catch and is counted as
                            // failed.
                            int columncount = dic.Count;
                            TblMemberClient tm = new TblMemberClient();
                            //会员自已导入的联系人
                            tm.userid = u.userid;
                            // The group id is parsed again for every row. A missing or non-numeric
                            // groupid makes int.Parse throw for each row, so all rows count as
                            // failures.
                            tm.groupid = int.Parse(Request["groupid"]);
                            //联系人名称
                            if (columncount > 0)
                            {
                                tm.clientname = dic[0];
                            }
                            if (columncount > 1)
                            {
                                //联系人出生日期
                                if (!string.IsNullOrEmpty(dic[1]))
                                {
                                    tm.birthday = dic[1];
                                    // Text that DateTime.Parse cannot read throws, and the whole
                                    // row is counted as failed.
                                    tm.birthdaytime = DateTime.Parse(dic[1]);
                                }
                                else
                                {
                                    // An empty birthday cell is stored as 1901-01-01, in both the
                                    // string and the DateTime field.
                                    tm.birthday = "1901-01-01";
                                    tm.birthdaytime = DateTime.Parse("1901-01-01");

                                }
                            }
                            if (columncount > 2)
                            {
                                //联系人手机号码
                                tm.mobile = dic[2];
                            }
                            if (columncount > 3)
                            {
                                //联系人QQ
                                tm.qq = dic[3];
                            }
                            if (columncount > 4)
                            {
                                //联系人email
                                tm.email = dic[4];
                            }
                            if (columncount > 5)
                            {
                                //联系人地址
                                tm.address = dic[5];
                            }
                            if (columncount > 6)
                            {
                                //区域分组
                                tm.userloadsname = dic[6];
                            }
                            // Each row is added on its own, so a failing row does not stop the
                            // rows after it.
                            bll.Add(tm);
                        }
                        catch (Exception e1)
                        {
                            // Failed rows are only counted and logged. For example, 3 failures out
                            // of 10 rows still give the success message, with the failure suffix
                            // showing 3.
                            failcount++;
                            LogsHelper.Error("memberclientimpexcel # {0}", e1.Message);
                            LogsHelper.Error("memberclientimpexcel # {0}", e1.Source);
                            LogsHelper.Error("memberclientimpexcel # {0}", e1.ToString());
                            LogsHelper.Error(e1);
                        }
                    }
                    Model.Log log = new Model.Log();
                    log.ip = Common.Utils.GetIp();
                    // The saved virtual path is recorded so the uploaded file can be traced from
                    // the log.
                    log.content = "导入会员客户成功" + filePath + (failcount > 0 ? "，失败" + failcount + "条" : "");
                    log.userid = u.userid;
                    new BLL.LogBLL().Add(log);

                    WriteJs("alert('导入会员客户成功" + (failcount > 0 ? "，失败" + failcount + "条" : "") + "');parent.locationframehref('memberclient.aspx');");

                }
            }
            catch (Exception ex)
            {
                // This outer handler catches errors from saving the file, reading the sheet and
                // creating the BLL object. The alert below includes the exception message.
                LogsHelper.Error("memberclientimpexcel # {0}", ex.Message);
                LogsHelper.Error("memberclientimpexcel # {0}", ex.Source);
                LogsHelper.Error("memberclientimpexcel # {0}", ex.ToString());
                LogsHelper.Error(ex);

                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "导入异常，导入会员客户失败";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                WriteJs("alert('导入异常-导入会员客户失败--" + ex.Message + "');parent.locationframehref('memberclient.aspx');");
            }
        }
    }

    /// <summary>
    /// 获取Excel 文件Sheet表名
    /// </summary>
    /// <param name="p_ExcelFile">excel文件全名，包括文件物理路径</param>
    public DataTable GetExcelTableName(string p_ExcelFile)
    {
        try
        {
            if (File.Exists(p_ExcelFile))
            {
                // The Jet 4.0 provider with "Excel 8.0" opens the file as an OLE DB source. The
                // Tables schema lists one row per sheet or named range.
                string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0\";" + "Data Source=" + p_ExcelFile;
                OleDbConnection conn = new OleDbConnection(strConn);
                conn.Open();
                DataTable sheetNames = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                conn.Close();
                return sheetNames;
            }
            else
                return null;
        }
        catch
        {
            // Both a missing file and any failure while opening the workbook return null, so
            // callers cannot tell the two cases apart.
            return null;
        }
    }

    /// <summary>
    /// 写JS
    /// </summary>
    /// <param type="string" name="jsContent">jsContent</param>
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed as the format string, so any braces in it are read as format items.
        builder.AppendFormat(jsContent);
        builder.Append("</script>");
        this.Response.Write(builder.ToString());
    }

    /// <summary>
    /// 读取手机号码
    /// </summary>
    /// <param name="stream">文件流</param>
    private string ReadStreamPhones(System.IO.Stream stream)
    {
        StreamReader read = new StreamReader(stream);
        // Each CRLF becomes a comma, so "a\r\nb" returns "a,b". A bare "\n" is left unchanged.
        string s = read.ReadToEnd().Replace("\r\n", ",");
        read.Close();
        return s;
    }

    //获取会员组信息
    public string getGroup()
    {
        string swhere = "";
        // The filter limits the group list to groups owned by the current user.
        swhere = " (userid=" + u.userid + " )";
        TblMemberGroupBLL psbll = new TblMemberGroupBLL();
        List<TblMemberGroup> ps = psbll.getLists(swhere);
        string option = "";
        foreach (TblMemberGroup ph in ps)
        {
            // The id is compared in its string form, so groupid must hold the plain number, for
            // example "12".
            if (groupid.Equals(ph.groupid.ToString()))
            {
                option += "<option value=\"" + ph.groupid + "\" selected='selected'>" + ph.groupname + "</option>";
            }
            else
            {
                option += "<option value=\"" + ph.groupid + "\">" + ph.groupname + "</option>";
            }
        }
        return option;
    }
}
