/*
 * On a first, non-postback load, the page requires a session user and turns away users whose issub
 * is not 1. When action is "add", it builds a subject-class record from request values, saves it
 * through the business layer, logs the outcome and redirects to the list page. Page_Load must set
 * u before add runs, because the record and both log entries take their owner id from it.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
public partial class ex_scsubjectclassadd : Common.Base
{

    /// <summary>
    /// Holds the session user, which Page_Load sets and add reads for userid.
    /// </summary>
    private Model.user _user;

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }


    private Model.user _userinfo;

    public Model.user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }

    string _companyAddr;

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
                // Server.Transfer ends the current request, so the cast below never runs with a
                // null session value.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)obj;


            // Only issub equal to 1 continues; anyone else gets a script alert, is sent to the
            // default page, and Response.End stops the rest of the load.
            if (u.issub != 1)
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("<script language='javascript' defer>");
                sb1.AppendFormat("alert('{0}');", "无访问权限");
                sb1.AppendFormat("location.href='{0}'", "../Default.aspx");
                sb1.Append("</script>");

                Response.Write(sb1.ToString());
                Response.End();
            }

            string stats = Request["action"];

            // Equals is case-sensitive, so "Add" does not trigger a save.
            if (!string.IsNullOrEmpty(stats) && stats.Equals("add"))
            {
                add();
            }

        }
    }

    void add()
    {
        Model.TblExScsubjectclass model = new Model.TblExScsubjectclass();
        // Request values are stored as raw strings; a missing field leaves its property null.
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
        BLL.TblExScsubjectclassBLL bll = new BLL.TblExScsubjectclassBLL();

        // A result above zero counts as success; both branches log and redirect to
        // scsubjectclass.aspx.
        if (bll.Add(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加课消明细报表成功--";
            log.userid = u.userid;
            BLL.LogBLL logb = new BLL.LogBLL();
            logb.Add(log);

            Response.Write("<script type='text/javascript'>alert('添加课消明细报表成功');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加课消明细报表失败";
            log.userid = u.userid;
            BLL.LogBLL logb = new BLL.LogBLL();
            logb.Add(log);

            Response.Write("<script type='text/javascript'>alert('添加课消明细报表失败');location.href='scsubjectclass.aspx';</script>");
            Response.End();
        }
    }
}
