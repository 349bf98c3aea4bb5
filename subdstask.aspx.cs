using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLL;
public partial class subdstask : System.Web.UI.Page
{
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!checkright(62))
        {
            Response.Redirect("sysManager/login.aspx?cylaniastr=" + Request["cylaniastr"] + "&file=subdstask.aspx&parenttaskid=" + Request["parenttaskid"]);
            return;
        }
        if (Request["action"] == "export")
        {
            export();
            return;
        }

        phoneArea = Request["phoneArea"];
        parenttaskid = Common_MireRia.antiSqlValueInput(Request["parenttaskid"]);
        if (phoneArea == "" || phoneArea == null)
            phoneArea = "";

        if (Request["mod"] == "del")
        {
            del();
        }
        getList();
        interfaceList();

    }

    private void interfaceList()
    {
        string tops = "";
        if (Request["functionid"] != "")
            tops = " and functionid='" + Common_MireRia.antiSqlValueInput(Request["functionid"]) + "'"; ;
        string sql = "select * from dfinterface where (UserName='admin' and isShare=1 or UserName='" + (getUsername()) + "')" + tops + " order by indexnum asc";
        DataTable dt = BLLObj.GetDataList(sql);
        if (dt == null || dt.Rows.Count <= 0)
            return;
        string str = "<select id='interfaceid' name='interfaceid' style=\"height:25px; vertical-align: middle\"><option value=''>全部</option>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            str += "<option value='" + (dt.Rows[i]["ID"]) + "'" + (interfaceid != dt.Rows[i]["ID"] + "" ? "" : " selected") + ">" + (dt.Rows[i]["InterfaceName"]) + "</option>";
        }
        str += "</select>";
        this.ViewState["interfaceList"] = str;
    }

    protected string getInterface(string id)
    {
        string tops = "";

        if (Request["functionid"] != "")
            tops = " and functionid='" + Common_MireRia.antiSqlValueInput(Request["functionid"]) + "'"; ;
        string sql = "select * from dfinterface where (UserName='admin' and isShare=1 or UserName='" + (getUsername()) + "')" + tops + " order by indexnum asc";

        DataTable dt = BLLObj.GetDataList(sql);
        if (dt == null || dt.Rows.Count <= 0)
            return "";
        string str = "<select id='interfaceid' name='interfaceid' style='line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'><option value=''>全部</option>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            str += "<option value='" + (dt.Rows[i]["ID"]) + "'" + (id != dt.Rows[i]["ID"] + "" ? "" : " selected") + ">" + (dt.Rows[i]["InterfaceName"]) + "</option>";
        }
        str += "</select>";
        return str;
    }

    private void getList()
    {

        if (Request["actshow"] == "desc")
        {
            this.ViewState["interfaceList"] = "";
            return;
        }
        String selectsql = "select a.*,c.tempname from dftask a left join dftaskimport b on a.taskimportid=b.id left join dftemp c on a.tempid=c.id ";


        string topsql = "";
        if (phoneArea != "")
        {
            selectsql += ",phonewhere d";
            topsql += "and setpcount-finishnum>0 and a.isdel=0 and a.phoneid>0 and a.userid=d.id";
            topsql += " and concat(substring(b.province,0,2),substring(b.city,0,2)) like '%" + Common_MireRia.antiSqlValueInput(phoneArea) + "%' ";
            if (SelectNumDY)
                topsql += "  and d.dy in (" + getDyStr() + ") ";
        }

        if (Request["conditiondfordftask"] != null && Request["conditiondfordftask"] != "")
        {
            if (topsql == "")
                topsql = "where a.id>0 and a.isdel=0 " + Request["conditiondfordftask"] + "";
            else
                topsql += Request["conditiondfordftask"];

        }
        if (interfaceType != "" && interfaceType != "4")
        {
            if (topsql == "")
                topsql = "where " + ("a.phonetype in (0," + CommonOp.ToInt(interfaceType) + ")");
            else
                topsql += "and " + ("a.phonetype in (0," + CommonOp.ToInt(interfaceType) + ")");
        }
        else if (interfaceType == "4")
        {
            if (topsql == "")
                topsql = "where " + ("a.interfaceid in (select id from dfinterface where isblackinterface=1)");
            else
                topsql += "and " + ("a.interfaceid in (select id from dfinterface where isblackinterface=1)");
        }
        if (interfaceid != "")
        {
            if (topsql == "")
                topsql = "where " + ("a.interfaceid='" + Common_MireRia.antiSqlValueInput(interfaceid) + "'");
            else
                topsql += "and " + ("a.interfaceid='" + Common_MireRia.antiSqlValueInput(interfaceid) + "'");
        }

        if (parenttaskid != "")
        {
            if (topsql == "")
                topsql = "where " + ("a.parenttaskid='" + parenttaskid + "'");
            else
                topsql += "and " + ("a.parenttaskid='" + parenttaskid + "'");
        }
        if (Request["orderstr"] != null && Request["orderstr"] != "")
            topsql += " order by " + Request["orderstr"];
        else
            topsql += " order by a.floworder";

        string tabletype = getTaskType();

        String sql = null;

        sql = selectsql;
        string topsql2 = "";
        if (topsql.Substring(0, 6).ToLower() == "select")
        {
            topsql2 = " where id>0 and isdel=0 and a.phoneid>0";
            sql += ")a " + topsql2;
        }
        else if (topsql.Substring(0, 5).ToLower() == "where")
        {
            topsql2 = topsql + " and a.phoneid>0";
            sql += topsql2;
        }

        
        getlistAll(this, sql, topsql, new int[] { 0 }, "a.id desc", "taskid");
    }

    protected void export()
    {
        string startDate = Request["startDate"];
        string endDate = Request["endDate"];
        if (startDate != null && startDate != "" && endDate != "" && endDate != null)
        {
            startDate = CommonOp.ToTime(startDate).ToString("yyyy-MM-dd HH:mm:ss");
            endDate = CommonOp.ToTime(endDate).ToString("yyyy-MM-dd HH:mm:ss");
        }
        phoneArea = Request["phoneArea"];
        parenttaskid = Common_MireRia.antiSqlValueInput(Request["parenttaskid"]);
        if (phoneArea == "" || phoneArea == null)
            phoneArea = "";


        String selectsql = "select a.*,c.tempname from dftask a left join dftaskimport b on a.taskimportid=b.id left join dftemp c on a.tempid=c.id ";


        string topsql = "";

        if (Request["conditiondfordftask"] != null && Request["conditiondfordftask"] != "")
        {
            if (topsql == "")
                topsql = "where a.id>0 and a.isdel=0 " + Request["conditiondfordftask"] + "";
            else
                topsql += Request["conditiondfordftask"];

        }

        if (parenttaskid != "")
        {
            if (topsql == "")
                topsql = "where " + ("a.parenttaskid='" + parenttaskid + "'");
            else
                topsql += "and " + ("a.parenttaskid='" + parenttaskid + "'");
        }
        if (Request["orderstr"] != null && Request["orderstr"] != "")
            topsql += " order by " + Request["orderstr"];
        else
            topsql += " order by a.floworder";

        string tabletype = getTaskType();

        String sql = null;

        sql = selectsql;
        string topsql2 = "";
        if (topsql.Substring(0, 6).ToLower() == "select")
        {
            topsql2 = " where id>0 and isdel=0 and a.phoneid>0";
            sql += ")a " + topsql2;
        }
        else if (topsql.Substring(0, 5).ToLower() == "where")
        {
            topsql2 = topsql + " and a.phoneid>0";
            sql += topsql2;
        }


        sql += " order by a.id desc";
        DataTable dt = BLLObj.GetDataList(sql);
        HttpResponse resp;
        resp = Response;
        resp.Clear();
        resp.ClearHeaders();
        resp.Buffer = false;
        resp.ContentType = "application/vnd.ms-excel";
        resp.Write("<table cellSpacing='0' rules='all' cellPadding='0' border='1'>");



        resp.Write("<thead><tr>");

        resp.Write("<th scope='col'>任务ID</th>");

        resp.Write("<th scope='col'>话术名称</th>");
        resp.Write("<th scope='col'>通道名称</th>");
        resp.Write("<th scope='col'>子任务数</th>");
        resp.Write("<th scope='col'>完成数</th>");
        resp.Write("<th scope='col'>发送数</th>");
        resp.Write("<th scope='col'>未发送数</th>");
        resp.Write("<th scope='col'>发送中数</th>");
        resp.Write("<th scope='col'>失败数</th>");
        resp.Write("<th scope='col'>误报数</th>");
        resp.Write("<th scope='col'>发送金额</th>");
        resp.Write("<th scope='col'>终止日期</th>");
        resp.Write("</tr></thead><tbody>");

        ArrayList result = new ArrayList()
	    {
		    "待发送",
		    "成功",
		    "无余额",
		    "失败",
		    "发送中",
            "已暂停",
		    "已运行"
	    };



        foreach (DataRow r in dt.Rows)
        {




            resp.Write("<tr>");



            resp.Write("<td>" + (r["taskid"]) + "</td>");



            resp.Write("<td>" + (r["tempname"]) + "</td>");
            resp.Write("<td>" + (interfaceName(CommonOp.ToInt(r["setinterfaceid"]))) + "</td>");

            resp.Write("<td nowrap>" + (r["setpcount"]) + "</td>");
            resp.Write("<td nowrap>" + (r["finishnum"]) + "</td>");
            resp.Write("<td nowrap>" + (r["sendnum"]) + "</td>");
            resp.Write("<td nowrap>" + (r["setpcount"].ToDouble() - r["finishnum"].ToDouble() - r["sendnum"].ToDouble() - r["failnum"].ToDouble() - r["luduannum"].ToDouble() - r["callendnum"].ToDouble()) + "</td>");
            resp.Write("<td nowrap>" + (r["luduannum"]) + "</td>");
            resp.Write("<td nowrap>" + (r["failnum"]) + "</td>");
            resp.Write("<td nowrap>" + (r["luduannum"]) + "</td>");
            resp.Write("<td nowrap>" + (r["sendmoney"]) + "</td>");
            resp.Write("<td nowrap>" + (string.Compare(r["endtime"] + "", DateTime.Now.ToString("yyyy-MM-dd")) < 0 ? "<span style=\"color:red\">" + (r["endtime"]) + "</span>" : r["endtime"] + "") + "</td>");
            resp.Write("</tr>");

        }
        resp.Write("</tbody></table>");
        resp.End();
    }
    protected string getSubtaskState(string taskState, int finishnum, int setpcount)
    {
        if (taskState == "7" && finishnum == setpcount)
            return "(导入中，请勿暂停)";
        return "";
    }

    protected void del()
    {

        int id = Common_MireRia.getidstr(Request["ID"]);

    }
}
