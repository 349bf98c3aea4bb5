/*
 * Handles an Excel upload that builds per-recipient ("point to point") message text, then reports
 * the result to the parent page through an emitted script. Page_Load checks the session user and
 * runs inits, which sets msgLength from the user or system config. It calls doUpload only when an
 * action query value is present. doUpload saves the file and reads the first sheet, taking row 0
 * as headers and one chosen column as the phone number. Each accepted row becomes "phone TAB
 * text", and mobilecount adds its billed segment count.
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
using System.Text;
using Common;
using System.IO;

public partial class p2pimpexcel2 : Base
{
    /// <summary>
    /// Upper bound on one row's message text; 300 unless inits replaces it, and exceeding it aborts
    /// the whole import.
    /// </summary>
    public int msgLength = 300;
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    /// <summary>
    /// URL-encoded copy of the built text, kept for at most the first 999 accepted rows and passed
    /// to the parent page.
    /// </summary>
    public string phonetemp = "";
    /// <summary>
    /// Name under which the full text is written to a temp file; stays empty if no row is accepted.
    /// </summary>
    private string usedfilename = "";
    public Model.user u;
    #region 页面加载
    /// <summary>
    /// inits runs before doUpload so msgLength is already set when row lengths are checked.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        object oLogin = Session["userinfo"];
        if (oLogin == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        this.u = (Model.user)Session["userinfo"];
        // Only a non-empty action value triggers processing of the posted file.
        if (Request.QueryString["action"] != null)
        {
            this.action = Request.QueryString["action"];
        }
        inits();//判断当前登录帐户初始化信息
        if (!string.IsNullOrEmpty(this.action))
        {
            doUpload();//文件上传
        }
    }
    #endregion

    #region 初始化数据
    /// <summary>
    /// For a user with islongsms 0 the limit is the user's smslong; otherwise it is the configured
    /// smslongs when above 50, else 300 (smslongs 40 gives 300).
    /// </summary>
    public void inits()
    {
        if (u.islongsms == 0)//否，则为普通结果
        {
            msgLength = u.smslong;

            //强制短信，文件名称，自带签名
            //如果自带签名，则不像批量短信自动加签名，因为号码从文件中已经读出
            if (u.sendForceSign == 1)
            {
                return;
            }
        }
        else
        {
            //长短信 直接读取系统配置的长度
            Model.config c = base.getConfigInfo();
            if (c.smslongs > 50)
            {
                msgLength = c.smslongs;
            }
            else
            {
                msgLength = 300;
            }
            return;
        }

    }
    #endregion

    #region
    /// <summary>
    /// Only the exact lower-case extensions .xls and .xlsx are processed; any other file writes no
    /// script at all.
    /// </summary>
    protected void doUpload()
    {
        HttpPostedFile file = file1.PostedFile;
        String ex_name = System.IO.Path.GetExtension(file.FileName);


        this.phonetemp = "";
        this.usedfilename = "";


        if (ex_name.Equals(".xls") || ex_name.Equals(".xlsx"))
        {
            string randomCode = Common.StringHelper.GetRandomCode(10);
            string savePath = Common.Utils.GetSaveFilePath3(u.userid, randomCode);

            // The random 10-character code keeps repeat uploads by the same user from sharing a
            // saved file name.
            string sendFilePath = "~/sendfile/smssendp2puploads/" + savePath + ex_name;
            string diskfilename = Server.MapPath(sendFilePath);

            file.SaveAs(diskfilename);


            try
            {
               

                // The loader is chosen by extension: the 2007 reader for .xlsx and the 2003 reader
                // for .xls.
                DataTable dtExcel;
                if (ex_name.Equals(".xlsx"))
                {
                    dtExcel = ExcelFilter.LoadSheetToDataTable2007(diskfilename);
                }
                else
                {
                    dtExcel = ExcelFilter.LoadSheetToDataTable2003(diskfilename);
                }

                bool ln = File.Exists(diskfilename);

                int flagLength = 0;

                #region 程序区域
                StringBuilder noNumber = new StringBuilder();
                int rowCount = dtExcel.Rows.Count;
                int scount = 0;
                int succ = 0;
                // Row 0 holds the headers, so a table with no rows is rejected here.
                if (rowCount < 1)
                {
                    WriteJs("alert('导入信息失败，请至少保留信息头和一行号码数据！','');");
                    return;
                }
                DataRow firstRow = dtExcel.Rows[0];
                object[] headerRow = firstRow.ItemArray;

                // phoneRow is a zero-based column index; a missing or non-numeric value throws and
                // is reported by the catch block.
                int phoneRowIndex = int.Parse(Request["phoneRow"]);

                // The index must fall inside the header row, so with 4 headers only 0 to 3 are
                // allowed.
                if (phoneRowIndex < 0 || (phoneRowIndex + 1) > headerRow.Length)
                {
                    WriteJs("alert('导入信息失败，指定的号码列超出范围！','');");
                    return;
                } 
                Common.LogsHelper.Temps("导入信息失败{0}",phoneRowIndex);
                string phone = "";

                string rowText = "";

                // Data starts at row 1 because row 0 is used only for the "header:" labels.
                for (int rowIndex = 1; rowIndex < rowCount; rowIndex++)//rowCount行数,colIndex列数
                {

                    phone = "";
                    rowText = "";
                    DataRow dr = dtExcel.Rows[rowIndex];

                    object[] dataRow = dr.ItemArray;
                    for (int colIndex = 0; colIndex < dataRow.Length; colIndex++)
                    {
                        string cell = dataRow[colIndex].ToString();
                        // Blank cells add no "header:" label. A blank phone cell leaves phone empty,
                        // so that row is skipped.
                        if (cell != null && !cell.Equals(""))
                        {
                            cell = cell.Trim();
                            if (phoneRowIndex == colIndex)//扫描到对应的号码字段
                            {
                                if (!DataValidate.IsMobile(cell))//不是手机号码不接受
                                {
                                    // A cell that is not a mobile number in the phone column ends
                                    // the scan of this row. phone stays empty, so the row is skipped
                                    // and any text already gathered from earlier columns is
                                    // discarded.
                                    break;
                                }
                                else
                                {
                                    phone = cell;
                                }

                            }
                            else
                            {

                                //读完整行内容
                                rowText += headerRow[colIndex] + ":" + cell + Request["splitStr"].ToString();
                            }
                        }
                    }

                    //如果不是空的
                    if (!string.IsNullOrEmpty(phone))
                    {
                        succ++;//成功导入号码统计
                        // Drops one trailing character when the text ends with the separator.
                        if (rowText.EndsWith(Request["splitStr"].ToString()))
                        {
                            rowText = rowText.Substring(0, rowText.Length - 1);
                        }


                        //如果是强制签名
                        if (u.sendForceSign == 1)
                        {//普通短信加签名

                            if (!string.IsNullOrEmpty(u.forceSign))//
                            {
                                //在内行中,可能包含签名,要剔除
                                string[] signLines = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                // Only the first non-empty line of the forced signature is
                                // appended, so a multi-line signature adds just its first line.
                                rowText += signLines[0];
                            }
                            else
                            {
                                rowText += u.forceSign;//不是强制签名，在这里合并，后台系统自动加
                            }


                        }

                        // One over-long row stops the loop, and the whole import then ends with
                        // the length alert instead of a partial result.
                        if (rowText.Length > msgLength)
                        {
                            flagLength = 1;
                            break;
                        }


                        // Segments are counted against the user's smslong, not msgLength, so one
                        // row may cost several messages.
                        scount += mobilecount(rowText.Length, u.smslong, 1);
                        noNumber.Append(phone);
                        noNumber.Append("\t");

                        // Ampersands are swapped for the full-width form before the text is
                        // URL-encoded and sent on.
                        noNumber.Append(rowText.Replace("&", "＆"));
                        if (rowIndex < rowCount - 1)
                        {
                            noNumber.Append("\r\n");
                        }

                        // succ is already incremented here, so the copy is refreshed through the
                        // 999th accepted row and then stays as it was.
                        if (succ < 1000)//小于1000个，则在页面拼串，大于1000个，则保存到文件中
                        {
                            this.phonetemp = Server.UrlEncode(noNumber.ToString());
                        }

                    }

                }

                if (flagLength == 1)
                {
                    WriteJs("alert('导入号码失败,只能您输入的文字长度达到最多" + msgLength + "个字，请酌情删减！','');");
                }
                else
                {
                    //添加日志
                    Model.Log lg = new Model.Log();
                    lg.ip = Common.Utils.GetIp();
                    lg.content = "导入点对点信息2成功";
                    lg.userid = u.userid;
                    new BLL.LogBLL().Add(lg);


                    string content = noNumber.ToString();

                    // With no accepted rows no temp file is written and usedfilename stays empty.
                    if (!string.IsNullOrEmpty(content))
                    {
                        this.usedfilename = Common.Utils.GetSaveFilePath3(u.userid, StringHelper.GetRandomCode(10));
                        CommonsHelper.writePhoneP2PTemps(noNumber.ToString(), u.userid, this.usedfilename);
                    }
                    // Passes the full encoded text, accepted count, segment total, the page copy
                    // and the temp file name to the parent window's setChildMsg.
                    WriteJs("parent.setChildMsg('" + Server.UrlEncode(noNumber.ToString()) + "','"
                        + succ + "','" + scount + "','" + phonetemp + "','" + usedfilename + "','1');");
                }
                #endregion
            }
            catch (Exception e)
            {
                // Any failure while reading or building, including a bad phoneRow, is logged and
                // shown as an alert with the message JavaScript-encoded.
                Model.Log lg = new Model.Log();
                lg.ip = Common.Utils.GetIp();
                lg.content = "导入点对点信息2失败";
                lg.userid = u.userid;
                new BLL.LogBLL().Add(lg);

                WriteJs("alert('导入excel信息失败" + HttpUtility.JavaScriptStringEncode(e.Message) + "','');");



            }
        }
       
    }
    /// <summary>
    /// Wraps the given script in a script element and writes it into the response body.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }
    /// <summary>
    /// Reads the whole stream and turns each CRLF into a comma, returning one comma-separated
    /// string.
    /// </summary>
    private string ReadStreamPhones(System.IO.Stream stream)
    {
        System.IO.StreamReader sr = new System.IO.StreamReader(stream);
        string content = sr.ReadToEnd().Replace("\r\n", ",");
        sr.Close();
        return content;
    }
    #endregion
    /// <summary>
    /// Returns how many messages content of the given length costs per recipient, times
    /// phonelength. Up to firstLength characters is one message; longer content is split into parts
    /// of firstLength minus 3. Example: 150 characters with firstLength 70 gives ceil(150 / 67) =
    /// 3.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        //firstLength：短信类型，70为长短信
        //第一分割
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        // Empty content is still billed as one message.
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int amount = phonelength;
        int secondLength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            amount = phonelength;
        }
        else
        {
            //分割后就为67*chars
            amount = Convert.ToInt32(Math.Ceiling((double)contentLength / (double)secondLength)) * phonelength;
        }
        return amount;
    }
}
