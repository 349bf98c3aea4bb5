/*
 * A Web Forms page that manages a per-user list of blocked mobile numbers. Page_Load first
 * requires a session user and permission 62, then dispatches on the "action" request value. "add"
 * normalises and stores a comma-separated number list through addBlack, and "moredel" passes an id
 * list to delBlacks; both then redirect back to this page. On a first, non-postback load, getList
 * reads the stored list into ViewState and sets edituserid, the id the form posts back. The
 * session user is read before any helper runs, and the helpers use its userid for lookups and
 * logging.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Common;
using Model;
using System.Collections.Generic;
using BLL;
using System.Text;

public partial class _black : Base, IRequiresSessionState
{

    /// <summary>
    /// Session user, assigned in Page_Load before getList or addBlack read its userid.
    /// </summary>
    public user u;
    private int pageIndex = 1;
    private string _mobile = "";
    private int recordCount;
    /// <summary>
    /// Backing field for edituserid, filled either by getList or by the "add" branch.
    /// </summary>
    private string _edituserid;
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        object objuser = Session["userinfo"];
        if (objuser == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        // Users lacking right 62 get an alert script that sends them to Default.aspx, and
        // Response.End stops the page.
        if (!checkright(62))
        {
            StringBuilder jsstr = new StringBuilder();
            jsstr.Append("<script language='javascript' defer>");
            jsstr.AppendFormat("alert('{0}');", "无访问权限");
            jsstr.AppendFormat("location.href='{0}'", "Default.aspx");
            jsstr.Append("</script>");
            Response.Write(jsstr.ToString());
            Response.End();
        }



        Common.DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        if (action.Equals("add"))
        {//增加黑名单

            // A missing edituserid, or one that differs from the session user's id, falls back to
            // that id, so either way the parsed id is the session user's own.
            if (string.IsNullOrEmpty(Request["edituserid"]) || Request["edituserid"].Trim() != u.userid.ToString())
            {
                edituserid = u.userid.ToString();
            }
            else
            {
                edituserid = Request["edituserid"];
            }
            addBlack(Request["mobile"], int.Parse(edituserid));

            Response.Redirect("black.aspx");
            Response.End();


        }
        else if (action.Equals("moredel") && Common.DataSecurity.checkSqlStr(Request["myarray"]))
        {//批量删除

            delBlacks(Request["myarray"]);

            Response.Redirect("black.aspx");
            Response.End();
        }
        if (!IsPostBack)
        {
            ViewState["blackList"] = getList();
        }
    }

    #region 黑名单列表

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    /// <summary>
    /// Returns the stored comma-separated number string for the session user, or "" when no record
    /// exists; in both cases edituserid ends up holding a user id string.
    /// </summary>
    public string getList()
    {
        BlackBLL bll = new BlackBLL();
        black blackone = bll.GetModel(u.userid);
        if (blackone != null)
        {
            edituserid = blackone.userid.ToString();
            return blackone.mobile;
        }
        else
        {
            edituserid = u.userid.ToString();
        }
        return "";
    }

    public string edituserid
    {
        get { return _edituserid; }
        set { _edituserid = value; }
    }
    #endregion
    #region 增加黑名单


    /// <summary>
    /// Replaces the user's stored list rather than appending to it. An empty input saves an empty
    /// list through update and returns without writing a log entry.
    /// </summary>
    public void addBlack(string mobile, int userid)
    {
        black model = new black();
        if (string.IsNullOrEmpty(mobile))
        {
            model.mobile = "";
            model.userid = userid;
            new BlackBLL().update(model);
            return;
        }

        // Rejected input gets an alert that goes back one page, and Response.End stops the
        // request.
        if (!DataSecurity.checkSqlStr(mobile))
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        // Line breaks become commas, and underscores, hyphens and spaces are removed, so "12-3
        // 4\r\n56" becomes "1234,56". A single ",," pass can still leave empty pieces, which then
        // fail IsMobile.
        mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");

        string[] mobilelist = mobile.Split(",".ToCharArray());
        int maxint = mobilelist.Length;
        string onenumber = "";

        StringBuilder numlist = new StringBuilder();

        // Tracks numbers already appended, so each valid number is kept once, in first-seen order.
        Dictionary<string, string> _numlist = new Dictionary<string, string>();


        for (int i = 0; i < maxint; i++)
        {
            onenumber = mobilelist[i].Trim();
            if (DataValidate.IsMobile(onenumber) && !_numlist.ContainsKey(onenumber))
            {
                numlist.Append(",").Append(onenumber);//添加手机号到黑名单列表
                _numlist[onenumber] = onenumber;
            }
        }
        // Each kept number was prefixed with a comma, so ",a,b" becomes "a,b" below. If no number
        // passed, nothing is stored and nothing is logged.
        if (string.IsNullOrEmpty(numlist.ToString())) { return; }
        string mlist = numlist.ToString().Substring(1);



        // An existing row for the user is updated; otherwise a new row is added.
        if (new BlackBLL().Exists(userid))
        {
            model.mobile = mlist;
            model.userid = userid;
            new BlackBLL().update(model);

        }
        else
        {

            model.mobile = mlist;
            model.userid = userid;
            new BlackBLL().Add(model);
        }

        //写入日志
        Log logmodel = new Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "编辑黑名单";
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);

    }



    public void delBlack(string mobile)
    {

        new BlackBLL().Delete(mobile);

    }

    /// <summary>
    /// Builds a quoted IN list from comma-separated input, keeping only items that are all digits
    /// after trimming spaces and single quotes. For example, " '12', x3 ,,45" gives "'12','45'".
    /// Null input, or input where no item survives, makes no delete call.
    /// </summary>
    public void delBlacks(string mobiles)
    {
        if (mobiles == null)
        {
            return;
        }
        StringBuilder safelist = new StringBuilder();
        foreach (string item in mobiles.Split(','))
        {
            string one = item.Trim().Trim('\'').Trim();
            if (one.Length == 0)
            {
                continue;
            }
            bool digits = true;
            foreach (char ch in one)
            {
                if (ch < '0' || ch > '9')
                {
                    digits = false;
                    break;
                }
            }
            if (!digits)
            {
                continue;
            }
            safelist.Append(",'").Append(one).Append("'");
        }
        if (safelist.Length == 0)
        {
            return;
        }
        // Substring(1) drops the leading comma. The statement matches rows by mobile value only.
        new BlackBLL().Deletes("delete from tbl_black where mobile in(" + safelist.ToString().Substring(1) + ")");

    }

    #endregion
    #region 从文本中获取号码


    #region 获取文件扩展名

    /// <summary>
    /// 根据文件名得到扩展名
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    private string GetExtension(string fileName, string id)
    {
        try
        {
            // Takes the text from the last dot onward. With no dot, LastIndexOf returns -1 and
            // Substring throws, and the catch answers with the error alert.
            int pos = fileName.LastIndexOf(".");
            string tmpStr = fileName.Substring(pos, fileName.Length - pos);
            tmpStr = tmpStr.ToLower();
            if (".txt".IndexOf(tmpStr) == -1)
            {
                WriteJs("alert('只允许上传txt类型的文件！');");
                return string.Empty;
            }
            return tmpStr;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("black {0} # ", ex.Message);
            LogsHelper.Error("black {0} # ", ex.Source);
            LogsHelper.Error("black {0} # ", ex.ToString());
            WriteJs("alert('上传文件必须为txt');");
            return string.Empty;
        }
    }

    /// <summary>
    /// WriteJs
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // Response.End stops the request, so code after a WriteJs call does not run.
        StringBuilder jsstr = new StringBuilder();
        jsstr.Append("<script language='javascript' type='text/javascript'>");
        jsstr.AppendFormat(jsContent);
        jsstr.Append("</script>");
        Response.Write(jsstr.ToString());
        Response.End();
    }

    #endregion

    /// <summary>
    /// 从文本流里面逐行获取号码
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>

    private int ReadStreamPhones(Stream stream)
    {

        // Reads the stream line by line. Each non-empty line that passes IsMobile is added as its
        // own record, with no userid set on the model.
        StreamReader objReader = new StreamReader(stream);
        string sline = "";
        int n = 1;

        while ((sline = objReader.ReadLine()) != null)
        {
            if (!string.IsNullOrEmpty(sline))
            {
                if (DataValidate.IsMobile(sline))
                {
                    black model = new black();
                    model.mobile = sline;
                    new BlackBLL().Add(model);

                }
            }
            n++;

        }
        objReader.Close();
        return 0;
    }


    #endregion
}
