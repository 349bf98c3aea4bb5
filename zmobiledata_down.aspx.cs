/*
 * On a first, non-postback request from a logged-in session whose action is "down_zdata", sends a
 * stored file as an attachment, charging the user's voucher balance the first time. Page_Load
 * checks the session, stores the session user in u and then calls downszdatas, which reads u.
 * downszdatas loads the record by id and needs a relation row linking the user to it. A relation
 * already marked as downloaded streams the file at no cost. Otherwise the price is deducted, a
 * ledger row is inserted and the relation is marked, in that order, before streaming.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using Model;
using BLL;
using System.Web.SessionState;
using System.IO;

public class zmobiledata_down : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Session user, set in Page_Load before downszdatas runs; downszdatas reads u.userid, so
    /// calling it before that assignment throws NullReferenceException.
    /// </summary>
    public user u;
    private int pageIndex = 1;
    private int recordCount = 0;

    private string _table = "";
    private string _year;
    private string _month = "";
    private string _account = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private string _pageStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                // Without a session user the request goes to session.aspx and nothing below runs.
                Server.Transfer("session.aspx");
                Response.End();
                return;
            }
            // Runs after the session check and before the session user is read or any action is
            // dispatched.
            Common.DataSecurity.ProcessRequest();

            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                if (action.Equals("down_zdata"))
                {
                    downszdatas();
                    
                }
            }
        }
    }
    public void downszdatas()
    {
        bool downflag = false;
        // A missing or empty id produces no output. A non-numeric id makes int.Parse throw.
        if (!string.IsNullOrEmpty(Request["id"]))
        {
            int id = int.Parse(Request["id"]);
            Model.zmobiledata model = new BLL.ZmobiledataBLL().GetModel(id);
            if (model == null)
            {
                // An unknown id returns with nothing written, so the normal page renders instead
                // of a file.
                return;
            }
            Model.zmobiledatarelation relation = new BLL.ZmobiledataRelationBLL().GetModel(u.userid, model.id);
            // With no relation row the user gets no file and no charge.
            if (relation != null)
            {
                // A downmark above zero means this user was charged before, so repeat downloads
                // are free.
                if (relation.downmark > 0)
                {
                    downflag = true;
                }
                else
                {
                    BLL.ZuserVoucherBLL spbll = new BLL.ZuserVoucherBLL();
                    // Only the voucher account of type 1 is used; with no such account nothing is
                    // charged or sent.
                    Model.ZuserVoucher sp = spbll.GetModel(u.userid, 1);
                    if (sp != null && model != null)
                    {
                        int remain = sp.zmobile_point - sp.zmobile_usedpoint;
                        // The price must be strictly below the remaining balance unless payinfo is
                        // 1. Example: point 100, used 40 gives remain 60; a price of 50 passes,
                        // while 60 fails unless payinfo is 1.
                        if (model.voucher < remain || sp.zmobile_payinfo == 1)
                        {
                            // After the update the balance is persisted before the ledger row and
                            // the downmark change. In the example, used becomes 90.
                            sp.zmobile_usedpoint = sp.zmobile_usedpoint + model.voucher;
                            spbll.Update(sp);

                            StringBuilder strSql = new StringBuilder();
                            Model.user un = new BLL.UserBLL().GetModel(u.userid);
                            strSql = new StringBuilder();
                            strSql.Append("insert into tbl_zvoucher");
                            strSql.Append("(voucher,userid,optuserid,company,vouchertype,money,price,remark,remainpoint,actoptuserid,types)");
                            strSql.Append(" values(");
                            // The voucher column holds the remainder computed before the charge,
                            // with a leading minus: '-60' in the example.
                            strSql.Append("'-" + System.Math.Abs(remain) + "', ");
                            strSql.Append("" + un.userid + ", ");
                            strSql.Append("" + u.userid + ", ");
                            strSql.Append("'" + (un.company ?? "").Replace("'", "''") + "', ");
                            strSql.Append("'号码" + "扣费" + "', ");
                            strSql.Append("'" + "0" + "', ");
                            strSql.Append("'" + "0" + "', ");
                            strSql.Append("'" + "下载扣费" + "', ");
                            // Recomputed after the increment, so this is the balance left after
                            // the charge: 100 - 90 = 10.
                            strSql.Append("" + (sp.zmobile_point - sp.zmobile_usedpoint) + ", ");
                            strSql.Append("" + u.userid + ", ");
                            strSql.Append("" + 3 + ") ");
                            DbHelperSQL.ExecuteSql(strSql.ToString());

                            strSql = new StringBuilder();
                            strSql.Append("update tbl_zmobiledata_relation ");
                            // Raising downmark makes the next request from this user take the free
                            // branch at the downmark check.
                            strSql.Append("set downmark=downmark+1 ");
                            strSql.Append("where userid=" + u.userid + " ");
                            strSql.Append("and groupid=" + model.id + " ");
                            DbHelperSQL.ExecuteSql(strSql.ToString());

                            downflag = true;
                        }
                    }
                }
            }
            if (downflag)
            {
                string filename = model.zmname;
                string fullname = model.filepath;
                // filepath is read as a path on the server; the download name sent to the client
                // comes from zmname instead.
                FileInfo info = new System.IO.FileInfo(fullname);
                Response.Clear();
                Response.ClearContent();
                Response.ClearHeaders();
                Response.AddHeader("Content-Disposition", "attachment;filename=" + filename);
                // The Content-Length header is taken from the file on disk. FileInfo.Length throws
                // if the file at filepath does not exist.
                Response.AddHeader("Content-Length", info.Length.ToString());
                Response.AddHeader("Content-Transfer-Encoding", "binary");
                Response.ContentType = "application/octet-stream";
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                // Response.End after the flush stops further page processing, so no page markup
                // follows the file bytes.
                Response.WriteFile(info.FullName);
                Response.Flush();
                Response.End();
            }

        }

    }
    /// <summary>
    /// Plain accessors with no checks. year starts as null, the other strings start empty,
    /// PageIndex starts at 1 and RecordCount at 0.
    /// </summary>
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

}
