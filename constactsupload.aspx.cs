using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;

/// <summary>
/// 导入通讯录 (the code-behind of ASP.constactsupload_aspx, written from what that class reads:
/// file1, clientForm, clientrights, getGroup()). A txt file (one contact a line: name,mobile or mobile)
/// or an Excel file (column 0 name, column 1 mobile) is added to the chosen group.
/// </summary>
public partial class constactsupload : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;
    public Model.Tblclientright clientrights;//联系人权限
    public Model.user u;
    public string groupid = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        object o = Session["userinfo"];
        if (o == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)o;
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            groupid = Request["groupid"];
        }
        clientrights = new BLL.TblclientrightBLL().GetUModel();
        if (clientrights == null)
        {
            clientrights = new Model.Tblclientright();
        }
        if (Request.QueryString["action"] == "upload")
        {
            doUpload();
        }
    }

    /// <summary>
    /// 获取组列表
    /// </summary>
    public string getGroup()
    {
        int userid = u.userid;
        if (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0)
        {
            userid = clientrights.contactsuserid;
        }
        StringBuilder content = new StringBuilder("<select name=\"groupid\"><option value=\"0\">不归属组</option>");
        DataSet ds = Common.DbHelperSQL.Query("select groupid,groupname from tbl_group where userid=@userid", new System.Data.SqlClient.SqlParameter("@userid", userid));
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            content.Append("<option value=\"").Append(dr["groupid"]).Append("\"").Append(groupid.Equals(dr["groupid"].ToString()) ? " selected='selected'" : "").Append(">").Append(HttpUtility.HtmlEncode(dr["groupname"].ToString())).Append("</option>");
        }
        return content.Append("</select>").ToString();
    }

    protected void doUpload()
    {
        HttpPostedFile file = file1.PostedFile;
        string fileType = file == null ? "" : Path.GetExtension(file.FileName).ToLower();
        List<Dictionary<int, string>> list = new List<Dictionary<int, string>>();
        if (fileType.Equals(".txt"))
        {
            StreamReader reader = new StreamReader(file.InputStream, Encoding.Default);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] cols = line.Trim().Split(new char[] { ',', '，', '\t' });
                Dictionary<int, string> dic = new Dictionary<int, string>();
                for (int i = 0; i < cols.Length; i++)
                {
                    dic[i] = cols[i].Trim();
                }
                if (line.Trim() != "")
                {
                    list.Add(dic);
                }
            }
        }
        else if (fileType.Equals(".xls") || fileType.Equals(".xlsx"))
        {
            string serverFile = Server.MapPath("~/sendfile/" + DateTime.Now.ToString("yyyyMMddHHmmss") + fileType);
            Directory.CreateDirectory(Path.GetDirectoryName(serverFile));
            file.SaveAs(serverFile);
            list = Common.ExcelFilter.LoadSheetToExcelDataToListDicTwo(serverFile, fileType);
        }
        else
        {
            WriteJs("alert('请选择txt或excel文件');location.href='constactsupload.aspx?groupid=" + groupid + "';");
        }
        int count = 0;
        BLL.ClientBLL bll = new BLL.ClientBLL();
        foreach (Dictionary<int, string> dic in list ?? new List<Dictionary<int, string>>())
        {
            Model.Client client = new Model.Client();
            client.mobile = dic.Count > 1 ? dic[1] : dic[0];
            client.clientname = dic.Count > 1 ? dic[0] : "";
            if (!Common.DataValidate.IsMobile(client.mobile))
            {
                continue;
            }
            client.userid = (clientrights.contactsused == 1 && clientrights.contactstype == 1 && clientrights.contactsalluse == 1 && clientrights.contactsuserid != 0) ? clientrights.contactsuserid : u.userid;
            client.groupid = Common.DataConverter.StrToInt(Request["groupid"], 0);
            client.birthday = "1901-01-01";
            client.birthdaytime = DateTime.Parse("1901-01-01");
            if (bll.Add(client) > 0)
            {
                count++;
            }
        }
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "导入联系人" + count + "个";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        WriteJs("alert('导入联系人成功：" + count + "个');location.href='contacts.aspx?groupid=" + Request["groupid"] + "';");
    }

    protected void WriteJs(string jsContent)
    {
        Response.Write("<script type='text/javascript'>" + jsContent + "</script>");
        Response.End();
    }
}
