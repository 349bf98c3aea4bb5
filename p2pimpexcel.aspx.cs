/// <summary>
/// Imports an uploaded .xls or .xlsx sheet of phone numbers with per-row message text for
/// one-to-one SMS sending, for a user held in session. Page_Load checks the session, sets the
/// length limit through inits, and calls doUpload only when an action query value is present.
/// doUpload saves the file, reads column 0 as the phone and column 1 as the content, and builds
/// tab-separated lines. It counts billable messages with mobilecount and reports back to the parent
/// frame through WriteJs. Any row that is too long aborts the whole import with an alert.
/// </summary>
public class p2pimpexcel : Common.Base, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
    public Model.user u;
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    protected void Page_Load(object sender, System.EventArgs e) {
        object userinfo = this.Session["userinfo"];
        // Without a session user, the request is handed to session.aspx and ended, so later code
        // can cast Session["userinfo"] without a null check.
        if ((userinfo == null)) {
            this.Server.Transfer("session.aspx");
            base.Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        this.u = ((Model.user)(this.Session["userinfo"]));
        if ((base.Request.QueryString["action"] != null)) {
            this.action = base.Request.QueryString["action"];
        }
        this.inits();
        // Any non-empty action value triggers the import; a plain GET with no action only computes
        // msgLength.
        if ((string.IsNullOrEmpty(this.action) == false)) {
            this.doUpload();
        }
    }
    
    /// <summary>
    /// Sets msgLength, the per-row character limit that doUpload enforces. When islongsms is 0, the
    /// user's own smslong is used. Otherwise the config's smslongs is used if it exceeds 50, else
    /// 300; for example, a config value of 40 gives 300.
    /// </summary>
    public void inits() {
        if ((this.u.islongsms == 0)) {
            this.msgLength = this.u.smslong;
            if ((this.u.sendForceSign == 1)) {
                return;
            }
        } else {
            Model.config c = this.getConfigInfo();
            if ((c.smslongs > 50)) {
                this.msgLength = c.smslongs;
            } else {
                this.msgLength = 300;
            }
        }
    }
    
    protected void doUpload() {
        System.Web.HttpPostedFile uploadFile = this.file1.PostedFile;
        string fileExt = System.IO.Path.GetExtension(uploadFile.FileName);
        this.phonetemp = "";
        this.usedfilename = "";
        // Files with other extensions are ignored silently, and no script is written back.
        if ((fileExt.Equals(".xls") || fileExt.Equals(".xlsx"))) {
            string randomStr = Common.StringHelper.GetRandomCode(10);
            // The random 10-character code makes the stored path unique per upload for the same
            // user.
            string savefilepath = Common.Utils.GetSaveFilePath3(this.u.userid, randomStr);
            string filepath2 = ("~/sendfile/smssendp2puploads/" 
                        + (savefilepath + fileExt));
            string filepath = base.Server.MapPath(filepath2);
            uploadFile.SaveAs(filepath);
            try {
                System.Data.DataTable ExcelList;
                if (fileExt.Equals(".xlsx")) {
                    ExcelList = Common.ExcelFilter.LoadSheetToDataTable2007(filepath);
                } else {
                    ExcelList = Common.ExcelFilter.LoadSheetToDataTable2003(filepath);
                }
                System.IO.File.Exists(filepath);
                int flag = 0;
                System.Text.StringBuilder ss = new System.Text.StringBuilder();
                int rows = ExcelList.Rows.Count;
                int smscount = 0;
                int mobileNum = 0;
                for (int i = 0; (i < rows); i = (i + 1)) {
                    // Only rows whose first cell passes IsMobile are counted or emitted; other
                    // rows are skipped without error.
                    string phone = ExcelList.Rows[i][0].ToString();
                    if (Common.DataValidate.IsMobile(phone)) {
                        string content = ExcelList.Rows[i][1].ToString();
                        if ((this.u.sendForceSign == 1)) {
                            // When a forced signature is set, only its first non-empty line is
                            // appended, so a multi-line signature adds one line to the content.
                            if ((string.IsNullOrEmpty(this.u.forceSign) == false)) {
                                content = (content 
                                            + this.u.forceSign.Split(new char[] {
                                                    '\r',
                                                    '\n'}, System.StringSplitOptions.RemoveEmptyEntries)[0]);
                            } else {
                                content = (content + this.u.forceSign);
                            }
                        }
                        // The limit is checked after the signature is appended, so the signature
                        // counts toward msgLength. One overlong row stops the whole import and
                        // nothing is sent to the parent.
                        if ((content.Length > this.msgLength)) {
                            flag = 1;
                            break;
                        }
                        mobileNum = (mobileNum + 1);
                        smscount = (smscount 
                                    + mobilecount(content.Length, this.u.smslong, 1));
                        ss.Append(phone);
                        ss.Append("\t");
                        // Ampersands are swapped for the full-width ＆ before the text goes into
                        // the temp file and the client callback.
                        ss.Append(content.Replace("&", "＆"));
                        if ((i < (rows - 1))) {
                            ss.Append("\r\n");
                        }
                        // mobileNum is incremented before this check, so phonetemp holds the
                        // URL-encoded text of at most the first 999 valid rows; later rows reach
                        // only ss and the temp file.
                        if ((mobileNum < 1000)) {
                            this.phonetemp = base.Server.UrlEncode(ss.ToString());
                        }
                    }
                }
                if ((flag == 1)) {
                    this.WriteJs(("alert(\'导入号码失败,只能您输入的文字长度达到最多" 
                                + (this.msgLength + "个字，请酌情删减！\',\'\');")));
                } else {
                    Model.Log lo = new Model.Log();
                    lo.ip = Common.Utils.GetIp();
                    lo.content = "导入号码成功";
                    lo.userid = this.u.userid;
                    new BLL.LogBLL().Add(lo);
                    string ver = ss.ToString();
                    // A temp file name is generated and the file written only when at least one
                    // valid row was found. Otherwise usedfilename stays empty in the callback.
                    if ((string.IsNullOrEmpty(ver) == false)) {
                        this.usedfilename = Common.Utils.GetSaveFilePath3(this.u.userid, Common.StringHelper.GetRandomCode(10));
                        Common.CommonsHelper.writePhoneP2PTemps(ss.ToString(), this.u.userid, this.usedfilename);
                    }
                    // The arguments passed to setChildMsg are the full URL-encoded list, the valid
                    // number count, the total message count, the truncated phonetemp, the temp
                    // file name, and the literal '1'.
                    this.WriteJs(("parent.setChildMsg(\'" 
                                + (base.Server.UrlEncode(ss.ToString()) 
                                + ("\',\'" 
                                + (mobileNum + ("\',\'" 
                                + (smscount + ("\',\'" 
                                + (this.phonetemp + ("\',\'" 
                                + (this.usedfilename + "\',\'1\');")))))))))));
                }
            } catch (System.Exception ex) {
                // The message, source and full text are each logged separately, and then the
                // exception object is logged; a failure entry is also written to the user log.
                Common.LogsHelper.Error("p2pimpexcel {0} # ", new object[] {
                            ex.Message});
                Common.LogsHelper.Error("p2pimpexcel {0} # ", new object[] {
                            ex.Source});
                Common.LogsHelper.Error("p2pimpexcel {0} # ", new object[] {
                            ex.ToString()});
                Common.LogsHelper.Error(ex);
                Model.Log lo = new Model.Log();
                lo.ip = Common.Utils.GetIp();
                lo.content = "导入号码失败";
                lo.userid = this.u.userid;
                new BLL.LogBLL().Add(lo);
                // The exception message is JavaScript-string-encoded so it cannot break out of the
                // alert literal.
                this.WriteJs(("alert(\'导入号码失败" 
                            + (System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "\',\'\');")));
            }
        }
    }
    
    /// <summary>
    /// Emits a deferred script block straight into the response, so each call adds its own script
    /// tag.
    /// </summary>
    protected void WriteJs(string jsContent) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<script language=\'javascript\' defer>");
        sb.Append(jsContent);
        sb.Append("</script>");
        base.Response.Write(sb.ToString());
    }
    
    /// <summary>
    /// Reads the whole stream and turns CRLF line breaks into commas, so "a\r\nb" becomes "a,b".
    /// </summary>
    private string ReadStreamPhones(System.IO.Stream stream) {
        System.IO.StreamReader str = new System.IO.StreamReader(stream);
        string rv = str.ReadToEnd().Replace("\r\n", ",");
        str.Close();
        return rv;
    }
    
    /// <summary>
    /// Returns message segments times recipients. A firstLength of 3 or less falls back to 70.
    /// Content longer than firstLength is split into segments of firstLength minus 3; for example,
    /// 150 characters with a firstLength of 70 gives ceil(150/67)=3, while 70 characters gives 1.
    /// Zero or negative lengths count as 1 character.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength) {
        if ((firstLength <= 3)) {
            firstLength = 70;
        }
        if ((contentLength <= 0)) {
            contentLength = 1;
        }
        int smscounts = phonelength;
        int subl = (firstLength - 3);
        if ((contentLength <= firstLength)) {
            smscounts = phonelength;
        } else {
            smscounts = (System.Convert.ToInt32(System.Math.Ceiling((contentLength / (double)subl))) 
                        * phonelength);
        }
        return smscounts;
    }
    /// <summary>
    /// 300 is the starting value, which inits replaces on every request.
    /// </summary>
    public int msgLength = 300;
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    public string phonetemp = "";
    private string usedfilename = "";
}
