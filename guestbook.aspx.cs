/*
 * Runs a guestbook admin page. On first load it checks the session user and right 69, then runs
 * one action (delete, add or reply) named by the request. Last, it renders the messages this user
 * may see as HTML into ViewState. Delete and list pass a base SQL condition through
 * scopeCondition, which limits rows to users linked to the current account. Page_Load must set u
 * before any action runs, because every action reads the current user from it; getList also fills
 * pageStr with pager markup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using BLL;
using Model;
using Common;

public partial class _guestbook : Common.Base
{
  /// <summary>
  /// Set from the session in Page_Load; it stays null until then, so any action that runs earlier
  /// would fail on u.userid.
  /// </summary>
  public user u;
  int pageSize = 5;
  int pageIndex = 1;
  private int recordCount = 0;
  protected void Page_Load(object sender, EventArgs e)
  {
      // All work, including the actions, happens only when the request is not a postback.
      if (!IsPostBack)
      {
          object userinfo = Session["userinfo"];
          if (userinfo == null)
          {
              // A request without a session user goes to session.aspx instead.
              Server.Transfer("session.aspx");
              Response.End();
          }
          // If the user lacks right 69, the page writes a script that alerts and redirects to
          // Default.aspx, then ends the response so nothing below runs.
          if (checkright(69) == false)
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
          u = (user)Session["userinfo"];
          // A missing action becomes "" so the Equals calls below never see null; the three values
          // are distinct, so at most one branch runs.
          string action = Request["action"];
          if (string.IsNullOrEmpty(action))
          {
              action = "";
          }
          if (action.Equals("del"))
          {
              // Int32.Parse throws if id is missing or not numeric.
              delete(Int32.Parse(Request["id"]));
          }
          if (action.Equals("add"))
          {
              add();
          }
          if (action.Equals("edit"))
          {
              edit();
          }

          // The list is built after the action, so it already shows the deletion, new message or
          // reply.
          ViewState["GuestbookList"] = getList();
      }
  }

 

    public int PageIndex
    {
        get
        { return pageIndex; }
        set
        {
            pageIndex = value;
        }
    }
    public int RecordCount
    {
        get
        { return recordCount; }
        set
        {
            recordCount = value;
        }
    }
  private string _pageStr = "";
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

  IDictionary map = new Dictionary<string, string>();
  /// <summary>
  /// Exposes the map field and lets callers replace it outright.
  /// </summary>
  public IDictionary ParmMap
  {
      get
      {
          return map;
      }
      set
      {
          map = value;
      }
  }

  
  /// <summary>
  /// 删除留言
  /// </summary>
  /// <param name="id"></param>
  public void delete(int id)
  {
      // A message outside the user's scope is skipped silently, with no log entry and no deletion.
      if (!inScope(id))
      {
          return;
      }
      Log log = new Log();
      log.ip = Utils.GetIp();
      log.content = "删除留言/建议/意见(ID：" + id + ")成功";
      log.userid = u.userid;
      new LogBLL().Add(log);
      new GuestbookBLL().Delete(id);
  }

  /// <summary>
  /// 按账户类型加上可查看的客户范围
  /// </summary>
  private string scopeCondition(string condition)
  {
      // For example, a business user with userid 7 and condition " id=3" gives " id=3 and userid
      // in (select userid from tbl_user where businessuserid=7)". Any other user type gets the
      // condition unchanged.
      if (u.usertype == UserType.business)
      {
          condition = condition + " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
      }
      else if (u.usertype == UserType.finance)
      {
          condition = condition + " and userid in (select userid from tbl_user where financialuserid=" + u.userid + ")";
      }
      else if (u.usertype == UserType.service)
      {
          condition = condition + " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
      }
      else if (u.usertype == UserType.manager)
      {
          condition = condition + " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
      }
      return condition;
  }

  private bool inScope(int id)
  {
      string condition = scopeCondition(" id=" + id);
      int count = 0;
      // Asks for one row on page 1 under the scoped condition; any row returned means the id is
      // visible.
      List<Model.Guestbook> list = new GuestbookBLL().GetPageList(1, 1, condition, "*", out count, "order by id desc");
      return list != null && list.Count > 0;
  }

  /// <summary>
  /// 新增留言
  /// </summary>
  public void add()
  {
      // An empty problem alerts, redirects and ends the response before anything is logged or
      // saved.
      if (string.IsNullOrEmpty(Request["problem"]))
      {
          StringBuilder sb = new StringBuilder();
          sb.Append("<script language='javascript' defer>");
          sb.AppendFormat("alert('{0}');", "留言/建议/意见不能为空");
          sb.AppendFormat("location.href='{0}'", "Default.aspx");
          sb.Append("</script>");
          Response.Write(sb.ToString());
          Response.End();
      }
      Log log = new Log();
      log.ip = Utils.GetIp();
      log.content = "添加留言/建议/意见成功";
      log.userid = u.userid;
      new LogBLL().Add(log);

      Guestbook mookreco = new Guestbook();
      mookreco.userid = u.userid;
      mookreco.realname = u.realname;
      // The display name falls back to the account when realname is empty.
      if (string.IsNullOrEmpty(u.realname))
      {
          mookreco.realname = u.account;
      }
      mookreco.problem = Request["problem"];
      new GuestbookBLL().Add(mookreco);
  }
  /// <summary>
  /// 回复留言
  /// </summary>
  public void edit()
  {
      // An empty answer alerts, redirects and ends the response before logging or updating.
      if (string.IsNullOrEmpty(Request["answer"]))
      {
          StringBuilder sb = new StringBuilder();
          sb.Append("<script language='javascript' defer>");
          sb.AppendFormat("alert('{0}');", "回复不能为空");
          sb.AppendFormat("location.href='{0}'", "Default.aspx");
          sb.Append("</script>");
          Response.Write(sb.ToString());
          Response.End();
      }
      Log log = new Log();
      log.ip = Utils.GetIp();
      log.content = "回复留言/建议/意见成功";
      log.userid = u.userid;
      new LogBLL().Add(log);

      // Only id and answer are set on the object passed to Update.
      Guestbook mookreco = new Guestbook();
      mookreco.id = int.Parse(Request["id"]);
      mookreco.answer = Request["answer"];
      new GuestbookBLL().Update(mookreco);
  }


  public string getList()
  {
      string result = "";
      // " 1=1 " gives scopeCondition a valid base, so its appended " and ..." always joins
      // correctly.
      string condition = scopeCondition(" 1=1 ");
      int count = 0;

      string fields = "*";

      string orderby = "order by id desc";
      GuestbookBLL bll = new BLL.GuestbookBLL();
      // The page number comes from the request, with 1 as the fallback argument.
      this.PageIndex = DataConverter.StrToInt(Request["page"],1);
      List<Model.Guestbook> list = bll.GetPageList(this.pageSize, this.PageIndex, condition, fields, out count, orderby);
      result += "<TR><td colspan='2'>";
      if (list != null && list.Count > 0)
      {
          for (int i = 0; i < list.Count; i++)
          {
              // Each message gets its own form that posts action=edit and the message id back to
              // guestbook.aspx.
              result += "<form method=\"post\" action=\"guestbook.aspx\" name=\"clientForm" + list[i].id + "\" id=\"clientForm" + list[i].id + "\">";
              // realname, problem and answer are HtmlEncoded; addtime and id are inserted as they
              // are. The reply link passes 'item'+id to callmsg, which matches the id of the
              // hidden reply table below. The delete link is a plain GET with action=del.
              result += "<div style='line-height:25px;padding-left:40px;margin:10px;border-bottom:1px dashed #ccc;'>"+HttpUtility.HtmlEncode(list[i].realname)+" &nbsp;&nbsp;&nbsp;  "+list[i].addtime
                  +" &nbsp;&nbsp;&nbsp;  <a href='#' onclick=\"callmsg('item" + list[i].id + "');return false;\">回复</a> &nbsp;&nbsp;&nbsp;  <a href='guestbook.aspx?action=del&id=" + list[i].id + "'>删除</a><br>留言："+HttpUtility.HtmlEncode(list[i].problem);
              if (!string.IsNullOrEmpty(list[i].answer))
              {
                  result += "<br><font color='#ff6600'>回复：" + HttpUtility.HtmlEncode(list[i].answer) + "</font>";
              }
              result += "<table style='display:none;border:none;margin-bottom:10px;width:425px;' id='item" + list[i].id + "'><tr>";
              result += "<td height='50px' colspan='2' valign='top' style='text-align:left;line-height:50px;' class='left' align='right'>";
              result += "<textarea name='answer' class='textarea' style='width:300px;height:30px;margin-top:8px;margin-bottom:6px;margin-left:50px;'></textarea>";
              result += "</td>";
              result += "</tr>";
              result += "<tr>";
              result += "<td height='25' colspan='2' align='left' style='padding-top:5px;padding-bottom:5px;'>";
              result += "<input type='hidden' name='action' value='edit' /><input type='hidden' name='id' value='" + list[i].id + "' />";
              result += "    <input name='btnAdd' ID='btnAdd'  style='margin-left:50px;' type='submit' class='button' value=' 提 交 ' /> ";
              result += "    <input name='reset' ID='Submit1' type='reset' class='button' value=' 重 置 ' />";
              result += "</td>";
              result += "</tr></table>";
              result += "</div></form>";
          }
      }
      else { 
          // When no rows come back, only this placeholder text fills the cell.
          result+="留言/建议/意见";
      }
      result += "</td></TR>";
      // count is the total that GetPageList reported, not the number of rows on this page.
      RecordCount = count;
      int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
      // Builds the pager from the page size, total count and current page, with a label for the
      // item type.
      pageStr = MyPage.PageShow(pageSize, RecordCount, page,PageIndex, "", "", "", "个留言/建议/意见");
      return result;
  }



}
