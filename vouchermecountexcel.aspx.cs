/*
 * Exports voucher totals for the logged-in user as a CSV download. On first load Page_Load
 * requires a session user, then getList builds a filter from that user's id and a createTime
 * window taken from the starttime/endtime request values. It fetches totals grouped by optuserid
 * from VoucherBLL and passes them to CreateExcel. CreateExcel writes a header row, then two rows
 * per record (the sms-prefixed fields, then the mms-prefixed fields), straight to the response,
 * and ends it. The properties only hold request values and paging state.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using BLL;
using System.Collections.Generic;
using Common;

public partial class excel_vouchermecountexcel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public Model.user u;
    private string _vouchertype = "";
    private int pageIndex = 1;

    private string _table = "";
    private string _month = "";
    private string _status = "";
    private string _account = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";
    
    private int recordCount;
   
  protected void Page_Load(object sender, EventArgs e)
  {
      // Postbacks produce nothing; the export runs only on the page's initial request.
      if (!this.IsPostBack)
      {
          object userinfo = Session["userinfo"];
          // Without a session user, u would stay null and getList would throw while reading
          // u.userid, so control moves to session.aspx first.
          if (userinfo == null)
          {
              Server.Transfer("../session.aspx");
              Response.End();
          }
          DataSecurity.ProcessRequest();
          // u must be set before getList, because the filter is built from u.userid.
          u = (Model.user)Session["userinfo"];
          string action = Request["action"];
          getList(); 
      }
  }

  public void getList()
  {
      string[] title = { "消费类型", "充值", "消费", "扣费", "失败返还", "删除返还" };
      // voucher<>0 drops zero-amount rows, and the optuserid clause limits rows to the current
      // user.
      string search = " 1=1 and voucher<>0 ";
      search += " and (optuserid=" + u.userid + ")";
      starttime = Request["starttime"];
      endtime = Request["endtime"];
      DateTime parsedStart;
      // A missing or unparseable start falls back to midnight today. A parsed value is
      // re-formatted, so only yyyy-MM-dd HH:mm:ss text enters the filter.
      if (string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out parsedStart))
      {
          starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
      }
      else
      {
          starttime = parsedStart.ToString("yyyy-MM-dd HH:mm:ss");
      }
      search += " and createTime>='" + starttime + "'";
      DateTime parsedEnd;
      // The fallback end is the current moment, so with no parameters the window covers today up
      // to now.
      if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out parsedEnd))
      {
          endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      }
      else
      {
          endtime = parsedEnd.ToString("yyyy-MM-dd HH:mm:ss");
      }
      search += " and createTime<='" + endtime + "'";

      string sort = "";
      string groupby = "optuserid";
      VoucherBLL vb = new VoucherBLL();
      // An absent or non-numeric page value becomes 1.
      PageIndex = DataConverter.StrToInt(Request["page"], 1);
      List<Model.vouchersstatis> statusList = vb.getVouchersMeCount(search, sort, groupby);
      // The timestamp suffix gives each export its own file name, down to ten-thousandths of a
      // second.
      this.CreateExcel(statusList, title, "vouchersstatis" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");

  }

  public void CreateExcel(List<Model.vouchersstatis> statusList, string[] title,string FileName)
  {
      System.Web.HttpResponse Response = Page.Response;
      Response.ContentType = "text/csv";
      // GB2312 is needed for the Chinese header and row labels to come through in the downloaded
      // file.
      Response.ContentEncoding = Encoding.GetEncoding("GB2312");
      Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
      string tbHead = "";
      string tbContent = "";
      // Titles are joined with commas, and a newline follows the last one, so six titles give one
      // six-column header line.
      for (int i = 0; i < title.Length; i++)
      {
          if (i == (title.Length - 1))
          {
              tbHead = tbHead + title[i] + "\n";
          }
          else
          {
              tbHead = tbHead + title[i] + ",";
          }
      }
      Response.Write(tbHead);
      // A null or empty list yields a file that holds only the header.
      if (statusList != null && statusList.Count > 0)
      {
          List<Model.user> list=new BLL.UserBLL().GetModelList(" 1=1 ");
          Dictionary<int, string> accountdic = this.getuseraccountdic(list);
          
          foreach (Model.vouchersstatis status in statusList)
          {
              // Math.Abs writes magnitudes only, so a stored -5 appears as 5. After the label, the
              // columns follow the title order. tbContent is cleared after each write so rows
              // never pile up.
              tbContent = tbContent + "短信," + Math.Abs(status.smsrechargvoucher) + "," + Math.Abs(status.smsconsumvoucher) + "," + Math.Abs(status.smschargebackvoucher) + "," + Math.Abs(status.smsfailurereturnvoucher) + "," + Math.Abs(status.smsdelreturnvoucher) + "\n";
              Response.Write(tbContent);
              tbContent = "";
              tbContent = tbContent + "彩信," + Math.Abs(status.mmsrechargvoucher) + "," + Math.Abs(status.mmsconsumvoucher) + "," + Math.Abs(status.mmschargebackvoucher) + "," + Math.Abs(status.mmsfailurereturnvoucher) + "," + Math.Abs(status.mmsdelreturnvoucher) + "\n";
              Response.Write(tbContent);
              tbContent = "";
          }
      }
      // Ending the response stops page rendering, so no page markup is appended to the CSV.
      Response.End();
  }

  /// <summary>
  /// 获取用户处理字段
  /// </summary>
  /// <param name="ulist"></param>
  /// <returns></returns>
  public Dictionary<int, string> getUserdic(List<Model.user> ulist)
  {
      // Assigning through the indexer means a later user with the same userid overwrites the
      // earlier one instead of throwing.
      Dictionary<int, string> retDic = new Dictionary<int, string>();
      if (ulist != null &&ulist.Count>0)
      {
          foreach (Model.user u in ulist)
          {
              retDic[u.userid] = u.realname;
          }
      }
      return retDic; 
  }
  public Dictionary<int, string> getuseraccountdic(List<Model.user> ulist)
  {
      // Maps userid to account; a duplicate userid keeps the last account seen.
      Dictionary<int, string> retDic = new Dictionary<int, string>();
      if (ulist != null && ulist.Count > 0)
      {
          foreach (Model.user u in ulist)
          {
              retDic[u.userid] = u.account;
          }
      }
      return retDic;
  }

  /// <summary>
  /// 短信/彩信
  /// </summary>
  public string vouchertype
  {
      set { _vouchertype = value; }
      get { return _vouchertype; }
  }

  public string table
  {
      set { this._table = value; }
      get { return this._table; }
  }

  /// <summary>
  /// 月份
  /// </summary>
  public string month
  {
      set { this._month = value; }
      get { return this._month; }
  }

  /// <summary>
  /// 状态
  /// </summary>
  public string status
  {
      set { this._status = value; }
      get { return this._status; }
  }

  /// <summary>
  /// 用户账号
  /// </summary>
  public string account
  {
      set { this._account = value; }
      get { return this._account; }
  }

  /// <summary>
  /// 手机号
  /// </summary>
  public string mobile
  {
      set { this._mobile = value; }
      get { return this._mobile; }
  }

  /// <summary>
  /// 截止时间
  /// </summary>
  public string endtime
  {
      set { this._endtime = value; }
      get { return this._endtime; }
  }

  /// <summary>
  /// 开始时间
  /// </summary>
  public string starttime
  {
      set { this._starttime = value; }
      get { return this._starttime; }
  }

  /// <summary>
  /// 用户id
  /// </summary>
  public string userid
  {
      set { this._userid = value; }
      get { return this._userid; }
  }
  /// <summary>
  /// 当前页码
  /// </summary>
 public int PageIndex
 {
     get { return pageIndex; }
     set { pageIndex = value; }
 }

 /// <summary>
 /// 分页控件字符
 /// </summary>
 public string pageStr
 {
     get { return _pageStr; }
     set { _pageStr = value; }
 }
 /// <summary>
 /// 总记录数
 /// </summary>
 public int RecordCount
 {
     get { return recordCount; }
     set { recordCount = value; }
 }
}
