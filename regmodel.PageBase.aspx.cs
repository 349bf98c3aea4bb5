/*
 * On first load, the page checks that a user is logged in and holds right 10, and otherwise
 * redirects to a logout or no-permission page. With an id in the query string, it loads that
 * record through the reginfo business layer. It then copies the record's fields one by one into
 * the protected reginfo field. Without an id, a user who also holds rights 2 and 415 and whose
 * session iscreateuser is "1" or "2" gets eleven feature flags set to 0 on a fresh model.
 * Postbacks skip all of this.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using System.Data.SqlClient;
using System.Net.Mail;

public partial class _regmodel : PageBase
{
    /// <summary>
    /// A new model is built on every request, so on postbacks, when no record matches, or when no
    /// flags are set, it keeps the defaults from its constructor.
    /// </summary>
    protected Galtavo.Model.reginfo reginfo = new Galtavo.Model.reginfo();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first, non-postback request fills the model; a postback leaves it exactly as
        // constructed.
        if (!IsPostBack)
        {
            // A missing userid in the session is treated as not logged in.
            if (Session["userid"] != null)
            {
                // Right 10 gates the whole page, and both the edit and the create branches sit
                // inside it.
                if (Galtavobase.UserRightListBase.CheckRight(Convert.ToInt32(Session["userid"]), 10) == true)
                {
                    if (Request.QueryString["id"] != null)
                    {
                        // The id chooses which stored record is shown for editing.
                        int id = Convert.ToInt32(Request.QueryString["id"]);                        
                        Galtavo.Model.reginfo reginfoModel = Galtavo.BLL.reginfoBLL.GetModel(id);
                        // If no record exists for the id, nothing is copied and no message is
                        // shown, so the page sees the default model.
                        if (reginfoModel != null)
                        {
                            // Values are assigned property by property into the existing field
                            // instead of replacing its reference. A property added to the model
                            // therefore appears on the page only if it is also copied here.
                            reginfo.regvalicode = reginfoModel.regvalicode;
                            reginfo.sendusedmsg = reginfoModel.sendusedmsg;
                            reginfo.sendregsmsg = reginfoModel.sendregsmsg;
                            reginfo.isopen = reginfoModel.isopen;
                            reginfo.usephone = reginfoModel.usephone;
                            reginfo.usertype = reginfoModel.usertype;
                            reginfo.parentuserid = reginfoModel.parentuserid;
                            reginfo.manageruserid = reginfoModel.manageruserid; 
                            reginfo.businessuserid = reginfoModel.businessuserid;
                            reginfo.financialuserid = reginfoModel.financialuserid;
                            reginfo.serviceuserid = reginfoModel.serviceuserid;
                            reginfo.regmsg = reginfoModel.regmsg;
                            reginfo.payinfo = reginfoModel.payinfo;
                            reginfo.point = reginfoModel.point;
                            reginfo.price = reginfoModel.price;
                            reginfo.deduct = reginfoModel.deduct;
                            reginfo.deductstart = reginfoModel.deductstart;
                            reginfo.iscollectwhite = reginfoModel.iscollectwhite;
                            reginfo.isusewhite = reginfoModel.isusewhite;
                            reginfo.issub = reginfoModel.issub;
                            reginfo.ismms = reginfoModel.ismms;
                            reginfo.isdownload = reginfoModel.isdownload;
                            reginfo.isstatus = reginfoModel.isstatus;
                            reginfo.charge = reginfoModel.charge;
                            reginfo.isrestore = reginfoModel.isrestore;
                            reginfo.isresend = reginfoModel.isresend;
                            reginfo.islongsms = reginfoModel.islongsms;
                            reginfo.iscall = reginfoModel.iscall;
                            reginfo.isaudit = reginfoModel.isaudit;
                            reginfo.isshowinterface = reginfoModel.isshowinterface;
                            reginfo.smslong = reginfoModel.smslong;
                            reginfo.conntectsign = reginfoModel.conntectsign;
                            reginfo.isbtnfilter = reginfoModel.isbtnfilter;
                            reginfo.isbtnsecfilter = reginfoModel.isbtnsecfilter;
                            reginfo.isbtnsame = reginfoModel.isbtnsame;
                            reginfo.isqueryphone = reginfoModel.isqueryphone;
                            reginfo.isqueryvoucher = reginfoModel.isqueryvoucher;
                            reginfo.isfileresource = reginfoModel.isfileresource;
                            reginfo.isresource = reginfoModel.isresource;
                            reginfo.isordersms = reginfoModel.isordersms;
                            reginfo.isrepeat = reginfoModel.isrepeat;
                            reginfo.subpackage = reginfoModel.subpackage;
                            reginfo.auditnum = reginfoModel.auditnum;
                            reginfo.isaccumulate = reginfoModel.isaccumulate;
                            reginfo.accumulate = reginfoModel.accumulate;
                            reginfo.earlywarning = reginfoModel.earlywarning;
                            reginfo.lateearling = reginfoModel.lateearling;
                            reginfo.sendForceSign = reginfoModel.sendForceSign;
                            reginfo.previoustime = reginfoModel.previoustime;
                            reginfo.forceSign = reginfoModel.forceSign;
                            reginfo.mobilemaxsend = reginfoModel.mobilemaxsend;
                            reginfo.interfaceGroupId = reginfoModel.interfaceGroupId;
                            reginfo.interfaceMMSGroupId = reginfoModel.interfaceMMSGroupId;                        }
                    }
                    else
                    {
                        // Without an id the page is preparing a new entry, and that path needs
                        // right 2 in addition to right 10.
                        if (Galtavobase.UserRightListBase.CheckRight(Convert.ToInt32(Session["userid"]), 2) == true)
                        {
                            // Right 415 is a further requirement; failing it leaves the model at
                            // its defaults without any redirect.
                            if (true == Galtavobase.UserRightListBase.CheckRight(Convert.ToInt32(Session["userid"]), 415))
                            {
                                // Only session values "1" and "2" lead to the flags being set; any
                                // other value leaves the constructor defaults in place.
                                if ((Session["iscreateuser"].ToString() == "1") || (Session["iscreateuser"].ToString() == "2"))
                                {
                                    // Eleven feature flags, from isrestore through isrepeat, are
                                    // set to 0, so a new entry created by such a user starts with
                                    // these features switched off.
                                    reginfo.isrestore = 0;
                                    reginfo.isshowinterface = 0;
                                    reginfo.isbtnfilter = 0;
                                    reginfo.isbtnsecfilter = 0;
                                    reginfo.isbtnsame = 0;
                                    reginfo.isqueryphone = 0;
                                    reginfo.isqueryvoucher = 0;
                                    reginfo.isfileresource = 0;
                                    reginfo.isresource = 0;
                                    reginfo.isordersms = 0;
                                    reginfo.isrepeat = 0;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A user without right 10 is sent away before any record is loaded.
                    Response.Redirect("Defaultnopower.aspx");
                    Response.End();
                }
            }
            else
            {
                // An unauthenticated visitor goes to logout.aspx, so nothing below the session
                // check runs for them.
                Response.Redirect("logout.aspx");
                Response.End();
            }
        }
    }
}
