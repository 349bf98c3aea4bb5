/*
 * Serves a page that lists the signed-in user's saved mms records as HTML table rows, ten per
 * page, newest first. On first load, a visitor with no session user is sent to session.aspx.
 * Otherwise the page deletes one record if the query asks for it, then builds the rows with
 * getList and keeps them in ViewState. getList also fills RecordCount and the pager markup in
 * pageStr. Both deleteMms and getList read the user from field u, so Page_Load must set it before
 * either runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BLL;
using Model;
using Common;
public partial class mnsresource : Common.Base
{
    public user u;
    int pageSize = 10; //每页的记录数
    int pageIndex = 1; //当前页
    /// <summary>
    /// Total number of matching records, taken by getList from the count that the page query
    /// returns.
    /// </summary>
    private int recordCount;
    private String _pageStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!IsPostBack)
        {
            Object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
			u = (user)Session["userinfo"];
            String action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {

                // Runs before the list is built, so the deleted row no longer shows. A missing or
                // non-numeric mmsid makes int.Parse throw.
                deleteMms(int.Parse(Request["mmsid"]));
            }
			 
            ViewState["smsList"] = getList();
            
           
        }
    }
    public void deleteMms(int mmsid)
    {
        int ownCount = 0;
        // Fetches a page of size one filtered on both userid and mmsid. If it comes back empty,
        // the method returns without logging or deleting, so only a record owned by u is removed.
        List<mms> own = new MMSBLL().GetPageList(1, 1, " userid=" + u.userid + " and mmsid=" + mmsid, "*", out ownCount, "order by mmsid desc");
        if (own == null || own.Count == 0)
        {
            return;
        }
        // The log entry is added before the delete runs.
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "删除手机报草稿";
        log.userid = u.userid;
        new LogBLL().Add(log);
        new MMSBLL().Delete(mmsid);
    }
    /// <summary>
    /// 当前页
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { this.pageIndex = value; }
    }
    /// <summary>
    /// 记录数
    /// </summary>
    public int RecordCount
    {
        get { return this.recordCount; }
        set { this.recordCount = value; }
    }

    /// <summary>
    /// 页码
    /// </summary>
    public string pageStr
    {
        get { return this._pageStr; }
        set { this._pageStr = value; }
    }

    /// <summary>
    /// 加载列表
    /// </summary>
    /// <returns></returns>
    public String getList()
    {
        String str = "";
        String where = " 1=1 and userid=" + u.userid + " and ismms=2";
        int count = 0;
        string strFeilds = "*";
        string strOrder = "order by mmsid desc"; // 排序
        MMSBLL bll = new MMSBLL();
       
        // The page number comes from the page query value, with 1 passed as the fallback.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);

        List<mms> mmsList = bll.GetPageList(pageSize, PageIndex, where, strFeilds, out count, strOrder);

        if (mmsList != null && mmsList.Count > 0)
        {
            foreach (mms mmsModel in mmsList)
            {

                str += "<TR><td style='padding-left:5px;'><div style='word-break:break-all;line-height:20px;word-wrap:break-word;'>";
                // Size is shown in kilobytes with three decimals; for example, an MMSSize of 2048
                // gives 2.000K.
                str = str + "<a href='mnssend.aspx?act=importmms&mmsid="+mmsModel.MmsID+"' title='点击发送'>"+HttpUtility.HtmlEncode(mmsModel.MmsName)+"</a></div></td><td>" + (mmsModel.MMSSize/1024.0).ToString("0.000") + "K</td><td>" + mmsModel.CreateTime + "</td><td>";
                str = str + "<a href='#' onclick='delmnss(" + mmsModel.MmsID + ")'>删除</a> | <a href='mnsresourceedit.aspx?act=initmns&mmsid=" + mmsModel.MmsID + "'>编辑</a> |";
                if (u.ismms == 0 || u.ismms == 2)
                {
                    str = str + " <a href='mnssend.aspx?act=importmms&mmsid=" + mmsModel.MmsID + "'>发手机报</a>";
                }
                else
                {
                    str = str + " <a href='mnssend.aspx?act=importmms&mmsid=" + mmsModel.MmsID + "'>发手机报</a>";
                }
                // The name is escaped for a JavaScript string first, then for the HTML attribute
                // around the onclick handler, because it sits inside both.
                str = str + " | <a href='#' onclick=\"showmmsinfos('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(mmsModel.MmsName))+"','" + mmsModel.MmsID + "')\">预览</a></td></TR>";
            }
        }
        else
        {
            // Used when the query returns null or no rows.
            str += "<TR><td colspan='4' style='padding-left:5px;'>暂无手机报资源</td></TR>";

        }

        RecordCount = count;
        int pageIndex = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // Stores the pager markup in pageStr for the page to render, using the total set just
        // above.
        this.pageStr = MyPage.PageShow(pageSize, this.RecordCount, pageIndex, this.PageIndex, "", "", "", "个信息");
        return str;
    }
}
