/*
 * Sends member client records to the browser as a CSV download the first time the page is
 * requested. Page_Load checks for a logged-in session and access right 50102, then calls getList.
 * getList asks TblMemberClientBLL for records with an always-true filter and a very large page
 * size, sorted by descending client id. It passes them, with fixed Chinese column titles, to
 * CreateExcel, which sets the download headers, writes the header row, writes one line per record
 * and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using BLL;

public class memberclientdexcel : Common.Base
{
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Export only on the initial request, not on postbacks.
        if (!IsPostBack)
        {
            object _userinfo = Session["userinfo"];
            if (_userinfo == null)
            {
                // Without a session, the request is handed to session.aspx and ended, so no export
                // is produced.
                this.Server.Transfer("session.aspx");
                this.Response.End();
            }
            // Without the right, a script shows the no-access alert and redirects to Default.aspx,
            // and Response.End stops the export.
            if (!checkright(50102))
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
            u = (Model.user)Session["userinfo"];
            string s = Request["action"];
            getList();
        }
    }


    /// <summary>
    /// With pageIndex 1, this page size asks the paged query for up to 100000000 rows in one page.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;

    private string _table = "";
    private string _month = "";
    private string _account = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";

    public string table
    {
        get
        {
            return _table;
        }
        set
        {
            _table = value;
        }
    }
    private string _year;
    public string year
    {
        get
        {
            return _year;
        }
        set
        {
            _year = value;
        }
    }

    public string month
    {
        get
        {
            return _month;
        }
        set
        {
            _month = value;
        }
    }
    public string account
    {
        get
        {
            return _account;
        }
        set
        {
            _account = value;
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
    public string endtime
    {
        get
        {
            return _endtime;
        }
        set
        {
            _endtime = value;
        }
    }
    public string starttime
    {
        get
        {
            return _starttime;
        }
        set
        {
            _starttime = value;
        }
    }
    public string userid
    {
        get
        {
            return _userid;
        }
        set
        {
            _userid = value;
        }
    }

    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }

    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }
    private int recordCount;
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }


    public void getList()
    {
        // These titles must stay in the same order as the fields written per record in
        // CreateExcel: id, group, name, birthday, phone, QQ, email, address, region.
        string[] title = { "编号", "会员群组", "会员名称", "会员生日", "会员电话", "会员QQ", "会员邮箱", "会员地址", "会员区域" };
        string whereStr = " 1=1 ";
        int count = 0;
        BLL.TblMemberClientBLL bll = new BLL.TblMemberClientBLL();
        System.Collections.Generic.List<Model.TblMemberClient> list = new System.Collections.Generic.List<Model.TblMemberClient>();

        String minfield = "*";
        string orderby = "order by clientid desc";
        list = bll.GetPageList(pageSize, PageIndex, whereStr, minfield, out count, orderby);
        // The file name carries a timestamp down to ten-thousandths of a second, giving each
        // download its own name.
        CreateExcel(list, title, "memberclient_" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }


    public void CreateExcel(System.Collections.Generic.List<Model.TblMemberClient> statusList, string[] title, string FileName)
    {
        System.Web.HttpResponse rp = Page.Response;
        rp.ContentType = "text/csv";
        //输出自动编码 如gb2312 utf-8
        rp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        rp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        //导出表格头部标题
        string header = "";
        string body = "";

        // Titles are joined with commas, and the last one ends the header line with a newline
        // instead.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                header += title[i] + "\n";
            }
            else
            {
                header += title[i] + ",";
            }
        }

        rp.Write(header);
        // A null list produces a file with only the header row.
        if (statusList != null)
        {
            UserBLL bllUser = new UserBLL();
            foreach (Model.TblMemberClient item in statusList)
            {
                // Only the name and birthday have ASCII commas swapped for full-width commas and
                // line breaks removed, so they cannot split cells or rows. The other fields are
                // written as they are.
                body += item.clientid + "," + item.groupname + "," + item.clientname.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + item.birthday.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + item.mobile + "," + item.qq + "," + item.email + "," + item.address + "," + item.userloadsname + "\n";
                // Each line is written and body is cleared, so body never holds more than one
                // record.
                rp.Write(body);
                body = "";
            }
        }

        // Ending the response here keeps page markup out of the CSV.
        rp.End();
    }

}
