using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;
using System.Collections.Generic;
using System.Text;



public partial class excel_userexcel : Base
{
    private int pageSize = 100000000;
    public user u;
    private int pageIndex = 1;

    /// <summary>
    /// 页索引
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    private string _pageStr = "";
    public string pageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }

    private int recordCount;

    /// <summary>
    /// 记录总数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
                 if(this.Session["userinfo"]==null)
            {
             Server.Transfer("../session.aspx");
             Response.End();
            }
          

            DataSecurity.ProcessRequest();//检查 Get、Cookie、Post请求
         
            u = (Model.user)(Session["userinfo"]);//获取登录的信息
            string action = Request["action"];
            if (!checkright(4111))
            {
                System.Text.StringBuilder strMsg = new System.Text.StringBuilder();
                strMsg.Append("<script language='javascript' defer>");
                strMsg.AppendFormat("alert('{0}');", "无访问权限");
                strMsg.AppendFormat("location.href='{0}'", "Default.aspx");
                strMsg.Append("</script>");
                Response.Write(strMsg.ToString());
                Response.End();
            }
            this.getList();
            //导出csv excel
          

        }
    }

    public void getList()
    {
        string[] title ={ "客户ID", "客户账号", "客户名称", "联系人", "短信总数", "短信剩余", "彩信总数", "彩信剩余", "状态", "联系手机", "归属业务员"};
              
       
        int recordCount;

        string strWhere = " 1=1 and isdelete=0 and userType in (" + Model.usertype.全国代理商 + "," + Model.usertype.地方代理商 + ") ";
        if (u.usertype == Model.usertype.客户经理)
        { strWhere += @" and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")"; }
        else if (u.usertype == Model.usertype.财务)
        { strWhere += @" and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")"; }
        else if (u.usertype == Model.usertype.客服)
        { strWhere += @" and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")"; }
        else if (u.usertype == Model.usertype.业务经理)
        { strWhere += @" and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")"; }

        string filedOrder = "userid";
        string order = "order by userid asc";
       

       BLL.UserBLL ubll = new BLL.UserBLL();
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.user> userList = ubll.GetPageList(pageSize, PageIndex, strWhere, "*", out recordCount, order);
        CreateExcel(userList, title, "userpoint" + DateTime.Now.ToString("yyyyMMdd") + ".csv");

    }

    public void CreateExcel(List<Model.user> userList, String[] title, String FileName)
    {
        HttpResponse response = this.Page.Response;
        response.ContentType = "text/csv";
        response.ContentEncoding = Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        String title1 = "";
        String temp = "";

        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                title1 = title1 + title[i] + "\n";
            }
            else
            {
                title1 = title1 + title[i] + ",";
            }
        }
        response.Write(title1);
        if (userList != null)
        {
            string username="";
            BLL.UserBLL ubll = new BLL.UserBLL();
            List<user> uList = ubll.GetModelList(" usertype=0 or usertype=1");
            Dictionary<int,string> dic=getUserDic(uList);
            foreach (user a in userList)
            {
                string isuse="停用";
                if(a.isuse==1)
                {
                    isuse="启用";
                }
                username = "";
                if (dic.ContainsKey(a.businessuserid))
                    username = dic[a.businessuserid];
                
                temp = temp 
                    + a.userid + "," 
                    + a.account + "," 
                    + a.company + ","
                    + a.realname + "," 
                    + a.point + "," 
                    + (a.point-a.isusedpoint) + ","
                     + a.mmspoint + "," 
                    + (a.mmspoint-a.mmsisusedpoint) + "," 
                    + isuse + "," 
+ a.mobile + ","
+ username + "," + "\n";
                response.Write(temp);
                temp = "";
            }
        }
        response.End();
      
    }

    public Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null)
        {
            if (ulist.Count > 0)
            { 
                foreach(user a in ulist)
                {
                    dic[a.userid] = a.realname;
                }
            
            }
        }   


        return dic;
    }

}
