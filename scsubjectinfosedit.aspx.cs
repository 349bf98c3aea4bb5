/*
 * Edits one subject record. On the first, non-postback request, it requires a session user whose
 * issub is 1 and loads the record named by the id request value. When action is edit, it copies
 * stsubjno, stsubject and descs from the request into a new model and saves it through the BLL
 * Update. Both outcomes write a Log entry with the client IP, then end the response with a script
 * alert and a redirect to scsubjectinfos.aspx.
 */
using System;
using System.Linq;
using System.Text;
using BLL;
using Common;
using Model;

public partial class ex_scsubjectinfosedit : Common.Base
{
    private Model.user _user;
    private Model.TblExScsubjectinfos _models;
    private string _companyAddr;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without a stored user the request is handed to the session page, so u is only cast
            // from a non-null value.
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)userinfo;
            // Only issub equal to 1 passes; Response.End stops the page here, so other users never
            // reach the record lookup.
            if (u.issub != 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // int.Parse throws on a non-numeric id such as "abc". An id with no record gets
                // the same denial alert as the permission check.
                models = new TblExScsubjectinfosBLL().GetModel(int.Parse(Request["id"]));

                if (models == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<script language='javascript' defer>");
                    sb.AppendFormat("alert('{0}');", "无访问权限");
                    sb.AppendFormat("location.href='{0}'", "../Default.aspx");
                    sb.Append("</script>");
                    Response.Write(sb.ToString());
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }

            string action = Request["action"];
            // edit runs only on this non-postback path, after u is set and the record exists,
            // because it reads u.userid.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }

        }
    }

    public void edit()
    {
        // A fresh model is filled from the request instead of reusing models, so fields not copied
        // here keep the new object's defaults.
        TblExScsubjectinfos infomodel = new TblExScsubjectinfos();
        infomodel.stsubjno = Request["stsubjno"];
        infomodel.stsubject = Request["stsubject"];
        infomodel.descs = Request["descs"];
        infomodel.userid = u.userid;

        infomodel.id = int.Parse(Request["id"]);

        TblExScsubjectinfosBLL equipbll = new TblExScsubjectinfosBLL();
        int count = equipbll.Update(infomodel);

        // A positive count from Update counts as success; zero or below is logged and reported as
        // failure.
        if (count > 0)
        {
            Session["userinfo"] = u;
            //记入log
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            // For id 5 and stsubjno A01, the log text carries "5:A01" between the fixed words.
            log.content = u.realname + "编辑课程信息管理" +infomodel.id+":"+infomodel.stsubjno+ "信息成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('编辑课程信息管理成功');location.href='scsubjectinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            //记入log
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑课程信息管理" + infomodel.id + ":" + infomodel.stsubjno + "信息失败";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('编辑课程信息管理失败');location.href='scsubjectinfos.aspx';</script>");
            Response.End();
        }
    }


    /// <summary>
    /// Set from the session in Page_Load and read by edit for the user id and name.
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

     public Model.TblExScsubjectinfos models
    {
        get { return _models; }
        set { _models = value; }
    }

     public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }



     public string IsSms { get; set; }

     public string IsMms { get; set; }
     public string IsVms { get; set; }
}
