/*
 * The page edits one stored record that holds two lists of blocked words. On first load it checks
 * the session and right 64, then loads the record named by the keywordid value. It puts the lists
 * into ViewState and the ids into properties, along with a channel label built from the interfaces
 * the user may see. A request with action=add runs addKeyWord instead. That method validates,
 * normalizes and de-duplicates both lists, checks channel rights, updates the record, adds a
 * notice and a log row, and ends the response with an alert script.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using BLL;

public partial class keywordedit : Common.Base
{

    /// <summary>
    /// 登录用户信息实体类
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Back the public properties at the end of the class; Page_Load fills _InterfaceID and
    /// _keywordid from the loaded record.
    /// </summary>
    private Model.keyword _keywords;
    private int _InterfaceID;
    private int _keywordid;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The session check comes first because later code casts this entry to the user and reads
        // its userid.
        object UserInfo = this.Session["userinfo"];
        if (UserInfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
            return;
        }

        // Users without right 64 get an alert script that sends them to Default.aspx, and the
        // response ends there.
        if (!checkright(64))
        {
            StringBuilder alert_s = new StringBuilder();
            alert_s.Append("<script language='javascript' defer>");
            alert_s.AppendFormat("alert('{0}');", "无访问权限");
            alert_s.AppendFormat("location.href='{0}'", "Default.aspx");
            alert_s.Append("</script>");
            Response.Write(alert_s.ToString());
            Response.End();
            return;
        }

        Common.DataSecurity.ProcessRequest();
        u = (Model.user)this.Session["userinfo"];
        // A missing action becomes an empty string so the Equals call below has a non-null target.
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }

        // The add action is handled on every request, before the IsPostBack test, so it also runs
        // on a plain GET that carries action=add.
        if (action.Equals("add"))
        {
            addKeyWord();
            Response.Redirect("keyword.aspx");
            Response.End();
            return;
        }


        if (!IsPostBack)
        {
            // Without a keywordid there is nothing to edit, so a script sends the browser back to
            // keyword.aspx.
            string keywordid = Request["keywordid"];
            if (string.IsNullOrEmpty(keywordid))
            {
                StringBuilder s = new StringBuilder();
                s.Append("<script type='text/javascript' language='javascript' >");
                s.AppendFormat("location.href='{0}'", "keyword.aspx");
                s.Append("</script>");
                Response.Write(s.ToString());
                Response.End();
                return;
            }



            Model.keyword li = getList(keywordid);

            InterfaceBLL ibll = new InterfaceBLL();
            string itWhere = " 1=1 ";
            Model.config cg = this.getConfigInfo();
            // When agent mode is on (setuseagents == 1) and the user is not the admin id, only
            // interfaces that have a tbl_right row for this user are listed.
            if(u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cg !=null && cg.setuseagents == 1)
            {
                itWhere = itWhere + " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
            }
            List<Model.Interface> inList = ibll.GetModelList(itWhere);

            KeyWordBLL kebll = new KeyWordBLL();
            // dict maps interface ids to display names and is used only to label the record's
            // channel.
            Dictionary<int, string> dict = kebll.getinterName(inList);
            if (li != null)
            {
                this.ViewState["keyword"] = li.keywordinfo;
                this.ViewState["keywordz"] = li.keywordz;
                this.keywordid = li.keywordid;
                this.InterfaceID = li.InterfaceID;
                // Any InterfaceID missing from dict, including 0 or a channel outside the user's
                // rights, gets the red label meaning the words apply to all channels.
                if (dict.ContainsKey(li.InterfaceID))
                {
                    this.ViewState["interfacename"] = dict[li.InterfaceID];
                }else
                {
                    this.ViewState["interfacename"] = "<font color='red'>所有通道屏蔽词(针对所有通道屏蔽)</font>";
                }
            }
            else
            {
                // A record that cannot be loaded, because the id is non-numeric or unknown, sends
                // the user back to the list.
                Response.Redirect("keyword.aspx");
                Response.End();
                return;
            }
        }
    }

    /// <summary>
    /// Always returns an empty string.
    /// </summary>
    public string keywordList()
    {
        StringBuilder strs = new StringBuilder();
        return strs.ToString();
    }

    /// <summary>
    /// jsContent is passed to AppendFormat as the format string with no arguments, so any brace in
    /// it is parsed as a format item; the response is ended after writing.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strs = new StringBuilder();
        strs.Append("<script language='javascript' type='text/javascript'>");
        strs.AppendFormat(jsContent);
        strs.Append("</script>");
        Response.Write(strs.ToString());
        Response.End();
    }


    public void addKeyWord()
    {
        string keyword = Request["keyword"];
        // All spaces are removed before the checks, so "bad word" is stored as "badword".
        keyword = keyword.Replace(" ", "");
        // Each DataSecurity check returns a non-empty string when it finds a match; any match
        // writes an alert, steps the browser back one page and ends the response.
        string usFilter = Common.DataSecurity.ProcessSqlStr(keyword);
        if (!string.IsNullOrEmpty(usFilter))
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符" + usFilter + "');history.go(-1);</script>");
            Response.End();
            return;
        }

        usFilter = Common.DataSecurity.ProcessSqlConsStr(keyword);
        if (!string.IsNullOrEmpty(usFilter))
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符" + usFilter + "');history.go(-1);</script>");
            Response.End();
            return;
        }


        // keywordz keeps its spaces but passes the same two checks as keyword.
        string keywordz = Request["keywordz"];
        usFilter = Common.DataSecurity.ProcessSqlStr(keywordz);
        if (!string.IsNullOrEmpty(usFilter))
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符" + usFilter + "');history.go(-1);</script>");
            Response.End();
            return;
        }

        usFilter = Common.DataSecurity.ProcessSqlConsStr(keywordz);
        if (!string.IsNullOrEmpty(usFilter))
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符" + usFilter + "');history.go(-1);</script>");
            Response.End();
            return;
        }

        Model.keyword model = new Model.keyword();
        // For example, "a\r\nb\n\nc，a" becomes "a,b,,c，a", then "a,b,c，a", then "a,b,c,a". The
        // ",," replacement runs only once, so longer comma runs still leave empty items, and the
        // loop skips those.
        keyword = keyword.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",");
        keyword = keyword.Replace("，", ",");
        string[] keywordArr = keyword.Split(",".ToCharArray());
        keyword = "";
        int sn = 0;
        // distKey acts as a set, so only the first occurrence of each item is kept, in input
        // order; sn tells whether a separating comma is needed. The example above yields "a,b,c".
        // Matching is case-sensitive, so "A" and "a" both stay.
        Dictionary<string, string> distKey = new Dictionary<string, string>();
        int ls = 0;
        if (keywordArr != null)
        {
            ls = keywordArr.Length;
        }
        for (int i = 0; i < ls; i++)
        {
            // An exception on one item is logged three ways and the loop continues with the next
            // item.
            try
            {
                if (keywordArr[i] != "")
                {
                    if (!distKey.ContainsKey(keywordArr[i]))
                    {
                        if (sn == 0)
                        {
                            distKey[keywordArr[i]] = keywordArr[i];
                            keyword = keywordArr[i];
                            sn++;
                        }
                        else
                        {
                            distKey[keywordArr[i]] = keywordArr[i];
                            keyword = keyword + "," + keywordArr[i];
                            sn++;
                        }
                    }

                }


            }
            catch (Exception e1)
            {
                Common.LogsHelper.Error("keywordedit {0} # ", e1.Message);
                Common.LogsHelper.Error("keywordedit {0} # ", e1.Source);
                Common.LogsHelper.Error("keywordedit {0} # ", e1.ToString());
            }
        }
        // keywordz is split by lines rather than commas. Blank lines are dropped and duplicates
        // removed, and the rest is joined with "\n", so "x\r\ny\n\nx" becomes "x\ny".
        keywordz = keywordz.Replace("\r\n", "\n");
        string[] keywordArr1 = keywordz.Split("\n".ToCharArray());
        keywordz = "";
        // A fresh set keeps de-duplication of keywordz independent of keyword.
        distKey = new Dictionary<string, string>();
        int s1 = 0;
        for (int i = 0; i < keywordArr1.Length; i++)
        {
            try
            {
                if (keywordArr1[i] != "")
                {
                    if (!distKey.ContainsKey(keywordArr1[i]))
                    {
                        if (s1 == 0)
                        {
                            distKey[keywordArr1[i]] = keywordArr1[i];
                            keywordz = keywordArr1[i];
                            s1++;
                        }
                        else
                        {
                            distKey[keywordArr1[i]] = keywordArr1[i];
                            keywordz = keywordz + "\n" + keywordArr1[i];
                            s1++;
                        }
                    }

                }

            }
            catch (Exception e1)
            {
                Common.LogsHelper.Error("keywordedit {0} # ", e1.Message);
                Common.LogsHelper.Error("keywordedit {0} # ", e1.Source);
                Common.LogsHelper.Error("keywordedit {0} # ", e1.ToString());
            }
        }
        model.keywordinfo = keyword;
        model.keywordz = keywordz;

        // If a field is absent, the model keeps its default; a non-numeric value makes int.Parse
        // throw.
        if (!string.IsNullOrEmpty(Request["InterfaceID"]))
        {
            model.InterfaceID = int.Parse(Request["InterfaceID"]);
        }


        if (!string.IsNullOrEmpty(Request["keywordid"]))
        {
            model.keywordid = int.Parse(Request["keywordid"]);
        }

        // A negative id is rejected with an alert and a redirect to the list.
        if (model.keywordid < 0)
        {
            Response.Write("<script type='text/javascript'>alert('数据丢失导致屏蔽词编辑失败，请联系管理员');location.href='keyword.aspx';</script>");
            Response.End();
            return;
        }


        Model.config cg = this.getConfigInfo();
        // This is the same agent-mode rule as in Page_Load. The edit is refused if the new
        // InterfaceID or the stored record's InterfaceID is above 0 and not among the user's
        // channels; channel 0 always passes.
        if (u.userid != Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cg != null && cg.setuseagents == 1)
        {
            string itWhere = " 1=1 and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
            Dictionary<int, string> allowed = new KeyWordBLL().getinterName(new InterfaceBLL().GetModelList(itWhere));
            Model.keyword old = getList(Request["keywordid"]);
            if ((model.InterfaceID > 0 && !allowed.ContainsKey(model.InterfaceID))
                || (old != null && old.InterfaceID > 0 && !allowed.ContainsKey(old.InterfaceID)))
            {
                Response.Write("<script type='text/javascript'>alert('无访问权限');location.href='keyword.aspx';</script>");
                Response.End();
                return;
            }
        }

        KeyWordBLL bll = new KeyWordBLL();
        bll.Update(model);


        // A notice with the filter-word constant is added after every successful update.
        NotifyBLL nifBll = new NotifyBLL();
        nifBll.Add(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDNOALLS);

        //写操作日志
        Model.Log logModel = new Model.Log();
        // The log row records the client IP, the acting user and the edited keywordid.
        logModel.ip = Common.Utils.GetIp();
        logModel.content = "编辑屏蔽词" + model.keywordid ;
        logModel.userid = u.userid;
        LogBLL logBll = new LogBLL();
        logBll.Add(logModel);

        Response.Write("<script type='text/javascript'>alert('屏蔽词编辑成功');location.href='keyword.aspx';</script>");
        Response.End();
    }

    /// <summary>
    /// Returns null for a non-integer id before any query is built, so only a parsed integer
    /// reaches the where clause; for example, "12" gives " keywordid=12".
    /// </summary>
    public Model.keyword getList(string keywordid)
    {
        int id;
        if (!int.TryParse(keywordid, out id))
        {
            return null;
        }
        string strWhere = " keywordid=" + id ;

        KeyWordBLL bll = new KeyWordBLL();
        return bll.GetModel(strWhere);

    }

    public Model.keyword keywords
    {
        get { return _keywords; }
        set { _keywords = value; }
    }

    /// <summary>
    /// Set only on first load; the fields are not kept in ViewState, so on a postback they stay 0.
    /// </summary>
    public int InterfaceID
    {
        get { return _InterfaceID; }
        set { _InterfaceID = value; }
    }

    public int keywordid
    {
        get { return _keywordid; }
        set { _keywordid = value; }
    }
}
