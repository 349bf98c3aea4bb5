/*
 * Lets a user holding right 621 view and replace a list of blocked number segments kept in a text
 * file. On a first (non-postback) request, Page_Load checks the session and the right, then runs
 * request filtering. If action=config, it passes the submitted mobile value to setConfig, which
 * saves it, logs the change and redirects back. Otherwise the file's text is loaded into mobile
 * for the page to display.
 */
using System;
using System.Text;
using System.IO;
using BLL;
using Model;
using Common;

public partial class _blackSeg : Common.Base
{
    public user u;
    private string _mobile = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Object p = Session["userinfo"];

            if (p == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(621))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest(); //统一处理XSS攻击
            // This is read only after the session null check above, and setConfig relies on u to
            // fill in the log entry's user id.
            u = (Model.user)Session["userinfo"];

            String action = Request["action"];
            if (String.IsNullOrEmpty(action))
                action = "";
            if (action.Equals("config"))
            {
                setConfig(Request["mobile"]);
            }


            mobile = getMobileConfig();

        }


    }

    public string mobile
    {
        get
        {
            return _mobile;
        }
        set
        {
            _mobile = value;
        }
    }


    public void setConfig(string mobile)
    {

        String path = PubConstant.Path + "clientsite\\black\\seg\\seg.txt";
        // FileMode.Create empties any existing file, so each save replaces the whole list rather
        // than adding to it.
        FileStream fs = new FileStream(path, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(mobile);
        sw.Close();
        fs.Close();

        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "设置屏蔽号段成功";
        log.userid = u.userid;
        new LogBLL().Add(log); 



        Response.Write("<script type='text/javascript'>alert('设置屏蔽号段成功');location.href='blackSeg.aspx';</script>");
        // Ending the response here stops Page_Load from reading the file back into mobile after a
        // save.
        Response.End();
    }


    public string getMobileConfig()
    {
        String path = PubConstant.Path + "clientsite\\black\\seg\\seg.txt";

        return CommonsHelper.readFileContents(path);
    }


}
