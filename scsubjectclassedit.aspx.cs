/*
 * Code-behind for a page that edits one TblExScsubjectclass record belonging to the signed-in
 * user, and does all its work only on requests that are not postbacks. Page_Load sends the request
 * to session.aspx when there is no user in session, calls Common.DataSecurity.ProcessRequest,
 * turns away users whose issub is not 1, loads the record named by the id parameter and checks
 * that it belongs to the user. When action is "edit", edit() builds a new model from the request
 * fields, updates it through the BLL, logs the outcome and writes a script that shows an alert and
 * goes to scsubjectclass.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using Common;

public class ex_scsubjectclassedit : Common.Base, System.Web.SessionState.IRequiresSessionState
{

    private Model.user _user;
    /// <summary>
    /// Holds the record loaded by id in Page_Load; edit() does not read it but builds a fresh model
    /// from the request.
    /// </summary>
    private Model.TblExScsubjectclass _models;

    private string _companyAddr;
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.TblExScsubjectclass models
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

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {


            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }


            // Called after the session check and before the session object is cast or any request
            // id is parsed.
            Common.DataSecurity.ProcessRequest();


            u = (Model.user)obj;

            //判断是否为分店，不是就无法访问页面
            if (u.issub != 1)
            {
                System.Text.StringBuilder SB1 = new System.Text.StringBuilder();
                SB1.Append("<script language='javascript' defer>");
                SB1.AppendFormat("alert('{0}');", "无访问权限");
                SB1.AppendFormat("location.href='{0}'", "../Default.aspx");
                SB1.Append("</script>");
                Response.Write(SB1.ToString());
                Response.End();
            }

            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // int.Parse throws if id is present but not numeric.
                models = new BLL.TblExScsubjectclassBLL().GetModel(int.Parse(Request["id"]));
                // Ownership check: a record whose userid is 7, viewed by a session user with
                // userid 9, gets the alert and is sent to Default.aspx.
                if (models == null || models.userid != u.userid)
                {
                    System.Text.StringBuilder SB1 = new System.Text.StringBuilder();
                    SB1.Append("<script language='javascript' defer>");
                    SB1.AppendFormat("alert('{0}');", "无访问权限");
                    SB1.AppendFormat("location.href='{0}'", "../Default.aspx");
                    SB1.Append("</script>");
                    Response.Write(SB1.ToString());
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }

            string action = Request["action"];
            // The match is exact and case-sensitive, so "Edit" does not trigger an update.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
        }
    }
    public void edit()
    {

        // Fields missing from the request end up null, while userid always comes from the session,
        // never from the request.
        Model.TblExScsubjectclass model = new Model.TblExScsubjectclass();
        model.stname = Request["stname"];
        model.styears = Request["styears"];
        model.stsubject = Request["stsubject"];
        model.stteacher = Request["stteacher"];
        model.stweeks = Request["stweeks"];
        model.stdays = Request["stdays"];
        model.stdaystime = Request["stdaystime"];
        model.stdayslong = Request["stdayslong"];
        model.stheadmaster = Request["stheadmaster"];
        model.stnos = Request["stnos"];
        model.descs = Request["descs"];

        model.userid = u.userid;

        // Parses the same id that passed the ownership check in Page_Load.
        model.id = int.Parse(Request["id"]);



        BLL.TblExScsubjectclassBLL bll = new BLL.TblExScsubjectclassBLL();
        // The return value is treated as an affected-row count, and any value above zero counts as
        // success.
        int i = bll.Update(model);

        if (i > 0)
        {
            Session["userinfo"] = u;

            Model.Log log = new Model.Log() { ip = Common.Utils.GetIp(), content = u.realname + "编辑课消明细报表" + model.id + ":" + model.stname + "信息成功" };
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑课消明细报表成功');location.href='scsubjectclass.aspx';</script>");
            Response.End();
            return;
        }

        // Reached when Update returns zero or less; it logs the same text as the success path but
        // with a failure ending.
        Model.Log log1 = new Model.Log() { ip = Common.Utils.GetIp(), content = u.realname + "编辑课消明细报表" + model.id + ":" + model.stname + "信息失败" };
        log1.userid = u.userid;
        new BLL.LogBLL().Add(log1);
        Response.Write("<script type='text/javascript'>alert('编辑课消明细报表失败');location.href='scsubjectclass.aspx';</script>");
        Response.End();


    }
}
