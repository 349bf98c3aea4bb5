/*
 * Code-behind for a page where a logged-in user keeps one comma-separated list of blacklisted
 * reply keywords. Page_Load checks the session and a permission code, then acts on the "action"
 * request value. "add" normalises the posted text and saves it through BlackwordBLL.update, then
 * writes a log row. "moredel" builds a delete statement from a comma-separated list. On a first,
 * non-postback load, getList fills id and edituserid and puts the saved keyword string in
 * ViewState["blackList"].
 */
using System;
using System.IO;
using Model;
using BLL;
using Common;
using System.Text;
using System.Web;
using System.Collections.Generic;

public partial class _blackword : Base
{
    private int pageIndex = 1;
    private string _blackkeyword = "";
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public string blackkeyword
    {
        get { return _blackkeyword; }
        set { _blackkeyword = value; }
    }
    public int isalls
    {
        get { return _isalls; }
        set { _isalls = value; }
    }
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    public blackword blackwords
    {
        get { return _blackwords; }
        set { _blackwords = value; }
    }
    public user u;

    #region MyRegion
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    private int _isalls;
    private int _id;
    private blackword _blackwords;
    private string _edituserid;
    /// <summary>
    /// 操作人id
    /// </summary>
    public string edituserid { get => _edituserid; set => _edituserid = value; }

    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session entry "userinfo" holds the user object that is cast to u below. Every later
        // step reads u.userid, so a missing session must leave the page first.
        object loginstatus = Session["userinfo"];
        if (loginstatus == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        // checkright is inherited from Base. On failure an alert and a redirect to Default.aspx
        // are written and the response ends, so no action below runs.
        if (!checkright(60111))
        {
            StringBuilder js = new StringBuilder();
            js.Append("<script language='javascript' defer>");
            js.AppendFormat("alert('{0}');", "无访问权限");
            js.AppendFormat("location.href='{0}'", "Default.aspx");
            js.Append("</script>");
            Response.Write(js.ToString());
            Response.End();
        }

        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        string action;
        action = Request["action"];
        // A missing action becomes "", so the Equals calls below cannot throw on null.
        if (string.IsNullOrEmpty(action))
            action = "";
        //添加
        if (action.Equals("add"))
        {
            // Both branches assign the logged-in user's id, so a posted edituserid never changes
            // which user is saved or logged.
            if (string.IsNullOrEmpty(Request["edituserid"]))
            {
                this.edituserid = u.userid.ToString();
            }
            else
            {
                this.edituserid = u.userid.ToString();
            }
            // addBlack also reads id and isalls straight from the request.
            addBlack(Request["blackkeyword"], int.Parse(this.edituserid));
            // Redirecting to the page itself makes the browser reload it with a plain GET after
            // the save.
            Response.Redirect("blackword.aspx");
            Response.End();
        }
        //批量删除
        else if (action.Equals("moredel") && DataSecurity.checkSqlStr(Request["myarray"]))
        {
            // myarray reaches delBlacks only when checkSqlStr accepts it; otherwise the request
            // falls through to the normal page load.
            delBlacks(Request["myarray"]);
            Response.Redirect("blackword.aspx");
            Response.End();
        }
        if (!IsPostBack)
        {
            // getList also sets id and edituserid as side effects, and these are only filled on
            // first load.
            this.ViewState["blackList"] = getList();
        }
    }

    /// <summary>
    ///     blackword.aspx页中 查询回复关键词加黑功能自定义列表 
    /// </summary>
    public string getList()
    {

        BlackwordBLL BLL = new BlackwordBLL();
        // GetModel is keyed by the user id and yields a single record or null.
        this.blackwords = BLL.GetModel(u.userid);
        if (this.blackwords != null)
        {
            this.edituserid = blackwords.userid.ToString();
            this.id = blackwords.id;
            return blackwords.blackkeyword;
        }
        else
        {
            // With no saved record, id stays 0 and edituserid falls back to the current user.
            this.edituserid = u.userid.ToString();
            return "";
        }
    }

    /// <summary>
    /// 添加关键词新方法插入或者更新
    /// </summary>
    /// <param name="blackkeyword"></param>
    /// <param name="userid"></param>
    public void addBlack(string blackkeyword, int userid)
    {
        // When checkSqlStr rejects the text, the response ends before any model is built or saved.
        if (!DataSecurity.checkSqlStr(blackkeyword))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }

        blackword modelblack = new blackword();
        if (string.IsNullOrEmpty(blackkeyword))
            blackkeyword = "";
        // Example: "a\r\nb\n\nc" becomes "a,b,,c", and then "a,b,c". This is a single pass, so
        // three blank lines in a row still leave ",,".
        blackkeyword = blackkeyword.Replace("\r\n", ",");
        blackkeyword = blackkeyword.Replace("\n", ",");
        blackkeyword = blackkeyword.Replace(",,", ",");
        // Separators and quotes inside entries are removed, so "12-34 5" is stored as "12345".
        blackkeyword = blackkeyword.Replace("_", "");
        blackkeyword = blackkeyword.Replace("-", "");
        blackkeyword = blackkeyword.Replace(" ", "");
        blackkeyword = blackkeyword.Replace("'", "");
        blackkeyword = blackkeyword.Replace("\"", "");
        modelblack.blackkeyword = blackkeyword;
        modelblack.userid = userid;
        // int.Parse throws if id or isalls is missing or not numeric. The update runs with that id
        // whether or not a row exists.
        modelblack.id = int.Parse(Request["id"]);
        modelblack.isalls = int.Parse(Request["isalls"]);

        BlackwordBLL bll = new BlackwordBLL();
        bll.update(modelblack);

        //写入操作日志表
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "编辑回复关键字加黑";
        log.userid = u.userid;
        LogBLL BLL = new LogBLL();
        // The log entry is written only after update returns.
        BLL.Add(log);
    }

    /// <summary>
    /// 删除单条关键词 0@0
    /// </summary>
    /// <param name="mobile"></param>
    public void delBlack(string mobile)
    {
        BlackwordBLL BLL = new BlackwordBLL();
        // The value is passed to BLL.Delete unchanged.
        BLL.Delete(mobile);
    }
    /// <summary>
    /// 批量删除关键词 0@0
    /// </summary>
    /// <param name="mobiles"></param>
    public void delBlacks(string mobiles)
    {
        if (string.IsNullOrEmpty(mobiles))
            return;
        StringBuilder safeMobiles = new StringBuilder();
        foreach (string item in mobiles.Split(','))
        {
            // Surrounding spaces and quotes are stripped, so " 'x' " becomes x.
            string mobile = item.Trim().Trim('\'', '"').Trim();
            // Empty items, and items that still hold a single quote inside, are skipped.
            if (mobile.Length == 0 || mobile.IndexOf('\'') >= 0)
                continue;
            // Every kept item gets a leading comma; the Substring(1) below drops the first one.
            // For example, "a, 'b',," gives ",'a','b'" and then "'a','b'".
            safeMobiles.Append(",'").Append(mobile).Append("'");
        }
        if (safeMobiles.Length == 0)
            return;
        BlackwordBLL BLL = new BlackwordBLL();
        // The built list is matched against the mobile column of tbl_black.
        BLL.Deletes("delete from tbl_black where mobile in(" + safeMobiles.ToString().Substring(1) + ")");
    }

    
    private string GetExtension(string fileName, string id)
    {
        try
        {
            // A name without a dot gives index -1, so Substring throws and the catch block shows
            // the txt alert.
            int index = fileName.LastIndexOf(".");
            //截取文件的后缀名
            string extenstion = fileName.Substring(index, fileName.Length - index);
            extenstion = extenstion.ToLower();
            // The test passes any lower-cased extension that is a substring of ".txt", such as
            // ".txt" or ".tx".
            if (".txt".IndexOf(extenstion) == -1)
            {
                WriteJs(@"alert('只允许上传txt类型的文件！');");
                return string.Empty;
            }
            else
                return extenstion;
        }
        catch (Exception ex)
        {
            // The message, source and full exception text are logged separately before the user is
            // alerted.
            LogsHelper.Error("blackword {0} # ", ex.Message);
            LogsHelper.Error("blackword {0} # ", ex.Source);
            LogsHelper.Error("blackword {0} # ", ex.ToString());
            WriteJs(@"alert('上传文件必须为txt');");
            return string.Empty;
        }
    }

    #region 输出js 

    protected void WriteJs(string jsContent)
    {
        StringBuilder jsstr = new StringBuilder();
        jsstr.Append("<script language='javascript' type='text/javascript'>");
        // AppendFormat treats jsContent as a format string, so braces in it would be read as
        // placeholders.
        jsstr.AppendFormat(jsContent);
        jsstr.Append("</script>");
        Response.Write(jsstr.ToString());
        // The response ends here, so callers do not go on to produce normal page output.
        Response.End();
    }

    #endregion

    private int ReadStreamPhones(Stream stream)
    {
        // Each line that DataValidate.IsMobile accepts is added as a new blackword with only
        // blackkeyword set. The counter i tracks lines, and the method returns 0 in every case.
        StreamReader sr = new StreamReader(stream);
        string line = "";
        int i = 1;
        while ((line = sr.ReadLine()) != null)
        {
            if (!string.IsNullOrEmpty(line) && DataValidate.IsMobile(line))
            {
                blackword entity = new blackword();
                entity.blackkeyword = line;
                BlackwordBLL back = new BlackwordBLL();
                back.Add(entity);
            }
            i++;
        }
        sr.Close();
        return 0;
    }
    /// <summary>
    ///添加关键词
    /// </summary>
    /// <param name="blackkeyword"></param>
    /// <param name="userid"></param>
    private void temp(string blackkeyword, int userid)
    {
        //sql 注入检查
        if (!DataSecurity.checkSqlStr(blackkeyword))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }

        // Empty input clears the stored keyword by updating the record with the request id and
        // then returns.
        blackword entity = new blackword();
        if (string.IsNullOrEmpty(blackkeyword))
        {
            entity.blackkeyword = "";
            entity.userid = userid;
            entity.id = int.Parse(Request["id"]);
            BlackwordBLL bll = new BlackwordBLL();
            bll.update(entity);
            return;
        }
        //回复关键词换行
        blackkeyword = blackkeyword.Replace("\r\n", ",");
        blackkeyword = blackkeyword.Replace("\n", ",");
        blackkeyword = blackkeyword.Replace(",,", ",");
        blackkeyword = blackkeyword.Replace("_", "");
        blackkeyword = blackkeyword.Replace("-", "");
        blackkeyword = blackkeyword.Replace(" ", "");
        blackkeyword = blackkeyword.Replace("'", "");
        blackkeyword = blackkeyword.Replace("\"", "");
        // After normalising, entries are trimmed and kept only if IsMobile accepts them and they
        // have not been seen before. The dictionary records those already kept, so "a,b,a" yields
        // ",a,b".
        string[] arrMobiles = blackkeyword.Split(",".ToCharArray());
        int length = arrMobiles.Length;
        string fmobile = "";
        StringBuilder mobilearr = new StringBuilder();
        //去掉号码中的重复手机号
        Dictionary<string, string> mobile_dic = new Dictionary<string, string>();

        for (int i = 0; i < length; i++)
        {
            fmobile = arrMobiles[i].Trim();
            if (DataValidate.IsMobile(fmobile) && !mobile_dic.ContainsKey(fmobile))
            {
                mobilearr.Append(",").Append(fmobile);
                mobile_dic[fmobile] = fmobile;
            }
        }
        // When no entry is valid, nothing is saved.
        if (string.IsNullOrEmpty(mobilearr.ToString()))
        {
            return;
        }

        string tblackkeyword = mobilearr.ToString().Substring(1);
        // Exists(userid) decides between update and Add. In both paths entity.id is left unset.
        if (new BlackwordBLL().Exists(userid))
        {
            entity.blackkeyword = tblackkeyword;
            entity.userid = userid;
            BlackwordBLL bll = new BlackwordBLL();
            bll.update(entity);
            return;
        }
        entity.blackkeyword = tblackkeyword;
        entity.userid = userid;
        new BlackwordBLL().Add(entity);
    }
}
