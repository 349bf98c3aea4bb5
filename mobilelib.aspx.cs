/*
 * Answers browser requests for a store of phone numbers, choosing the reply by the "action"
 * request value once a logged-in user is found in the session. "cities" and "areas" return city
 * entries as JSON by parent id. "count" and "numbers" build the same SQL WHERE text from request
 * filters. "count" writes how many rows match, while "numbers" writes a comma-joined list of
 * matching numbers plus any numbers the user typed, first saving the search to the user's history.
 * Every action ends the response itself after writing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Common;
using BLL;
using Model;
using Newtonsoft.Json;

public partial class mobilelib :Common.Base
{

    /// <summary>
    /// The logged-in user, set from the session in Page_Load before any action runs; GetNumbers
    /// uses its userid for the history record.
    /// </summary>
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        //读取session里的用户资料，如果没有则跳转
        if(this.Session["userinfo"] == null)
        {
            // With no "userinfo" in the session the request goes to session.aspx instead of
            // reaching the cast and the actions below.
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Runs after the session check and before the user is read or any action is dispatched.
        DataSecurity.ProcessRequest();
        u = (Model.user)this.Session["userinfo"];

        string action = Request["action"];
        switch (action)
        {
            case "count":
                //返回总数
                this.GetCount();
                break;
            case "numbers":
                this.GetNumbers();
                break;
            case "cities":
                this.GetCities();
                break;
            case "areas":
                this.GetAreas();
                break;
            // A missing or unknown action writes nothing here and does not end the response.
            default:
                break;
        
        }


    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlSafe(string value)
    {
        // Doubles each single quote so a value can sit inside the quoted literals of the WHERE
        // text; for example O'Neil becomes O''Neil. Null passes through as null.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// 获取城市
    /// </summary>
    private void GetCities()
    {
        NumberCityBLL bll = new NumberCityBLL();
        // ParentId=0 selects the top-level entries, which are the cities; GetAreas asks for the
        // children of one city.
        List<NumberCity> list = bll.GetModelList("ParentId=0");
        Response.Write(JsonConvert.SerializeObject(list));
        Response.End();
    }

    /// <summary>
    /// 获取区域
    /// </summary>
    private void GetAreas()
    {
        // The city arrives as text but is appended as an int, so only a number reaches the filter
        // text.
        int city = Common.DataConverter.SafeInt32(Request["city"]);
        NumberCityBLL bll = new NumberCityBLL();
        List<NumberCity> list = bll.GetModelList("ParentId="+city);
        Response.Write(JsonConvert.SerializeObject(list));
        Response.End();
    }

    /// <summary>
    /// 查询并生成号码列表
    /// </summary>
    private void GetNumbers()
    {
        // Starts with an always-true term so each filter below can be appended uniformly as " And
        // ...".
        string sqlwhere = " 1=1";
        string address = Request["address"];
        int city = Common.DataConverter.SafeInt32(Request["city"]);
        int area = Common.DataConverter.SafeInt32(Request["area"]);
        int park = Common.DataConverter.SafeInt32(Request["park"]);
        int age1 = Common.DataConverter.SafeInt32(Request["age1"]);
        int age2 = Common.DataConverter.SafeInt32(Request["age2"]);
        int amount1 = Common.DataConverter.SafeInt32(Request["amount1"]);
        int amount2 = Common.DataConverter.SafeInt32(Request["amount2"]);
        int isp = Common.DataConverter.SafeInt32(Request["isp"]);
        int sex = Common.DataConverter.SafeInt32(Request["sex"]);

        string prefix = Request["prefix"];
        string ext1 = Request["ext1"];
        string ext2 = Request["ext2"];
        string ext3 = Request["ext3"];
        string ext4 = Request["ext4"];
        string ext5 = Request["ext5"];
        string ext6 = Request["ext6"];
        string ext7 = Request["ext7"];
        string ext8 = Request["ext8"];
        string ext9 = Request["ext9"];
        string ext10 = Request["ext10"];
        // Seeding the IN list with '-1' keeps it non-empty even when every prefix entry is blank;
        // for prefix "138,139" it becomes '-1','138','139'.
        string prefix2 = "'-1'";
        if (prefix != "")
        {
            string [] pfs=prefix.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in pfs)
            {
                prefix2 += ",'" + SqlSafe(s) + "'";
            }
        }
        int begin = Common.DataConverter.SafeInt32(Request["begin"]);
        int end = Common.DataConverter.SafeInt32(Request["end"]);

        //构造查询语句
        if (city > 0)
        {
            sqlwhere += " And city=" + city;
        }
        if (area > 0)
        {
            sqlwhere += " And area=" + area;
        }
        if (park > 0)
        {
            sqlwhere += " And park=" + park;
        }
        // Age range applies only when the upper bound is set; a missing age1 becomes 0, so age1
        // empty and age2=30 gives " And (age>=0 and age<=30)". The amount range follows the same
        // rule.
        if (age2 > 0)
        {
            sqlwhere += " And (age>=" + age1 + " and age<=" + age2 + ")";
        }
        if (sex > 0)
        {
            sqlwhere += " And sex=" + sex;
        }
        if (amount2 > 0)
        {
            sqlwhere += " And (amount>=" + amount1 + " and amount<=" + amount2 + ")";
        }
        if (isp > 0)
        {
            sqlwhere += " And isp=" + isp;
        }
        if (!string.IsNullOrEmpty(address))
        {
            sqlwhere += " And address like '%"+SqlSafe(address)+"%'";
        }
        if (!string.IsNullOrEmpty(prefix))
        {
            sqlwhere += " And prefix in (" + prefix2 + ")";
        }
        // The literal text "undefined" counts as no value, like an empty one, so that field adds
        // no filter.
        if (!string.IsNullOrEmpty(ext1) && ext1!="undefined")
        {
            sqlwhere += " And ext1 like '%"+SqlSafe(ext1)+"%'";
        }
        if (!string.IsNullOrEmpty(ext2) && ext2 != "undefined")
        {
            sqlwhere += " And ext2 like '%" + SqlSafe(ext2) + "%'";
        }
        if (!string.IsNullOrEmpty(ext3) && ext3 != "undefined")
        {
            sqlwhere += " And ext3 like '%" + SqlSafe(ext3) + "%'";
        }
        if (!string.IsNullOrEmpty(ext4) && ext4 != "undefined")
        {
            sqlwhere += " And ext4 like '%" + SqlSafe(ext4) + "%'";
        }
        if (!string.IsNullOrEmpty(ext5) && ext5 != "undefined")
        {
            sqlwhere += " And ext5 like '%" + SqlSafe(ext5) + "%'";
        }
        if (!string.IsNullOrEmpty(ext6) && ext6 != "undefined")
        {
            sqlwhere += " And ext6 like '%" + SqlSafe(ext6) + "%'";
        }
        if (!string.IsNullOrEmpty(ext7) && ext7 != "undefined")
        {
            sqlwhere += " And ext7 like '%" + SqlSafe(ext7) + "%'";
        }
        if (!string.IsNullOrEmpty(ext8) && ext8 != "undefined")
        {
            sqlwhere += " And ext8 like '%" + SqlSafe(ext8) + "%'";
        }
        if (!string.IsNullOrEmpty(ext9) && ext9 != "undefined")
        {
            sqlwhere += " And ext9 like '%" + SqlSafe(ext9) + "%'";
        }
        if (!string.IsNullOrEmpty(ext10) && ext10 != "undefined")
        {
            sqlwhere += " And ext10 like '%" + SqlSafe(ext10) + "%'";
        }
        NumberDepositoryBLL bll = new NumberDepositoryBLL();
        // An end of 0 means "to the last match", so end becomes the total count for the same
        // filter.
        if (end == 0)
        {
            end = bll.GetCount(sqlwhere);
        }
        // At most 100000 numbers per request; for begin=0 and end=250000, end is cut to 100000.
        if (end - begin > 100000)
        {
            end = begin + 100000;
        }
        // Full-width commas are turned into ASCII commas so typed numbers split on one separator.
        string mobiles = Request["mobiles"].Trim().Replace("，", ",");
        // A search is saved only when the range end is not 0, which includes the case where the
        // count above found matches.
        if (end != 0)
        {
            //先记录到历史记录
            NumberHistory nh = new NumberHistory();
            nh.Userid = u.userid;
            // The history is one '#'-joined string of 24 fields in a fixed order: address through
            // prefix, ext1 to ext10, then begin, end and the typed numbers. The end saved is the
            // value after defaulting and capping.
            string history = address + "#" + city + "#" + area + "#" + park + "#" + age1 + "#" + age2 + "#" + amount1 + "#" + amount2 + "#" + isp + "#" + sex + "#" + prefix + "#";
            history += ext1 + "#" + ext2 + "#" + ext3 + "#" + ext4 + "#" + ext5 + "#" + ext6 + "#" + ext7 + "#" + ext8 + "#" + ext9 + "#" + ext10 + "#";
            history += begin + "#" + end + "#" + mobiles;
            nh.History = history;
            bll.AddHistory(nh);
        }
        StringBuilder sb = new StringBuilder();
        // Fetches the numbers for the range begin..end under the same filter used for the count.
        List<string> ss = bll.GetNumberList(begin, end, sqlwhere);
        foreach (string s in ss)
        {
            sb.Append(s).Append(",");
        }
        // Typed numbers are added after the database numbers, one per comma-separated entry; empty
        // entries between commas are kept as empty items.
        if (!string.IsNullOrEmpty(mobiles))
        {
            string[] s2 = mobiles.Split(",".ToCharArray());
            foreach (string s in s2)
            {
                sb.Append(s).Append(",");
            }
        }
        // Each item was written with a trailing comma, so trailing commas are cut; with no numbers
        // at all the reply is an empty string.
        Response.Write(sb.ToString().TrimEnd(new char[] { ',' }));
        Response.End();
    }

    /// <summary>
    /// 查询库存总数
    /// </summary>
    private void GetCount()
    {
        // Builds the same filter as GetNumbers, step for step; a change to one filter needs the
        // same change in the other or the count shown will not match the list returned.
        string sqlwhere = " 1=1";
        string address = Request["address"];
        int city = Common.DataConverter.SafeInt32(Request["city"]);
        int area = Common.DataConverter.SafeInt32(Request["area"]);
        int park = Common.DataConverter.SafeInt32(Request["park"]);
        int age1 = Common.DataConverter.SafeInt32(Request["age1"]);
        int age2 = Common.DataConverter.SafeInt32(Request["age2"]);
        int amount1 = Common.DataConverter.SafeInt32(Request["amount1"]);
        int amount2 = Common.DataConverter.SafeInt32(Request["amount2"]);
        int isp = Common.DataConverter.SafeInt32(Request["isp"]);
        int sex = Common.DataConverter.SafeInt32(Request["sex"]);

        string prefix = Request["prefix"];
        string ext1 = Request["ext1"];
        string ext2 = Request["ext2"];
        string ext3 = Request["ext3"];
        string ext4 = Request["ext4"];
        string ext5 = Request["ext5"];
        string ext6 = Request["ext6"];
        string ext7 = Request["ext7"];
        string ext8 = Request["ext8"];
        string ext9 = Request["ext9"];
        string ext10 = Request["ext10"];
        // As in GetNumbers, '-1' keeps the IN list non-empty when prefix holds only commas.
        string prefix2 = "'-1'";
        if (prefix != "")
        {
            string[] pfs = prefix.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in pfs)
            {
                prefix2 += ",'"+SqlSafe(s) + "'";
            }
        }
        //构造查询语句
        if (city > 0)
        {
            sqlwhere += " And city=" + city;
        }
        if (area>0)
        {
            sqlwhere += " And area=" + area;
        }
        if (park > 0)
        {
            sqlwhere += " And park=" + park;
        }
        // Age and amount ranges apply only when the upper bound is above 0, with a missing lower
        // bound read as 0.
        if (age2 > 0)
        {
            sqlwhere += " And (age>="+age1+" and age<=" + age2 + ")";
        }
        if (sex > 0)
        {
            sqlwhere += " And sex=" + sex;
        }
        if (amount2 > 0)
        {
            sqlwhere += " And (amount>=" + amount1 + " and amount<=" + amount2 + ")";
        }
        if (isp > 0)
        {
            sqlwhere += " And isp=" + isp;
        }

        if (!string.IsNullOrEmpty(address))
        {
            sqlwhere += " And address like '%" + SqlSafe(address) + "%'";
        }
        if (!string.IsNullOrEmpty(prefix))
        {
            sqlwhere += " And prefix in (" + prefix2 + ")";
        }
        // The literal "undefined" is treated as no value for each ext field.
        if (!string.IsNullOrEmpty(ext1) && ext1 != "undefined")
        {
            sqlwhere += " And ext1 like '%" + SqlSafe(ext1) + "%'";
        }
        if (!string.IsNullOrEmpty(ext2) && ext2 != "undefined")
        {
            sqlwhere += " And ext2 like '%" + SqlSafe(ext2) + "%'";
        }
        if (!string.IsNullOrEmpty(ext3) && ext3 != "undefined")
        {
            sqlwhere += " And ext3 like '%" + SqlSafe(ext3) + "%'";
        }
        if (!string.IsNullOrEmpty(ext4) && ext4 != "undefined")
        {
            sqlwhere += " And ext4 like '%" + SqlSafe(ext4) + "%'";
        }
        if (!string.IsNullOrEmpty(ext5) && ext5 != "undefined")
        {
            sqlwhere += " And ext5 like '%" + SqlSafe(ext5) + "%'";
        }
        if (!string.IsNullOrEmpty(ext6) && ext6 != "undefined")
        {
            sqlwhere += " And ext6 like '%" + SqlSafe(ext6) + "%'";
        }
        if (!string.IsNullOrEmpty(ext7) && ext7 != "undefined")
        {
            sqlwhere += " And ext7 like '%" + SqlSafe(ext7) + "%'";
        }
        if (!string.IsNullOrEmpty(ext8) && ext8 != "undefined")
        {
            sqlwhere += " And ext8 like '%" + SqlSafe(ext8) + "%'";
        }
        if (!string.IsNullOrEmpty(ext9) && ext9 != "undefined")
        {
            sqlwhere += " And ext9 like '%" + SqlSafe(ext9) + "%'";
        }
        if (!string.IsNullOrEmpty(ext10) && ext10 != "undefined")
        {
            sqlwhere += " And ext10 like '%" + SqlSafe(ext10) + "%'";
        }
        NumberDepositoryBLL bll = new NumberDepositoryBLL();
        // Writes the number of matching rows as plain text, with no paging or 100000 cap, since
        // nothing is listed.
        int count = bll.GetCount(sqlwhere);
        Response.Write(count);
        Response.End();
    }
}
