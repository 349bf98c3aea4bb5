/*
 * Lets a signed-in user set their signature text and a personal-signature flag. On the first GET,
 * Page_Load sends visitors with no session user to session.aspx, runs a request check, and calls
 * setConfig when action is config. setConfig passes the posted values to UserBLL, reloads the user
 * into the session on success, logs the outcome and replies with an alert script that reloads
 * userSign.aspx. The paging and status properties only wrap their fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;
using Model;
using BLL;
using System.Web.SessionState;
    public partial class _userSign : Base, IRequiresSessionState
    {   
		/// <summary>
		/// Copy of the session user, set in Page_Load before setConfig reads its userid.
		/// </summary>
		public user u;
        private int recordCount;
        private int _status = 1;
		private int pageIndex = 1;
        private int _usePersonSign;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)          
            {
                object userinfo = Session["userinfo"];
                
                if (userinfo==null)
                {                
                    Server.Transfer("session.aspx");
                    Response.End();
                    
                }
				Common.DataSecurity.ProcessRequest();
				
				 // Set after the session check so that u is filled before setConfig uses it.
				 u = (user)Session["userinfo"];  
                string action = Request["action"];
                if (string.IsNullOrEmpty(action))
                {
                    // Turning null into an empty string lets the Equals call below run without a
                    // null check.
                    action = "";
                }
                if (action.Equals("config"))
                {
                   setConfig();
                }
            }
        }

        public int status
        {
            set
            {
                _status = value;
            }
            get
            {
                return _status;
            }
        }

        public int PageIndex
        {
            set
            {
                pageIndex = value;
            }
            get
            {
                return pageIndex;
            }
        }

        public int RecordCount
        {
            set
            {
                recordCount = value;
            }
            get
            {
                return recordCount;
            }
        }
        public int usePersonSign
        {
            set
            {
                _usePersonSign = value;
            }
            get
            {
                return _usePersonSign;
            }
        }
        public void setConfig()
        {
            // Both form values are required: a missing userSign or a non-integer usePersonSign
            // throws before anything is saved.
            string userSign = Request["userSign"].Trim();
            usePersonSign = int.Parse( Request["usePersonSign"]);
            // Only the signature fields and userid are filled in, so UpdateSign receives this
            // partial model.
            user u1 = new user();
			   u1.userSign=userSign;
               u1.UsePersonSign = usePersonSign;
            u1.userid = u.userid;
            int result = new UserBLL().UpdateSign(u1);
            if(result>0)
            {
                //修改用户信息中的签名
                u = new UserBLL().GetModel(u.userid);
                // Refreshing the session copy lets later requests show the new signature without
                // another lookup.
                Session["userinfo"] = u;

                Model.Log l = new Model.Log();
                l.ip = Common.Utils.GetIp();
                l.content = "设置签名成功";
                l.userid = u.userid;
                new LogBLL().Add(l);
                Response.Write("<script type='text/javascript'>alert('设置成功');location.href='userSign.aspx';</script>");
                // Ending the response keeps the page markup from following the script.
                Response.End();
            }
            else
            {
                Model.Log l = new Model.Log();
                l.ip = Common.Utils.GetIp();
                l.content = "设置签名失败";
                l.userid = u.userid;
                new LogBLL().Add(l);
                Response.Write("<script type='text/javascript'>alert('设置失败');location.href='userSign.aspx';</script>");
                Response.End();
            }
        }

    }
