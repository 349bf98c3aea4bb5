/*
 * Builds the HTML table rows for a paged list of common SMS texts and keeps them in ViewState on
 * the first request. Page_Load needs a logged-in user in Session["userinfo"], then getList fetches
 * one page of messages that user may see. Each message is wrapped in a send link whose target
 * LinkTarget filters first.
 */
using System;
using System.Web;
using System.Collections.Generic;


public partial class _commonsms : Common.Base
{
  #region "全局声明"
    private int pageSize = 10;
    private int pageIndex = 1;
    private string _pageStr = "";
    private int recordCount;
    public Model.user u;
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!this.IsPostBack){
            // Without a session user the request moves to session.aspx; u must be set before
            // getList runs, because getList reads its ids.
            object objSmsId = Session["userinfo"];
            if (objSmsId == null)
            {
                this.Server.Transfer("session.aspx");
                this.Response.End();
            }  

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];   
            // Only the first load builds the list; postbacks reuse the HTML stored here.
            ViewState["smsList"]= getList();
            
        }
    }
    
   
    public string getList(){
        string OutHtml = "";
        //获取页面参数
        int totalcount;        
        
        // A message is listed if its sender has one of the listed user types, or is this user, or
        // is this user's parent.
        string where = " 1=1 and (userid in(select userid from tbl_user where usertype in (0,1,2,3,6)) or userid="+u.userid+" or userid="+u.parentuserid+")";
        string fldName = "*";
        string orderbystr = "order by smsid desc";
        BLL.SmsBLL cmd = new BLL.SmsBLL();        
        // The page query value picks the page, with 1 passed as the default.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);        
        List<Model._sms> list = cmd.GetPageList(pageSize, PageIndex, where, fldName, out totalcount, orderbystr);
    
        string strurl=LinkTarget(Request["url"]); 
        //获取记录列表        
        if (list != null && list.Count > 0)
        {
            foreach (Model._sms sms in list)
            {              
                OutHtml = OutHtml + "<TR><td style='padding-left:5px;width:400px;word-break:break-all;'>" + HttpUtility.HtmlEncode(sms.sms) + "</td><td style='padding-left:10px;'><a target='mainFrame' href=\""+HttpUtility.HtmlAttributeEncode(strurl)+"?sms=" + HttpUtility.UrlEncode(sms.sms) + "\" onclick='JqueryDialog.Close();'>发短信</a></td></TR>";              
            }           
        }
        else
        {
            OutHtml = OutHtml + "<TR><td colspan='4' style='padding-left:5px;'>暂无常用短信</td></TR>";
        }       
        //获取页面记录总数
        RecordCount = totalcount;
        return OutHtml;

    }


    private static string LinkTarget(string url)
    {
        if (string.IsNullOrEmpty(url)) return url;
        // Text before the first '/', '?' or '#' holds any scheme; with no colon there, as in
        // "send.aspx?a=b:c", the url counts as relative and is returned unchanged.
        int end = url.IndexOfAny(new char[] { '/', '?', '#' });
        string head = end < 0 ? url : url.Substring(0, end);
        if (head.IndexOf(':') < 0) return url;
        Uri parsed;
        if (Uri.TryCreate(url.Trim(), UriKind.Absolute, out parsed)
            && (parsed.Scheme == Uri.UriSchemeHttp || parsed.Scheme == Uri.UriSchemeHttps))
            return url;
        // Absolute urls of any other scheme, such as "javascript:...", become empty.
        return "";
    }

    public int PageIndex{
        get
        {
            return pageIndex;
        }
        set{
            pageIndex=value;
        }
    }
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set{
            recordCount=value;
        }
    }
    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set{
            _pageStr=value;
        }
    }    

}
