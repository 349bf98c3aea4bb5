/*
 * Edits one NumberCity record chosen by the "id" request value. A first, non-postback request must
 * have a session user and pass checkright(2113), and the user is kept in u. With action=save,
 * save() updates the record from the request, logs the change, then redirects to numbercity.aspx
 * and ends the response. Otherwise the record is loaded into CurrentNumberCity for the page
 * markup, or the browser goes back to numbercity.aspx when id is empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Text;
using Common;
using BLL;

public partial class numbercityedit : Common.Base
{
    private Model.user _user = null;
    private Model.NumberCity _numberCity = null;


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // On failure, a script shows an alert, sends the browser to Default.aspx and ends the
            // response.
            if (!checkright(2113))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();

            }
            // Must be set before save(), which reads u.userid for the log entry.
            u = (Model.user)userinfo;
            string action = Request["action"];
            if(!string.IsNullOrEmpty(action) && action.Equals("save"))
            {
                // save() ends the response, so the record load below runs only when not saving.
                save();
            }
            if(!string.IsNullOrEmpty(Request["id"]))
            {
             
                BLL.NumberCityBLL _bll = new BLL.NumberCityBLL();
                CurrentNumberCity = _bll.GetModel(int.Parse(Request["id"]));


            }
            else
            {
                Response.Redirect("numbercity.aspx");
                Response.End();
            }



        }
    }
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public Model.NumberCity CurrentNumberCity
    {
        get { return _numberCity; }
        set { _numberCity = value; }
    }
    public void save()
    {
        // int.Parse throws on a missing or non-numeric id or ParentId.
        int parentId = int.Parse(Request["id"]);
        
        BLL.NumberCityBLL _bll = new BLL.NumberCityBLL();
        Model.NumberCity _cost = _bll.GetModel(parentId);
        _cost.Name = Request["Name"];
        _cost.ParentId = int.Parse(Request["ParentId"]);
        // The loaded record is changed and written back, so fields other than Name and ParentId
        // keep their stored values.
        _bll.Update(_cost);
        //New Log
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "修改城市(" + _cost.Name + ")成功";
        log.userid = u.userid;
        new LogBLL().Add(log);

        Response.Write("<script type='text/javascript'>alert('添加城市成功');location.href='numbercity.aspx';</script>");
        Response.End();
    }
    /// <summary>
    /// Wraps jsContent in a script element, writes it and ends the response.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder Builder = new StringBuilder();
        Builder.Append("<script language='javascript' type='text/javascript'>");
        Builder.AppendFormat(jsContent);
        Builder.Append("</script>");
        Response.Write(Builder.ToString());
        Response.End();
    }
}
