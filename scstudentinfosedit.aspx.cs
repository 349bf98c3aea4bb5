/*
 * Serves an edit page for one student record. Page_Load runs only when IsPostBack is false: it
 * requires a session user whose issub equals 1, loads the record named by the id request value
 * into models, and calls edit when action is "edit". edit relies on u having been set by
 * Page_Load, saves the posted fields through the BLL, logs the outcome and ends the response. Each
 * early exit either transfers, redirects, or writes a script that shows an alert and changes
 * location.href, then ends the response.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using Common;
using System.Security.Cryptography;


public partial class ex_scstudentinfosedit:Base
{
     /// <summary>
     /// Set from the session in Page_Load; edit reads userid and realname from it, so edit must not
     /// run before that assignment.
     /// </summary>
     private Model.user _user;
   
    public  Model.user u {get { return _user; } set { _user = value; } }

    /// <summary>
    /// Holds the record loaded by id; a null result stops the page before edit is reached.
    /// </summary>
    private TblExScstudentinfos _models;
    public TblExScstudentinfos models {get { return _models; } set { _models = value; } }
     private string _companyAddr = "";
    public  string companyAddr {get { return _companyAddr; } set { _companyAddr = value; } }

    


    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Every check and the edit step live inside this block, so a postback request does none of
        // them.
        if (!IsPostBack)
        {
           
            
            var oUserinfo = Session["userinfo"];
            if (oUserinfo == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user) oUserinfo;
            // Any value other than 1 gets the alert script and a redirect to ../Default.aspx, and
            // Response.End stops processing.
            if(u.issub!=1)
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
                // int.Parse throws on a non-numeric id; a well-formed id with no matching record
                // gets the same alert and redirect as a denied user.
                models = new BLL.TblExScstudentinfosBLL().GetModel(int.Parse(Request["id"]));
                if(models==null)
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
                // With no id there is nothing to edit, so the request goes to scschoolinfos.aspx
                // instead.
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }
            string action = Request["action"];
            // The match is case-sensitive; any other action value just loads the record.
            if (!string.IsNullOrEmpty(action)&&action.Equals("edit"))
            {
                edit();
            }
            
        }
    }
   
    public void edit()
    {
        // Built fresh from request values, so a field missing from the request is set to null;
        // userid comes from the session user.
        Model.TblExScstudentinfos model=new Model.TblExScstudentinfos();
       model.stnos= Request["stnos"];
      model.stname= Request["stname"];
      model.styears= Request["styears"];
      model.stremains= Request["stremains"];
      model.descs= Request["descs"];
        model.userid= u.userid;
        model.id= int.Parse(Request["id"]);
          
           
        BLL.TblExScstudentinfosBLL bll = new BLL.TblExScstudentinfosBLL();
       int result= bll.Update(model);
       // A return above zero counts as success; either branch adds a log entry with the client IP,
       // user name, record id and name, then sends the browser to scstudentinfos.aspx.
       if(result>0)
       {
           Session["userinfo"] = u;
            Model.Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑学生信息管理" + model.id + ":" + model.stname + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            
            Response.Write("<script type='text/javascript'>alert('编辑学生信息管理成功');location.href='scstudentinfos.aspx';</script>");
            Response.End();
       }
       else
       {
           Model.Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑学生信息管理" + model.id + ":" + model.stname + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            
            Response.Write("<script type='text/javascript'>alert('编辑学生信息管理失败');location.href='scstudentinfos.aspx';</script>");
            Response.End();
       }
    }
    
    
    
}
