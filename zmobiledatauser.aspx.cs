/*
 * Shows the customer accounts the signed-in user may see as a checkbox table and, when the request
 * carries action=add, replaces the user set linked to the group id in zid. Page_Load requires a
 * session user and a zid before doing anything. It then optionally saves through addzuser and
 * finally builds the table rows with getList. addzuser deletes every relation for the group before
 * adding one row per posted id, so a save is a full replace. getList filters users by the viewer's
 * role and pre-checks those found in the relation rows.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;
using System.Collections.Generic;
using System.Text;

public partial class _zmobiledatauser : Base
{
    #region 字段
    /// <summary>
    /// Rows per page passed to GetPageList, so up to 1000 customers fit on one page.
    /// </summary>
    private int pageSize = 1000;
    private int pageIndex = 1;
    private IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";
    public user u;
    private int recordCount;
    public string _zid;
    #endregion
    #region 页面事件
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // Non-postback requests without a session user are sent to the session page before any
            // parameter is read.
            object obj = Session["userinfo"];//获取当前用户
            if (obj == null)
            {
                //判断用户是否登录！
                Server.Transfer("session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
             // zid stays a string here and is parsed to an int only in addzuser.
             zid = Request["zid"]; 
            // Without a group id nothing can be saved or marked, so the page alerts and redirects
            // back to the group list; Response.End stops the list from being built.
            if (string.IsNullOrEmpty(zid))
            {
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "请重新操作或联系系统维护人员");
                str.AppendFormat("location.href='{0}'", "zmobiledata.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action ="";
            }
            // Only the exact lowercase value "add" triggers a save, and the check runs only on
            // non-postback requests.
            if (action == "add")
            {
                addzuser();
            }

            // The rows are built after any save, so the checked state reflects the relations just
            // written.
            ViewState["userList"] = getList();
        }
    }
    #endregion

    #region 公共属性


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
        set { map = value; }
        get { return map; }
    }
    public string zid
    {
        get { return _zid; }
        set { _zid = value; }
    }


    public void addzuser()
    {
        try
        {
            string userids = Request["userid"];
            
          
            ZmobiledataRelationBLL bll = new ZmobiledataRelationBLL();
            zmobiledatarelation rr = new zmobiledatarelation();
         
            rr.groupid = int.Parse(zid);
            rr.isuse = 1;
            // All existing relations for the group are removed first, so posting no userid at all
            // leaves the group with no users.
            bll.Delete(rr.groupid);
            if (!string.IsNullOrEmpty(userids))
            {
                // Split on commas; empty pieces such as the middle of "3,,5" are skipped at the
                // check below, while a non-numeric piece makes int.Parse throw into the catch.
                string[] useridArr = userids.Split(",".ToCharArray());
                if (useridArr != null && useridArr.Length > 0)
                {
                    foreach (string item in useridArr)
                    {

                        if (!string.IsNullOrEmpty(item))
                        {
                            // The same relation object is reused for each Add, with only userid
                            // changing between calls.
                            rr.userid = int.Parse(item);
                            bll.Add(rr);
                        }
                    }
                }
            }


            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加数据下载权限成功"+userids;
            log.userid = u.userid;
            BLL.LogBLL logbll = new BLL.LogBLL();
            logbll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加数据下载权限成功');location.href='zmobiledata.aspx';</script>");
            Response.End();

        }
        catch (Exception ex)
        {
            // Message, source and full exception text are logged separately before the failure is
            // recorded in the audit log.
            LogsHelper.Error("zmobiledatauser {0} # ", ex.Message);
            LogsHelper.Error("zmobiledatauser {0} # ", ex.Source);
            LogsHelper.Error("zmobiledatauser {0} # ", ex.ToString());

            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加数据下载权限失败";
            log.userid = u.userid;
            BLL.LogBLL logbll = new BLL.LogBLL();
            logbll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加数据下载权限失败');location.href='zmobiledata.aspx';</script>");
            Response.End();
        }

    }


    public string getList()
    {
        string pstr = "";
        // Base filter: not deleted, has a parent account, and usertype 4 or 5.
        string ptable = " 1=1 and isdelete=0 and parentuserid<>0 and usertype in (4,5) ";
        // Business, service and manager users see only customers whose matching owner column
        // equals their own userid; finance and any other type keep the base filter.
        if (u.usertype == UserType.business)
        {
            ptable += " and userid in (select userid from tbl_user where businessuserid="+u.userid+")";
        }
        else if(u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {
            ptable += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            ptable += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        int totalcount = 0;
        string pfield = "*";
        string porder = "order by usertype, userid ";
        UserBLL bll = new UserBLL();
        // Page number comes from the query string, with 1 as the fallback value.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<user> lists = bll.GetPageList(pageSize, PageIndex, ptable, pfield, out totalcount, porder);
        if (lists != null && lists.Count > 0)
        {

            ZmobiledataRelationBLL relationBll = new ZmobiledataRelationBLL();
            // Relation rows are fetched with an empty filter and are not narrowed by zid here.
            List<zmobiledatarelation> relations=relationBll.GetModelList("");
            Dictionary<int, int> udic = getudic(relations);

            string sltstr = "";
            foreach (user item in lists)
            {


                user pu = bll.GetModel(item.parentuserid);
                if (pu != null)
                {
                    string room = pu.company;
                }
                // Type 4 is labelled a direct customer; every other type, which the filter limits
                // to 5, is labelled indirect.
                if (item.usertype == 4)
                {
                    sltstr = "直接客户";
                }
                else
                {
                    sltstr = "间接客户";
                }
                pstr += "<TR><td style='padding-left:5px;'><input type='checkbox' id='userid' name='userid' ";
                // A box is pre-checked when the user id appears among the relation rows.
                if (udic.ContainsKey(item.userid))
                {
                    pstr += "checked='checked' ";
                }
                pstr+="value='" + item.userid + "' />" + item.account;


                pstr +="</td><td>" + item.company  


                    + "</td><td>" +item.realname
                      + "</td><td>" + sltstr+"</td></TR>";


            }

        }
        else
        {
            // Shown when the query returns null or no users.
            pstr += "<TR><td colspan='2' style='padding-left:5px;'>暂无客户</td></TR>";
        }
        return pstr;
    }
    /// <summary>
    /// Builds a lookup keyed by user id from the relation rows, used only for ContainsKey checks.
    /// </summary>
    private Dictionary<int, int> getudic(List<zmobiledatarelation> relations)
    {
        Dictionary<int, int> udic = new Dictionary<int, int>();
        if (relations != null && relations.Count > 0)
        {
            foreach (zmobiledatarelation item in relations)
            {
                {
                    // Indexer assignment instead of Add lets a user that appears in several
                    // relation rows overwrite its entry rather than throw.
                    udic[item.userid] = item.userid;

                }
            }
        }
        return udic;
    }


    #endregion
}
