/*
 * Shows the logged-in user's records as HTML table rows and lets the user delete one of them. On
 * the first request, a missing session user sends the request to session.aspx. With action=del,
 * the record named by mmsid is removed before the list is built. The rows are stored in
 * ViewState["smsList"] for the page markup.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Model;
using BLL;

public partial class commonmns : Common.Base
{
    int pageIndex=1;
    private string _pageStr = "";
    public user u;
    private int recordCount;

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];

            //接收参数
            string action = Request["action"];
            // A null or missing action becomes empty so Equals below cannot throw.
            if (string.IsNullOrEmpty(action)) { action = ""; }
            if (action.Equals("del"))
            {
                // Deleting before getList keeps the removed record out of the freshly built list.
                deleteMms(int.Parse(Request["mmsid"]));
            }

            ViewState["smsList"] = getList();
        }
    }

    /// <summary>
    /// 删除手机报
    /// </summary>
    /// <param name="mmsid"></param>
    public void deleteMms(int mmsid)
    {
        MMSBLL mmsBll = new MMSBLL();
        // Ownership check: the id must be among this user's records of any kind. Otherwise the
        // method returns without logging or deleting.
        List<mms> owned = mmsBll.GetModelList(" 1=1 and userid=" + u.userid);
        if (owned == null || !owned.Exists(m => m.MmsID == mmsid))
        {
            return;
        }

        // The log entry records the client IP and user before the delete call.
        Log log = new Log();
        log.ip = Utils.GetIp();
        log.content = "删除短信草稿";
        log.userid = u.userid;
        new LogBLL().Add(log);

        mmsBll.Delete(mmsid);
    }

    #region 页属性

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

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    #endregion

    /// <summary>
    /// 获取列表
    /// </summary>
    /// <returns>列表字符</returns>
    public string getList()
    {
        string result = "";
        string where = " 1=1 and userid=" + u.userid + " and ismms=2";
        MMSBLL mms = new MMSBLL();
        // Reads the page number from the request, defaulting to 1 when it is absent or not a
        // number.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<mms> model = mms.GetModelList(where);
        if (model != null && model.Count > 0)
        {
            foreach (mms m in model)
            {
                // MMSSize is divided by 1024 and shown with three decimals, so 1536 becomes
                // "1.500K". Both links pass MmsID to loadingimport.
                result += "<TR><td style='padding-left:5px;'><div style='word-break:break-all;line-height:20px;word-wrap:break-word;'>" + "<a href='#' onclick='loadingimport(" + m.MmsID + ")' title='点击发送'>" + m.MmsName + "</a></div></td><td>" + (m.MMSSize / 1024.0).ToString("0.000") + "K</td><td>" + m.CreateTime + "</td><td>" + "<a href='#' onclick='loadingimport(" + m.MmsID + ")'>导入</a></td></TR>";
            }
        }
        else
        {
            // A null or empty result gives one row spanning all four columns.
            result+="<TR><td colspan='4' style='padding-left:5px;'>暂无手机报资源</td></TR>";
        }
        return result;
    }
}
