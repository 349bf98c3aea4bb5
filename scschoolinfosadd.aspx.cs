/*
 * Adds a campus record for the signed-in user from request fields, logs the outcome and sends the
 * browser back to the list page. On a first (non-postback) request, Page_Load requires a session
 * user, calls DataSecurity.ProcessRequest, turns away users whose issub is not 1, and calls add
 * only when action is "add". add builds the record from scnos, scname and the session user's id,
 * saves it through the BLL, and writes a log entry on success or failure before ending the
 * response with an alert script.
 */
using System;
using System.Text;
using System.Web.UI;
using Model;
using BLL;
using Common;


public partial class ex_scschoolinfosadd : Base, System.Web.SessionState.IRequiresSessionState
{
    private Model.user _user;
    private Model.user _userinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this, so the form must submit as a fresh request carrying
        // action=add.
        if (!IsPostBack)
        {

            //验证 use已经登陆
            object loginName = Session["userinfo"];
            if (loginName == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            //数据校验
            DataSecurity.ProcessRequest();

            // u must be set here before add runs, because add reads u.userid.
            u = (Model.user)loginName;
            if (u.issub != 1)
            {
                StringBuilder rets = new StringBuilder();
                rets.Append("<script language='javascript' defer>");
                rets.AppendFormat("alert('{0}');", "无访问权限");
                rets.AppendFormat("location.href='{0}'", "../Default.aspx");
                rets.Append("</script>");
                Response.Write(rets.ToString());
                Response.End();
            }

            string action = Request["action"];
            // The comparison is case-sensitive, so "Add" or "ADD" does not insert anything.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }
    private void add()
    {
        //获取表单中数据
        var scschoolinfos = new TblExScschoolinfos();
        scschoolinfos.scnos = Request["scnos"];
        scschoolinfos.scname = Request["scname"];
        scschoolinfos.userid = u.userid;
        //添加数据库
        var scschoolinfosBLL = new TblExScschoolinfosBLL();
        // A return greater than zero counts as success; zero or below takes the failure branch.
        if (scschoolinfosBLL.Add(scschoolinfos) > 0)
        {
            var log = new Log();
            log.ip = Utils.GetIp();
            log.content = "添加校区成功--";
            log.userid = u.userid;
            new LogBLL().Add(log);
            // Response.End stops the page here, so only the alert and redirect script reach the
            // browser.
            Response.Write("<script type='text/javascript'>alert('添加校区成功');location.href='scschoolinfos.aspx';</script>"); Response.End();
        }
        else
        {
            var log = new Log();
            log.ip = Utils.GetIp();
            log.content = "添加校区失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('添加校区失败');location.href='scschoolinfos.aspx';</script>"); Response.End();
        }

    }
    /// <summary>
    /// 当前用户
    /// </summary>
    public Model.user u { get { return _user; } set { _user = value; } }
    public Model.user userinfo { get { return _userinfo; } set { _userinfo = value; } }

    /// <summary>
    /// 客户地址
    /// </summary>
    private string _companyAddr;
    public string companyAddr { get { return _companyAddr; } set { _companyAddr = value; } }

    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
}
