/*
 * Code-behind for a page where a logged-in account whose issub is 1 views and edits one customer
 * account, chosen by the userid request value. On first load, Page_Load checks the session user
 * and loads the target into userinfo. It runs edit when action=edit arrives by POST, and otherwise
 * stores interface checkbox HTML in ViewState. edit builds a new user model from form fields,
 * settings copied from the editor u, and balance and audit fields kept from the stored record,
 * then saves it. Each outcome of edit writes a script and ends the response.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BLL;
using Model;
using Common;
using System.Text;
using System.Collections.Generic;


public partial class usershowse : Base, System.Web.SessionState.IRequiresSessionState
{
   
    /// <summary>
    /// Backing field for u, the account taken from the session that is doing the editing.
    /// </summary>
    private Model.user _user;
    /// <summary>
    /// Backing field for userinfo, the account being edited, loaded from the userid request value.
    /// </summary>
    private Model.user _userinfo;

    protected void Page_Load(object sender, EventArgs e)
    {

        // All work is inside this branch, so a postback runs none of it.
        if (!IsPostBack)
        {
            object Obj_User = Session["userinfo"];
            if (Obj_User == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();
            // u is set before the permission check because both the check and edit read the
            // session user's fields.
            u = (Model.user)Obj_User;
            // Only an issub value of exactly 1 passes; any other value gets an alert, a script
            // redirect to Default.aspx, and Response.End.
            if (u.issub != 1)
            {
                StringBuilder strresponse = new StringBuilder();

                strresponse.Append("<script language='javascript' defer>");
                strresponse.AppendFormat("alert('{0}');", "无访问权限");
                strresponse.AppendFormat("location.href='{0}'", "Default.aspx");
                strresponse.Append("</script>");
                Response.Write(strresponse.ToString());
                Response.End();
            }
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
               // int.Parse throws on a non-numeric userid; getInterface and edit parse the same
               // value again.
               userinfo= new BLL.UserBLL().GetModel(int.Parse(Request["userid"]));
            }
            else
            {
                Response.Redirect("user.aspx");
                Response.End();
            }
            string action = Request["action"];
            // Equals is case-sensitive, so only "edit" sent by POST saves; edit ends the response
            // in every branch, so the ViewState line runs only when no edit happens.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit") && Request.HttpMethod == "POST")
            {
                edit();
            }
            this.ViewState["interface"] = getInterface();

        }
    }
    /// <summary>
    /// 获取接口
    /// </summary>
    /// <returns></returns>
    private string getInterface()
    {
        InterfaceBLL isbll = new InterfaceBLL();
        // The result starts as a single space, which is what is returned when the interface table
        // has no rows.
        string interfaceopt = " ";
        DataSet ds = isbll.GetList("");
        // The fallback text is returned only when there is no DataSet or it has no tables; an
        // empty table falls through.
        if (ds == null || ds.Tables.Count==0)
        {
            return "暂无接口";
        }
        // These are the interfaces already linked to the target account; they decide which boxes
        // start checked.
        List<Model.userinterface> iflist = new UserBLL().GetInterfaceList(" userid=" + int.Parse(Request["userid"]));//获取客户已经有的接口
        int i = 1;
        foreach (DataRow dr in ds.Tables[0].Rows) 
        {
            bool ischeck = false;
            foreach (Model.userinterface ifmodel in iflist)
            {
                // Both ids are compared as strings, e.g. interfaceid 3 becomes "3" and matches a
                // row value of "3".
                if ((ifmodel.interfaceid+"") == dr["interfaceid"].ToString() )
                {
                    ischeck = true;
                }
            }

            if (ischeck)
            {
                interfaceopt = interfaceopt + "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            else
            {
                interfaceopt = interfaceopt + "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
                  
            }
              // i starts at 1, so a line break follows the 5th, 10th, 15th checkbox and so on.
              if (i % 5 == 0)
                {
                    interfaceopt = interfaceopt + "<br />";
                    }
                i++;  
        }

          
        return interfaceopt;

    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public Model.user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }

    /// <summary>
    /// 编辑操作
    /// </summary>
    public void edit()
    {
        // The model starts empty, so any field not set below keeps its type's default when Update
        // runs.
        Model.user m = new Model.user();
        m.userid = int.Parse(Request["userid"]);
        m.account = Request["account"];
        m.password = Request["password"];
        m.realname = Request["realname"];
        m.telephone = Request["telephone"];
        m.mobile = Request["mobile"];
        m.qq = Request["qq"];
        m.email = Request["email"];
        // The IP validation settings come from the editor's own account, not from the form.
        m.valiipaddruse = u.valiipaddruse;
        m.valiipaddr = u.valiipaddr;
        m.manager = Request["manager"];
        // The stored record supplies the balance and audit counters, so the form cannot change
        // them.
        Model.user oldm = new BLL.UserBLL().GetModel(int.Parse(Request["userid"]));
        //只有总代启用，客户才有效
        m.iscall = DataConverter.StrToInt(Request["iscall"],0)+"";
        // StrToInt turns a missing or invalid value into the given default: 0 here, and 70 for
        // smslong.
        m.charge = DataConverter.StrToInt(Request["charge"], 0);
        m.issub = DataConverter.StrToInt(Request["issub"], 0);
        m.isstatus = DataConverter.StrToInt(Request["isstatus"], 0);
        m.islongsms = DataConverter.StrToInt(Request["islongsms"], 0);
        m.isdownload = DataConverter.StrToInt(Request["isdownload"], 0);
        m.price = DataConverter.StrToDecimal(Request["price"], 0);

        m.smslong = DataConverter.StrToInt(Request["smslong"], 70);
        m.company = Request["company"];
        m.parentuserid = u.userid;
        m.extno = u.extno;
        m.usertype = 5;
        // deduct and isresend use int.Parse, so a missing or non-numeric value throws instead of
        // defaulting.
        m.deduct = int.Parse(Request["deduct"]);
        //客户不能改余额
        m.point = oldm.point;
        m.isusedpoint = oldm.isusedpoint;
        //客户只能改自己的付费方式
        if (m.userid == u.userid)
        {
            m.payinfo = u.payinfo;
        }
        else
        {
            m.payinfo = 0;
        }

        m.businessuserid = u.businessuserid;
        m.financialuserid = u.financialuserid;
        m.serviceuserid = u.serviceuserid;
        m.sendForceSign = u.sendForceSign;
        m.forceSign = u.forceSign;
        m.manageruserid = u.manageruserid; ;
        m.deductstart = u.deductstart;
        m.isresend = int.Parse(Request["isresend"]);
        m.iscollectwhite = u.iscollectwhite;
        m.isusewhite = u.isusewhite;
        m.UseBackSeg = u.UseBackSeg;
        m.isrestore = DataConverter.StrToInt(Request["isrestore"], 0);
        m.isshowinterface = DataConverter.StrToInt(Request["isshowinterface"], 0);
        m.isaudit = oldm.isaudit;
        m.isalarm = 0;
        m.isaccumulate = oldm.isaccumulate;
        m.isreissue = oldm.isreissue;
        m.subpackage = oldm.subpackage;
        m.auditnum = oldm.auditnum;//审计条数
        m.accumulate = oldm.accumulate;//累计短信数
        m.previoustime = oldm.previoustime;//上一次累计日期
        m.interfaceGroupId = u.interfaceGroupId;
        m.interfaceMMSGroupId = u.interfaceMMSGroupId;
        m.custgroupid = u.custgroupid;
        m.isreguser = u.isreguser;
        userinfo.showupTime = u.showupTime;
        BLL.UserBLL blluser = new UserBLL();
        // Update returns a positive number on success, -1 when the account name already exists,
        // and any other value on failure.
        int result = blluser.Update(m);
        if (result > 0)//保存接口信息
        {
            // After the old interface links are deleted, one link is added for each interface the
            // editor u has.
            blluser.DeleteInterface("delete from tbl_userinterface where userid=" + m.userid);
            List<Model.userinterface> iflist = new UserBLL().GetInterfaceList(" userid=" + u.userid);//获取上级拥有的接口
            foreach (Model.userinterface ifmodel in iflist)
            {
                blluser.AddInterface(m.userid + "", ifmodel.interfaceid + "");
            }
            //只更新自己
            u = blluser.GetModel(u.userid);
            Session["userinfo"] = u;

            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = u.realname + "编辑客户" + m.realname + "信息成功";
            l.userid = u.userid;
            new BLL.LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('编辑客户成功');parent.setSms('" + (u.point - u.isusedpoint) + "');location.href='user.aspx';</script>");
            Response.End();
        }
        else if(result == -1) 
        {
            Response.Write("<script type='text/javascript'>alert('该账号已经存在！');history.go(-1);</script>");
            Response.End();
        }
        else
        {
            // A failed update is logged as well, with the same IP and editor id as a success.
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = u.realname + "编辑客户" + m.realname + "信息失败";
            l.userid = u.userid;
            new BLL.LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('编辑客户失败');history.go(-1);</script>");
            Response.End();
        }
    }




}
