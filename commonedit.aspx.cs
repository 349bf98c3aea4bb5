/*
 * Serves the page that edits one stored common SMS message, for a signed-in user who holds the
 * required rights. On the first request, Page_Load checks the session user, checks right 20, runs
 * the request filter, stores the user and loads the message named by the smsid query value. It
 * also caches the message's sub-type dropdown HTML in ViewState. When action is "edit" and right
 * 133 is held, edit writes the submitted form values back, logs the outcome and sends the browser
 * back to common.aspx. The getsmstype helpers build category dropdowns from the type list filtered
 * by level and parent type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.Text;



public partial class _commonedit : Common.Base
{
    /// <summary>
    /// Backing field for u; it is set in Page_Load from the session, and edit reads its userid for
    /// the log entry.
    /// </summary>
    private Model.user _user;
    /// <summary>
    /// Backing field for sms; it is filled only on a first, non-postback request that carries an
    /// smsid.
    /// </summary>
    private Model._sms _smsinfo;//model对象，用于获取和接收数据



    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the first request only, so a postback to this page runs none of
        // these checks and does not call edit.
        if (!IsPostBack)
        {

            Object userobj = Session["userinfo"];
            if (userobj == null)
            {
                // Without a session user, control moves to session.aspx, and the permission check
                // below is not reached for anonymous requests.
                Server.Transfer("session.aspx");
                Response.End();
            }



            //检验权限
            if (!checkright(20))
            {
                // When right 20 is missing, a deferred script alerts and redirects to
                // Default.aspx, and Response.End stops the page so nothing after it is rendered.
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
                return;
            }
            //sql注入的过滤
            DataSecurity.ProcessRequest();
            // The user must be stored here before edit runs, because edit reads u.userid for its
            // log entries.
            u = (Model.user)userobj;




            //编辑
            if (!string.IsNullOrEmpty(Request["smsid"]))
            {
                // int.Parse throws a FormatException on a non-numeric smsid, so only numeric ids
                // reach the data layer.
                sms = new SmsBLL().GetModel(int.Parse(Request["smsid"]));

                // The generated sub-type dropdown is kept in ViewState as a plain HTML string,
                // which survives postbacks without rebuilding it.
                ViewState["subtypes"] = getsubtypes(sms);
            }
            else
            {
                // Without an smsid there is nothing to edit, and Response.Redirect ends the
                // response here, so the action check below only runs when an id was given.
                Response.Redirect("common.aspx");
                Response.End();
            }
            string action = Request["action"];//处理方式 edit
            // Editing needs both action=edit and right 133, on top of right 20 checked above; a
            // user without 133 just sees the loaded message.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit") && checkright(133))//编辑
            {
                edit();
            }

        }
    }

    /// <summary>
    /// Returns a sub-type select for four known smstype categories, each with its own fixed option
    /// list; any other category, or a null smstype, yields an empty string. An option is marked
    /// selected only on an exact match with subsmstype. For example, smstype 宗教节日 with subsmstype
    /// 感恩节 marks the third of four options. If no option matches, none is selected and the browser
    /// shows the first one.
    /// </summary>
    private string getsubtypes(Model._sms sms)
    {
        string _s2 = sms.smstype;
        StringBuilder str = new StringBuilder();
        str.Append("");
        // Category names are compared with ordinal string equality, so a value with extra spaces
        // or different spacing falls through to the empty result.
        if (_s2 == "纪念日祝福")
        {
            str.Append("<select name='subsmstype' style='line-height:30px;height:24px;padding-top:3px;margin-left:3px;padding-bottom:3px;'>");
            // Some option values contain an inner space, as in 生 日, so stored subsmstype values
            // must carry the same space to be selected.
            if (sms.subsmstype == "生 日")
            {
                str.Append("<option selected='selected' value='生 日'>生 日</option>");
            }
            else
            {
                str.Append("<option value='生 日'>生 日</option>");
            }
            if (sms.subsmstype == "母亲节")
            {
                str.Append("<option selected='selected'  value='母亲节'>母亲节</option>");
            }
            else
            {
                str.Append("<option value='母亲节'>母亲节</option>");
            }
            if (sms.subsmstype == "父亲节")
            {
                str.Append("<option  selected='selected' value='父亲节'>父亲节</option>");
            }
            else
            {
                str.Append("<option value='父亲节'>父亲节</option>");
            }
            if (sms.subsmstype == "结 婚")
            {
                str.Append("<option selected='selected'  value='结 婚'>结 婚</option>");
            }
            else
            {
                str.Append("<option value='结 婚'>结 婚</option>");
            }
            if (sms.subsmstype == "光棍节")
            {
                str.Append("<option selected='selected'  value='光棍节'>光棍节</option>");
            }
            else
            {
                str.Append("<option value='光棍节'>光棍节</option>");
            }
            if (sms.subsmstype == "情人节")
            {
                str.Append("<option selected='selected'  value='情人节'>情人节</option>");
            }
            else
            {
                str.Append("<option value='情人节'>情人节</option>");
            }

            str.Append("</select>");
        }
        else if (_s2 == "传统节日")
        {
            str.Append("<select name='subsmstype' style='line-height:30px;height:24px;padding-top:3px;margin-left:3px;padding-bottom:3px;'>");
            if (sms.subsmstype == "春 节")
            {
                str.Append("<option  selected='selected' value='春 节'>春 节</option>");
            }
            else
            {
                str.Append("<option value='春 节'>春 节</option>");
            }
            if (sms.subsmstype == "元宵节")
            {
                str.Append("<option  selected='selected' value='元宵节'>元宵节</option>");
            }
            else
            {
                str.Append("<option value='元宵节'>元宵节</option>");
            }
            if (sms.subsmstype == "清明节")
            {
                str.Append("<option  selected='selected' value='清明节'>清明节</option>");
            }
            else
            {
                str.Append("<option value='清明节'>清明节</option>");
            }
            if (sms.subsmstype == "端午节")
            {
                str.Append("<option selected='selected'  value='端午节'>端午节</option>");
            }
            else
            {
                str.Append("<option value='端午节'>端午节</option>");
            }
            if (sms.subsmstype == "元旦")
            {
                str.Append("<option selected='selected'  value='元旦'>元旦</option>");
            }
            else
            {
                str.Append("<option value='元旦'>元旦</option>");
            }
            if (sms.subsmstype == "中秋节")
            {
                str.Append("<option selected='selected' value='中秋节'>中秋节</option>");
            }
            else
            {
                str.Append("<option value='中秋节'>中秋节</option>");
            }
            if (sms.subsmstype == "重阳节")
            {
                str.Append("<option  selected='selected' value='重阳节'>重阳节</option>");
            }
            else
            {
                str.Append("<option value='重阳节'>重阳节</option>");
            }
            if (sms.subsmstype == "七夕节")
            {
                str.Append("<option selected='selected'  value='七夕节'>七夕节</option>");
            }
            else
            {
                str.Append("<option value='七夕节'>七夕节</option>");
            }





            str.Append("</select>");

        }
        else if (_s2 == "宗教节日")
        {
            str.Append("<select name='subsmstype' style='line-height:30px;height:24px;padding-top:3px;margin-left:3px;padding-bottom:3px;'>");
            if (sms.subsmstype == "圣诞节")
            {
                str.Append("<option selected='selected'  value='圣诞节'>圣诞节</option>");
            }
            else
            {
                str.Append("<option value='圣诞节'>圣诞节</option>");
            }
            if (sms.subsmstype == "万圣节")
            {
                str.Append("<option selected='selected'  value='万圣节'>万圣节</option>");
            }
            else
            {
                str.Append("<option value='万圣节'>万圣节</option>");
            }
            if (sms.subsmstype == "感恩节")
            {
                str.Append("<option selected='selected'  value='感恩节'>感恩节</option>");
            }
            else
            {
                str.Append("<option value='感恩节'>感恩节</option>");
            }
            if (sms.subsmstype == "复活节")
            {
                str.Append("<option selected='selected'  value='复活节'>复活节</option>");
            }
            else
            {
                str.Append("<option value='复活节'>复活节</option>");
            }
            str.Append("</select>");

        }
        else if (_s2 == "节假祝福")
        {
            str.Append("<select name='subsmstype' style='line-height:30px;height:24px;padding-top:3px;margin-left:3px;padding-bottom:3px;'>");
            if (sms.subsmstype == "妇女节")
            {
                str.Append("<option selected='selected'  value='妇女节'>妇女节</option>");
            }
            else
            {
                str.Append("<option value='妇女节'>妇女节</option>");
            }
            if (sms.subsmstype == "植树节")
            {
                str.Append("<option  selected='selected' value='植树节'>植树节</option>");
            }
            else
            {
                str.Append("<option value='植树节'>植树节</option>");
            }
            if (sms.subsmstype == "愚人节")
            {
                str.Append("<option  selected='selected' value='愚人节'>愚人节</option>");
            }
            else
            {
                str.Append("<option value='愚人节'>愚人节</option>");
            }
            if (sms.subsmstype == "青年节")
            {
                str.Append("<option  selected='selected' value='青年节'>青年节</option>");
            }
            else
            {
                str.Append("<option value='青年节'>青年节</option>");
            }
            if (sms.subsmstype == "劳动节")
            {
                str.Append("<option selected='selected' value='劳动节'>劳动节</option>");
            }
            else
            {
                str.Append("<option value='劳动节'>劳动节</option>");
            }
            if (sms.subsmstype == "儿童节")
            {
                str.Append("<option selected='selected'  value='儿童节'>儿童节</option>");
            }
            else
            {
                str.Append("<option value='儿童节'>儿童节</option>");
            }
            if (sms.subsmstype == "教师节")
            {
                str.Append("<option selected='selected'  value='教师节'>教师节</option>");
            }
            else
            {
                str.Append("<option value='教师节'>教师节</option>");
            }
            if (sms.subsmstype == "国庆节")
            {
                str.Append("<option selected='selected'  value='国庆节'>国庆节</option>");
            }
            else
            {
                str.Append("<option value='国庆节'>国庆节</option>");
            }

            str.Append("</select>");

        }
        return str.ToString();
    }

    /// <summary>
    /// Encodes text for HTML output. The extra apostrophe replacement makes sure a quote cannot end
    /// the single-quoted value attributes built below. A null input returns null, which
    /// StringBuilder.Append treats as nothing.
    /// </summary>
    private static string htmlText(string s)
    {
        return s == null ? null : HttpUtility.HtmlEncode(s).Replace("'", "&#39;");
    }

    /// <summary>
    /// Public accessor for the session user loaded in Page_Load.
    /// </summary>
    public Model.user u
    {
        get
        {
            return _user;
        }
        set
        {
            _user = value;
        }
    }
    /// <summary>
    /// Public accessor for the message loaded in Page_Load; it stays null on postbacks and when no
    /// smsid was sent.
    /// </summary>
    public Model._sms sms
    {
        get
        {
            return _smsinfo;
        }
        set
        {
            _smsinfo = value;
        }
    }
    /// <summary>
    /// Builds a new model from the request values instead of from the loaded sms, so every field is
    /// taken from what was submitted. Both outcomes are logged with the client IP and the user id.
    /// Both end with an alert and a return to common.aspx.
    /// </summary>
    public void edit()
    {
        Model._sms model = new Model._sms();

        // Only an exact empty string is rejected here; a request without an sms value at all gives
        // null, which passes this check and is stored as the message text.
        if (Request["sms"] == "")
        {
            Response.Write("<script type='text/javascript'>alert('短信内容不能为空');location.href='common.aspx';</script>");
            Response.End();

        }
        //赋值
        model.smsid = int.Parse(Request["smsid"]);
        model.sms = Request["sms"];
        model.smstype = Request["smstype"];
        model.subsmstype = Request["subsmstype"];
        BLL.SmsBLL db = new BLL.SmsBLL();
        // Update is treated as successful when it reports more than zero affected rows; zero
        // counts as failure and is logged as such.
        if (db.Update(model) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑常用短信成功";
            log.userid = u.userid;
            BLL.LogBLL logdb = new BLL.LogBLL();
            logdb.Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑短信成功');location.href='common.aspx';</script>");
            // Response.End stops the page after the script is written, so the rest of the page
            // never renders after an edit attempt.
            Response.End();


        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑常用短信失败";
            log.userid = u.userid;
            BLL.LogBLL logdb = new BLL.LogBLL();
            logdb.Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑短信失败');location.href='common.aspx';</script>");
            Response.End();
        }



    }

    /// <summary>
    /// Returns a select named smstype listing the category names at one level under a parent type,
    /// or an empty string when the query finds none. The option equal to checks is marked selected.
    /// Changing the selection calls a client-side change function with the new value.
    /// </summary>
    public string getsmstype(int levels, string checks, string ptype)
    {
        BLL.SmsBLL db = new BLL.SmsBLL();

        // levels is an int, so it is concatenated directly; for levels 1 the clause starts as "
        // smslevel = 1".
        string strwhere = " smslevel = " + levels;
        if (string.IsNullOrEmpty(ptype))
        {
            // A null or empty ptype selects top-level rows whose parent type is either NULL or an
            // empty string.
            strwhere = strwhere + " and (smsptype is null or smsptype ='' )";
        }
        else
        {
            // Single quotes in ptype are doubled for the SQL literal; for ptype a'b the clause
            // ends with smsptype='a''b'.
            strwhere = strwhere + " and smsptype='" + ptype.Replace("'", "''") + "'";
        }
        System.Collections.Generic.List<Model.smscommontype> list = db.GetModelTypeList(strwhere);
        StringBuilder str = new StringBuilder();
        str.Append("");
        if (list != null && list.Count > 0)
        {
            str.Append("<select name='smstype' id='smstype' onchange='change(this.value);' style='line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>");
            foreach (Model.smscommontype model in list)
            {
                str.Append("<option ");
                // Selection uses ordinal equality with checks, so a null checks selects nothing
                // and the browser falls back to the first option.
                if (model.smstype == checks)
                {
                    str.Append("selected='selected' ");
                }
                str.Append("value='").Append(htmlText(model.smstype)).Append("'>").Append(htmlText(model.smstype)).Append("</option>");
            }
            str.Append("</select>");
        }
        return str.ToString();

    }
    /// <summary>
    /// Runs the same level and parent-type query as getsmstype but renders a select named
    /// subsmstype with no change handler. Its option values are the rows' smstype names, and the
    /// one equal to checks is selected. It returns an empty string when no rows match.
    /// </summary>
    public string getsmstype2(int levels, string checks, string ptype)
    {
        BLL.SmsBLL db = new BLL.SmsBLL();

        string strwhere = " smslevel = " + levels;
        if (string.IsNullOrEmpty(ptype))
        {
            strwhere = strwhere + " and (smsptype is null or smsptype ='' )";
        }
        else
        {
            strwhere = strwhere + " and smsptype='" + ptype.Replace("'", "''") + "'";
        }
        System.Collections.Generic.List<Model.smscommontype> list = db.GetModelTypeList(strwhere);
        StringBuilder str = new StringBuilder();
        str.Append("");
        if (list != null && list.Count > 0)
        {
            // The name subsmstype matches the form field that edit reads, so a value picked here
            // is what gets saved as the sub-type.
            str.Append("<select name='subsmstype' id='subsmstype' style='line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>");
            foreach (Model.smscommontype model in list)
            {
                str.Append("<option ");
                if (model.smstype == checks)
                {
                    str.Append("selected='selected' ");
                }
                str.Append("value='").Append(htmlText(model.smstype)).Append("'>").Append(htmlText(model.smstype)).Append("</option>");
            }
            str.Append("</select>");
        }
        return str.ToString();

    }

}
