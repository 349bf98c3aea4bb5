/*
 * Lists the signed-in user's MMS drafts as HTML table rows with a paging bar, and can delete one
 * draft first. On first load Page_Load checks the session user and the MMS flag, runs
 * DataSecurity.ProcessRequest, sets u, handles a "del" action, then stores getList's markup in
 * ViewState["smsList"]. getList and deleteMms both build SQL filters from u.userid, so u must be
 * set before either runs. getList also fills RecordCount and pageStr for the page.
 */
using System;
using System.Web;
using Common;
using Model;
using System.Collections.Generic;

public partial class _mmsdraft : Common.Base
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page; with 23 drafts the paging bar covers 3 pages.
    /// </summary>
    private int pageSize = 10;
    private int pageIndex = 1;
    private string _pageStr = "";
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the first request only; postbacks rely on the saved ViewState.
        if (!IsPostBack)
        {
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // The flags are read as strings, and only "E" enables MMS; a missing session key makes
            // ToString throw.
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();
            if (IsMms != "E")
            {
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('暂未开通彩信功能！');history.back();</script>");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
                action = "";
            #region 执行删除
            if (action.Equals("del"))
            {
                // A missing or non-numeric mmsid makes int.Parse throw here.
                deleteMms(int.Parse(Request["mmsid"]));
            }
            #endregion
            ViewState["smsList"] = getList();
        }
    }

    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    /// <summary>
    /// 删除彩信
    /// </summary>
    public void deleteMms(int mmsid)
    {
        BLL.MMSBLL mmsBll = new BLL.MMSBLL();
        int ownedCount;
        // Fetches at most one row that matches both this user and the id, so an id owned by
        // another user is ignored.
        List<mms> owned = mmsBll.GetPageList(1, 1, " 1=1 and userid=" + u.userid + " and mmsid=" + mmsid, "*", out ownedCount, "order by mmsid desc");
        if (owned == null || owned.Count == 0)
        {
            // Returning here skips both the log entry and the delete.
            return;
        }

        // The log entry is added before the row is deleted.
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "删除彩信草稿";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);

        mmsBll.Delete(mmsid);
    }

    /// <summary>
    /// 当前页
    /// </summary>
    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }
    /// <summary>
    /// 总记录数
    /// </summary>
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }
    /// <summary>
    /// 分页字符串
    /// </summary>
    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }

    public string getList()
    {
        string sb = "";
        // Only the current user's rows with ismms=1 are listed, newest id first.
        string wheresql = " 1=1 and userid=" + u.userid + " and ismms=1";
        int rtotalCount;
        string feilds = "*";
        string order = "order by mmsid desc";
        BLL.MMSBLL mmsBll = new BLL.MMSBLL();
        // The page number falls back to 1 when the "page" value is absent or unusable.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<mms> list=mmsBll.GetPageList(pageSize,PageIndex,wheresql,feilds,out rtotalCount,order);
        string backurl = "mmssend.aspx";
        if (list != null && list.Count > 0)
        {
            foreach (mms content in list)
            {
                sb += "<TR><td style='padding-left:5px;'><div style='word-break:break-all;line-height:20px;word-wrap:break-word;'>";
                sb += "<a href='" + backurl + "?act=importmms&mmsid=" + content.MmsID + "' title='点击发送'>" + HttpUtility.HtmlEncode(content.MmsName) + "</a></div></td>";
                // Converts the size in bytes to KB with three decimals; 2048 bytes shows as
                // "2.000K".
                sb += "<td>" + ((double)content.MMSSize / 1024).ToString("0.000") + "K</td><td>" + content.CreateTime + "</td><td>";
                sb += "<a href='#' onclick='isdelmms(" + content.MmsID + ")'>删除</a> | <a href='mmsdraftedit.aspx?mmsid=" + content.MmsID + "'>编辑</a> |";
                if (u.ismms == 0 || u.ismms == 2)
                {
                    sb += " <a href='" + backurl + "?act=importmms&mmsid=" + content.MmsID + "'>发彩信</a>";
                }
                else
                {
                    sb += " <a href='" + backurl + "?act=importmms&mmsid=" + content.MmsID + "'>发彩信</a>";
                }
                // The name is JavaScript-escaped and then HTML-encoded because it sits in a quoted
                // script argument inside an HTML attribute.
                sb += " | <a href='#' onclick=\"showmmsinfos('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(content.MmsName)) + "','" + content.MmsID + "')\">预览</a></td></TR>";
            }
        }
        else
        {
            sb += "<TR><td colspan='4' style='padding-left:5px;'>暂无彩信资源</td></TR>";
        }
        // rtotalCount is the total number of matching rows across all pages, which the paging bar
        // needs.
        RecordCount = rtotalCount;
        // Reads the same "page" value with the same default, so CurrentPage equals PageIndex.
        int CurrentPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        pageStr = MyPage.PageShow(pageSize, RecordCount, CurrentPage, PageIndex, "", "", "", "个信息");

        return sb;
    }
}
