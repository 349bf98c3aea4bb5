/*
 * Renders the signed-in user's resources as HTML table rows with paging links, and deletes one of
 * them on request. Page_Load runs only on the first request. It sends users without a session
 * elsewhere and stops unless the IsMms flag is "E". It then sets u, handles action=del and stores
 * the getList markup in ViewState. deleteSms and getList both filter by u.userid, so u must be set
 * before either runs. getList also fills RecordCount and pageStr.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Caching;
using System.Web.SessionState;


using BLL;
using Model;

using Common;
public partial class _resource : Common.Base ,System.Web.SessionState.IRequiresSessionState
{
    
    /// <summary>
    /// Rows per page, used by both the query and the paging links.
    /// </summary>
    private int pageSize = 30;//定义页面显示大小
    private int pageIndex = 1;
    private string _pageStr = "";
    /// <summary>
    /// 用户对象
    /// </summary>
    public Model.user u;
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // On a postback everything is skipped, so ViewState keeps the list built earlier.
        if (!IsPostBack)
        {
            object userc = Session["userinfo"];
            if (userc == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
             // Each flag must already be in session, because ToString is called on it directly.
             this.IsSms = Session["isSms"].ToString();
           this.IsMms  = Session["isMms"].ToString();
           this.IsVms  = Session["isVms"].ToString();
            // Only the exact value "E" lets the page continue; any other value writes an alert
            // that goes back, then ends the response.
            if (IsMms != "E")
            {
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('暂未开通彩信功能！');history.back();</script>");
                Response.End();

            }
           Common.DataSecurity.ProcessRequest();
           // Must come before the delete and list steps, which both read u.userid.
           u = (Model.user)Session["userinfo"];
           
            string action = Request["action"];
            // A missing action becomes empty so Equals can be called on it.
            if (string.IsNullOrEmpty(action)) action = "";
           
            if (action.Equals("del"))
            {
                // int.Parse throws when id is missing or not numeric.
                deleteSms(int.Parse(Request["id"]));
            }
            
            // The delete runs first, so a removed row is absent from this list.
            ViewState["smsList"] = getList();
        }
    }

    /// <summary>
     ///是否启用短信
     /// </summary>
    public string IsSms { get; set; }
     /// <summary>
     /// 是否启用彩信
     /// </summary>
    public string IsMms { get; set; }
     /// <summary>
     /// 是否启用语音
     /// </summary>
    public string IsVms { get; set; }

    /// <summary>
    /// 删除资源
    /// </summary>
    /// <param name="id"></param>
    public void deleteSms(int id)
    {
        ResourceBLL resourceBLL = new ResourceBLL();
        int ownedCount;
        // Ownership check that fetches page 1 of size 1, matching both this user and the id; if
        // nothing matches, there is no log entry and no delete.
        List<Model.resource> owned = resourceBLL.GetPageList(1, 1, " 1=1 and userid='" + u.userid + "' and id=" + id + " ", "*", out ownedCount, "order by id desc");
        if (owned == null || owned.Count == 0)
        {
            return;
        }

        Model.Log model = new Model.Log();
        model.ip = Common.Utils.GetIp();
        model.content = "删除资源成功";
        model.userid = u.userid;
        new BLL.LogBLL().Add(model);

        resourceBLL.Delete(id);
    }

    /// <summary>
    /// 设置或获取页码
    /// </summary>
    public int PageIndex { get { return pageIndex; } set { this.pageIndex = value; } }
    /// <summary>
    /// 设置或获取记录集数
    /// </summary>
    public int RecordCount { get { return recordCount; } set { this.recordCount = value; } }
    /// <summary>
    /// 设置或获取页码链接
    /// </summary>
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    /// <summary>
    /// Filled from GetPageList's total count in getList.
    /// </summary>
    private int recordCount;
    /// <summary>
    /// 当前列表
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        string strWhere = string.Empty;
        string filedOrder = "";
        strWhere = " 1=1 and userid='" + u.userid + "' ";//只查找自己的资源
        int count;
        string fldName = "*";
        filedOrder = "order by id desc";

        ResourceBLL ssbll = new ResourceBLL();

        // Read from the page query value, with 1 passed as the fallback.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.resource> reslist = ssbll.GetPageList(this.pageSize, this.PageIndex, strWhere, fldName, out count, filedOrder);
        string str = "";
        if (reslist != null && reslist.Count > 0)
        {
            string resname; string restitle;
            foreach (Model.resource order in reslist)
            {
                // restype 0 gives 图片, 2 gives 图像, and any other value gives 声音.
                resname = "声音";
                if(order.restype==0)
                {
                    resname = "图片";
                }
                else if(order.restype==2)
                {
                    resname = "图像";
                }
                // Size shown in KB with two decimals, e.g. ressize 1536 gives "1.50K".
                str += "<TR><td style='padding-left:5px;'>" + resname + "</td><td>" + (order.ressize / 1024.0).ToString("0.00") + "K</td>";

                restitle = order.title;
                // Titles over 15 characters keep their first 15 plus "..."; the full title goes
                // into the tooltip.
                if (restitle.Length > 15)
                    restitle = restitle.Substring(0, 15) + "...";

                // Apostrophes are replaced because the attribute is single-quoted.
                str += "<td title='" + HttpUtility.HtmlEncode(order.title).Replace("'", "&#39;") + "'>" + HttpUtility.HtmlEncode(restitle) + "</td>";

                // Type 0 shows a small linked thumbnail; every other type gets an embedded player
                // that does not start on its own.
                if (order.restype == 0)
                {
                    str += "<td><a target='_blank' href='" + order.resurl + "'><img src='" + order.resurl + "' border='0' width='50' height='30'  align='absmiddle' style='margin-top:10px;' /></a></td>";
                }
                else
                {
                    str += "<td><OBJECT name='musicPlayer' id='musicPlayer' height='45' width='150' classid='CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95' CODEBASE='http://activex.microsoft.com/activex/controls/mplayer/en/'><PARAM NAME='filename' VALUE='" + order.resurl + "'><PARAM NAME='AutoStart' VALUE='false'></OBJECT></td>";
                }

                str += "<td style='padding-left:10px;'><a href='#' onclick='isresourcedel(" + order.id + ")'>删除</a></td></TR>";

            }
        }
        else
        {
            // A null or empty page gives one row spanning the four columns.
            str += "<TR><td colspan='4' style='padding-left:5px;'>暂无资源</td></TR>";
        }


        this.RecordCount = count;
         // Reads the same page value again, with the same fallback of 1.
         int pageEnd = DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
         pageStr = Common.MyPage.PageShow(this.pageSize, this.RecordCount, pageEnd, this.PageIndex, "", "", "", "个信息");
         
         return str;
    }
}
