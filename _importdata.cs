/*
 * Handles a logged-in user's request for stored phone lists: it can render every file resource as
 * HTML option tags, and on action=imp it sends one record's phones to the parent window as a
 * script call. Page_Load checks that Session["userinfo"] is set, runs the request filter, stores
 * the user, then calls impdata when asked. impdata loads the record named by the "id" parameter
 * and hands its script to WriteJs, which writes it and ends the response.
 */
using System;
using System.Data;
using System.IO;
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

    /// <summary>
    /// Implementing IRequiresSessionState makes Session available to Page_Load.
    /// </summary>
    public class _importdata : Base, System.Web.SessionState.IRequiresSessionState
    {
        #region properties
        //người đăng nhập vào
        public user u;
		
		protected HtmlForm clientForm;

		public string taskName = "";
		public string startTime = "";
		public string msgcontent = "";
		public string action = "";

        #endregion
        #region Property Members

		private int recordCount = 0;

		private int pageIndex = 1;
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
		#endregion Property Members


		#region Profile Fields
	/// <summary>Profile 属性。</summary> 
	protected System.Web.Profile.DefaultProfile Profile {
		get {
			return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
		}
	}
		#endregion
		#region Application Fields
	/// <summary>ApplicationInstance 属性。</summary> 
	protected global::ASP.global_asax ApplicationInstance {
		get {
			return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
		}
	}
		#endregion
		#region enterprise logic
        protected void Page_Load(object sender, EventArgs e)
        {
            //验证用户是否登录
            object userinfo = this.Session["userinfo"];
            if (userinfo == null)
            {
                // In classic ASP.NET, Server.Transfer does not return here, so the cast below only
                // runs with a user in session.
                Server.Transfer("session.aspx");
                Response.End();
            }
            //过滤页面信息			
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            
                string urlRefer = Request["id"];
                if (string.IsNullOrEmpty(urlRefer))
                {
                    urlRefer = "";
                }

                string action = Request["action"];
                if (string.IsNullOrEmpty(action))
                {
                    action = "";
                }

                // Only the exact lowercase value "imp" starts an import; any other value lets the
                // page render normally.
                if (action.Equals("imp"))
                {
                    impdata();
                }       

        }
		//return to windown html client
		protected void WriteJs(string jsContent)
		{
			StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' type='text/javascript'>");
            // AppendFormat reads braces as format placeholders, which is why impdata doubles every
            // brace in the data it passes in.
            sb.AppendFormat(jsContent);
            sb.Append("</script>");
            Response.Write(sb.ToString());
            // Ending the response leaves the script as the only output sent to the client.
            Response.End();
		}
		#endregion

        //read stream and to format
        private string ReadStreamPhones(Stream stream)
        {
            StreamReader sr = new StreamReader(stream);
            //1313423,156256,235262
            string importData = sr.ReadToEnd().Replace("\r\n", ",");
            sr.Close();
          
                 return importData;
        }

		public string getGroup()
		{
			BLL.FileResourceBLL fr=new BLL.FileResourceBLL();
			DataSet ds=fr.GetList("1=1");
			string opt="";
			// A table with zero rows gives an empty string; the placeholder option appears only
			// when no DataSet or table comes back.
			if(ds!=null && ds.Tables.Count>0 )
			{
			    foreach (System.Data.DataRow r in ds.Tables[0].Rows )
			    {
			    	opt+="<option value=\"" + HttpUtility.HtmlAttributeEncode(r["id"].ToString()) + "\">"+	HttpUtility.HtmlEncode(r["filename"].ToString())	 + "</option>";	
			    }
			}
			else
			 opt+="<option value='0'>暂无数据</option>";

			return opt;
		}

        #region 导入号码

        public void impdata()
        {
            try
            {
                string id = Request["id"];

                if (string.IsNullOrEmpty(id))
                {
                    // A missing id becomes 0, and a non-numeric id makes int.Parse throw, which
                    // goes to the catch below.
                    id = "0";
                }

                FileResource fr=new FileResourceBLL().GetModel(int.Parse(id));

                // If no record comes back, fr is null and this line throws into the catch.
                string importData = fr.phones;

                int phoneLenth = importData.Split(",".ToCharArray()).Length;
                // JavaScriptStringEncode escapes quotes and line breaks for the single-quoted
                // literal, e.g. "a{b}" is passed as "a{{b}}".
                WriteJs("parent.setPhone('" + HttpUtility.JavaScriptStringEncode(importData).Replace("{", "{{").Replace("}", "}}") + "');");
            }
            catch (Exception ex)
            {
                // Logs the message, the source and the full exception text as three separate
                // entries, then shows the user an alert.
                LogsHelper.Error("importdata {0} # ", ex.Message);
                LogsHelper.Error("importdata {0} # ", ex.Source);
                LogsHelper.Error("importdata {0} # ", ex.ToString());
                WriteJs("alert('导入号码失败','');");
            }
        }

        #endregion

    }
