using System;
using System.Text;

/// <summary>
/// 彩信任务号码：parentmmstask 的“查看”打开的页面(所有号码，kl 其他，yd 移动，dx 电信，lt 联通)
/// </summary>
public partial class _getMMSMobiles : Common.Base
{
    public string getmobile()
    {
        Model.parentmmstask model = new BLL.ParentMMSTaskBLL().GetModel(int.Parse(Request["taskid"]));
        string action = Request["action"] ?? "";
        string value = action == "kl" ? model.DeductMobiles : action == "yd" ? model.CmMobiles : action == "dx" ? model.CtMobiles : action == "lt" ? model.CuMobiles : model.Mobiles;
        return (value ?? "").Replace(",", "\r\n");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!checkright(220))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
    }
}
