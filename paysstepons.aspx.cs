using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using BLL;
using Common;
using Model;


public partial class _paysstepons : Common.Base
{
    public user u;
   
    private TblPayalipayConfig _tblPayalipayConfig;
    private config _configs;
    private int recordCount;
    private string _price;
    private int pageIndex = 1;
    private IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";
    private string _account = "";
    private string _seeaccount = "";
    private int _paynums = 10000;
    private string _money = "";
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {

                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            configs = new InterfaceBLL().GetConfigModel();
            if (configs.paysconfig != 1)
            {

                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            TblPayalipayConfigBLL tblpbll = new TblPayalipayConfigBLL();
            tblPayalipayConfig = tblpbll.GetModel();
            if (tblPayalipayConfig == null || tblPayalipayConfig.id < 1 || tblPayalipayConfig.isused != 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            money = (u.price*100).ToString("0.00") ?? "";

            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
        }
       
    }

    #region 属性


    /// <summary>
    /// 获取充值套餐下拉框
    /// </summary>
    /// <returns></returns>
    public string getprogrames()
    {
        StringBuilder strhtml=new StringBuilder();
        strhtml.Append("<select name=\"groupid\" id=\"groupid\" style=\"line-height:30px;height:24px;padding-top:0px;padding-bottom:3px;width:536px\">");
        strhtml.Append("<option value=\"\" selected='selected'>---请选择充值套餐---</option>");
        PackageBLL pabll=new PackageBLL();
        List<package> plist=pabll.GetModelList("");
        if(plist!=null && plist.Count>0)
        {
            string strpre="";
            foreach(package pa in plist)
            {
                strpre = "";
                if (pa.packagetype == 0)
                {
                    strpre = "短信";
                }
                else if (pa.packagetype == 1)
                {
                    strpre = "彩信";
                }
                else if (pa.packagetype == 2)
                {
                    strpre = "语音";
                }
                strpre = strpre + "-" + pa.packageinfo + "-" + pa.money + "元-" + pa.point + "条";
                strhtml.Append("<option value=\""+pa.id+"\" >"+strpre+"</option>");
            }
        }
        strhtml.Append("</select>");
        return strhtml.ToString();
    }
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
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }


    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    public string seeaccount
    {
        get { return _seeaccount; }
        set { _seeaccount = value; }
    }

    public int paynums
    {
        get { return _paynums; }
        set { _paynums = value; }
    }
    public string money
    {
        get { return _money; }
        set { _money = value; }
    }
 
  

    #endregion
    /// <summary>
    /// 删除公告
    /// </summary>
    /// <param name="newid"></param>
    public void deleteNews(int newid)
    {
        Log l = new Log();
        l.ip = Utils.GetIp();
        l.content = "删除公告(ID：" + newid + ")成功";
        l.userid = u.userid;
        new LogBLL().Add(l);
        int j = new NewsBLL().Delete(newid);
        if (j > 0)
        {
            string gsql = "delete from tbl_news_relation where newid=" + newid + " ";
            DbHelperSQL.ExecuteSql(gsql);
        }
     
    }
    /// <summary>
    /// 获取账号信息
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, string> getUserDic(List<user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u1 in ulist)
            {
                dic[u1.userid] = u1.account;
            }
        }
        return dic;
    }

    public TblPayalipayConfig tblPayalipayConfig
    {
        get
        {
            return _tblPayalipayConfig;
        }
        set
        {
            _tblPayalipayConfig = value;
        }
    }

    public config configs
    {
        get
        {
            return _configs;
        }
        set
        {
            _configs = value;
        }
    }

    public string price
    {
        get
        {
            return _price;
        }
        set
        {
            _price = value;
        }
    }

}
