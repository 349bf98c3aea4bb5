/*
 * Imports an uploaded Excel sheet as point-to-point messages, one per row. Page_Load checks the
 * session user, sets msgLength through inits, and calls doUpload when the query string carries an
 * action. doUpload saves the file and loads it into a DataTable. For each row it takes the phone
 * from the chosen column and fills the posted content template with the row's other cells. It then
 * writes a temp file and calls the parent window through WriteJs, while mobilecount turns each
 * message length into a part count.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

public class p2pimpexcel3 : Common.Base, IRequiresSessionState
{
    protected HtmlInputFile file1;

    protected HtmlForm clientForm;

    public Model.user u;

    public int msgLength = 300;

    public string taskName = "";

    public string startTime = "";

    public string msgcontent = "";

    public string action = "";

    /// <summary>
    /// URL-encoded copy of the accepted lines, updated only up to the 999th phone; it is reset at
    /// the start of each upload.
    /// </summary>
    public string phonetemp = "";

    private string usedfilename = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // inits runs before doUpload, so msgLength already holds the user's limit when rows are
        // checked.
        inits();
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
    }

    public void inits()
    {
        if (u.islongsms == 0)
        {
            msgLength = u.smslong;
        }
        else
        {
            Model.config config = getConfigInfo();
            // Config values of 50 or less fall back to 300: smslongs 40 gives 300, while smslongs
            // 500 gives 500.
            msgLength = config.smslongs > 50 ? config.smslongs : 300;
        }
    }

    protected void doUpload()
    {
        HttpPostedFile postedFile = file1.PostedFile;
        string extension = Path.GetExtension(postedFile.FileName);
        phonetemp = "";
        usedfilename = "";
        // The comparison is ordinal and case-sensitive, so a name ending in .XLS returns here with
        // nothing saved and no message written.
        if (!extension.Equals(".xls") && !extension.Equals(".xlsx"))
        {
            return;
        }

        // The saved name comes from the user id and a fresh 10-character random code, with the
        // upload's own extension added.
        string savePath = Common.Utils.GetSaveFilePath3(u.userid, Common.StringHelper.GetRandomCode(10));
        string physicalPath = Server.MapPath("~/sendfile/smssendp2puploads/" + savePath + extension);
        postedFile.SaveAs(physicalPath);

        // Only the steps after the save are inside this handler; errors here, including a
        // non-numeric phoneRow in int.Parse, end in the catch's log and alert.
        try
        {
            DataTable table;
            if (extension.Equals(".xlsx"))
            {
                table = Common.ExcelFilter.LoadSheetToDataTable2007(physicalPath);
            }
            else
            {
                table = Common.ExcelFilter.LoadSheetToDataTable2003(physicalPath);
            }

            bool tooLong = false;
            StringBuilder lines = new StringBuilder();
            int rowCount = table.Rows.Count;
            int messageCount = 0;
            int phoneCount = 0;
            if (rowCount < 1)
            {
                WriteJs("alert('导入信息失败，请至少保留一行号码数据！','');");
                return;
            }

            int phoneColumn = int.Parse(Request["phoneRow"]);
            // phoneRow is a zero-based column index: with 3 columns, 0 to 2 pass and 3 fails,
            // since 3 + 1 > 3.
            if (phoneColumn + 1 > table.Rows[0].ItemArray.Length)
            {
                WriteJs("alert('导入信息失败，指定的号码列超出范围！','');");
                return;
            }

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                string phone = "";
                // The template is read again for every row, so each row's replacements start from
                // scratch.
                string content = Request["content"];
                object[] cells = table.Rows[rowIndex].ItemArray;
                for (int col = 0; col < cells.Length; col++)
                {
                    string cell = cells[col].ToString();
                    // Empty cells are skipped, which leaves their placeholder unreplaced in the
                    // content.
                    if (string.IsNullOrEmpty(cell))
                    {
                        continue;
                    }
                    cell = cell.Trim();
                    if (col == phoneColumn)
                    {
                        if (!Common.DataValidate.IsMobile(cell))
                        {
                            // A phone-column value that fails IsMobile ends the scan of this row;
                            // phone stays empty, so the row is skipped below.
                            break;
                        }
                        phone = cell;
                    }
                    else if (col <= 18)
                    {
                        // Columns 0 to 18 map to the placeholders [(A)] through [(S)]; for
                        // example, column 2's value replaces every [(C)]. The phone column is
                        // never substituted.
                        content = content.Replace("[(" + (char)('A' + col) + ")]", cell);
                    }
                }

                if (string.IsNullOrEmpty(phone))
                {
                    continue;
                }

                phoneCount++;
                if (u.sendForceSign == 1)
                {
                    if (!string.IsNullOrEmpty(u.forceSign))
                    {
                        string[] signLines = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        content += signLines[0];
                    }
                    else
                    {
                        content += u.forceSign;
                    }
                }
                // The check includes the appended signature; the first row that is too long stops
                // the whole import, and only the alert below is written.
                if (content.Length > msgLength)
                {
                    tooLong = true;
                    break;
                }
                // Parts are counted with u.smslong as the single-part length, not with msgLength.
                messageCount += mobilecount(content.Length, u.smslong, 1);
                lines.Append(phone);
                lines.Append("\t");
                // Each line is the phone, a tab, then the content with & swapped for the
                // full-width ＆; no line break follows the table's last row.
                lines.Append(content.Replace("&", "＆"));
                if (rowIndex < rowCount - 1)
                {
                    lines.Append("\r\n");
                }
                // phoneCount was already incremented, so phonetemp stops updating once it holds
                // 999 phones.
                if (phoneCount < 1000)
                {
                    phonetemp = Server.UrlEncode(lines.ToString());
                }
            }

            if (tooLong)
            {
                WriteJs("alert('导入号码失败,只能您输入的文字长度达到最多" + msgLength + "个字，请酌情删减！','');");
            }
            else
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "导入点对点信息3成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                if (!string.IsNullOrEmpty(lines.ToString()))
                {
                    // A second random name is used for the temp file of accepted lines, which is
                    // written only when at least one row was accepted.
                    usedfilename = Common.Utils.GetSaveFilePath3(u.userid, Common.StringHelper.GetRandomCode(10));
                    Common.CommonsHelper.writePhoneP2PTemps(lines.ToString(), u.userid, usedfilename);
                }
                // Passes the encoded lines, the phone count, the part count, phonetemp and the
                // temp file name to the parent window's setChildMsg.
                WriteJs("parent.setChildMsg('" + Server.UrlEncode(lines.ToString()) + "','" + phoneCount + "','" + messageCount + "','" + phonetemp + "','" + usedfilename + "','1');");
            }
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("checkkeyword {0} # ", new object[] { ex.Message });
            Common.LogsHelper.Error("checkkeyword {0} # ", new object[] { ex.Source });
            Common.LogsHelper.Error("checkkeyword {0} # ", new object[] { ex.ToString() });
            Common.LogsHelper.Error(ex);
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "导入点对点信息3失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            WriteJs("alert('导入excel信息失败" + HttpUtility.JavaScriptStringEncode(ex.Message) + "','');");
        }
    }

    /// <summary>
    /// Wraps the given JavaScript in a script element and writes it straight into the response.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder script = new StringBuilder();
        script.Append("<script language='javascript' type='text/javascript'>");
        script.AppendFormat(jsContent, new object[0]);
        script.Append("</script>");
        Response.Write(script.ToString());
    }

    /// <summary>
    /// Returns the part count of one message multiplied by phonelength. A firstLength of 3 or less
    /// becomes 70, and a length of 0 or less counts as 1. A message up to firstLength takes one
    /// part; a longer one is split into parts of firstLength - 3 characters, so 150 characters with
    /// firstLength 70 gives ceil(150 / 67) = 3.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        if (contentLength <= firstLength)
        {
            return phonelength;
        }
        int partLength = firstLength - 3;
        return Convert.ToInt32(Math.Ceiling((double)contentLength / (double)partLength)) * phonelength;
    }
}
