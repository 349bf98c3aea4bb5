/*
 * Lists course subject records in pages of 50 and handles single and bulk deletion, for a
 * signed-in user taken from the session. Page_Load runs only on the first request. It checks the
 * session user and, for a delete action, also the user's issub flag. It then runs the requested
 * delete, which writes an alert script and ends the response, or otherwise builds the table rows
 * with getList. getList reads the filters from the request, queries one page, and fills pageStr
 * with pager markup that carries the same filters on to the next page.
 */
using System;
using System.Collections;
using System.Text;
using Common;
using System.Collections.Generic;
using Model;
using BLL;
using System.Web;

    /// <summary>
    /// IRequiresSessionState gives this handler read and write access to Session, which the login
    /// check and the delete methods rely on.
    /// </summary>
    public class _scsubjectinfos : Base, System.Web.SessionState.IRequiresSessionState
    {
		public user u;
		
		/// <summary>
		/// The same 50 is passed to both the data query and the pager, so the rows shown and the
		/// page links stay in step.
		/// </summary>
		private int pageSize = 50;
        private int pageIndex = 1;
		private int recordCount;		
		private IDictionary map = new Dictionary<string, string>();
		private string _pageStr = "";
		
		private int _id;
		private string _stsubjno;
		private string _stsubject;
		private string _descs;
		private int _userid;
		private DateTime _createtime;

		protected void Page_Load(object sender, EventArgs e)
        {	
			// On a postback nothing here runs, so the list and the checks are not redone.
			if(!IsPostBack)
			{
				object obj =Session["userinfo"]; 
			    if(obj ==null)
			    { 
			        Server.Transfer("../session.aspx"); 
			        Response.End(); 
			    } 
		        Common.DataSecurity.ProcessRequest();
				// The user is cast here and kept in the field u, which both delete methods later
				// read for the log entry.
				u=(user)this.Session["userinfo"];
				if(u==null)
				{
					StringBuilder builder = new StringBuilder();
					builder.Append("<script language='javascript' defer>");
					builder.AppendFormat("alert('{0}');", "无访问权限");
					builder.AppendFormat("location.href='{0}'","../Default.aspx");
					builder.Append("</script>");
					Response.Write(builder.ToString());
					Response.End();
				}
				// A missing action becomes an empty string, so the Equals calls below cannot hit
				// null.
				string action = Request["action"];
				if (string.IsNullOrEmpty(action))
				{
					action = "";
				}
				// Deleting is for the same accounts (issub 1) as the add and edit pages.
				if ((action.Equals("del") || action.Equals("delschecks")) && u.issub != 1)
				{
					StringBuilder builder = new StringBuilder();
					builder.Append("<script language='javascript' defer>");
					builder.AppendFormat("alert('{0}');", "无访问权限");
					builder.AppendFormat("location.href='{0}'","../Default.aspx");
					builder.Append("</script>");
					Response.Write(builder.ToString());
					Response.End();
				}
				// Both delete methods end with Response.End, which stops the request. The
				// ViewState assignment below is therefore reached only when no delete was asked
				// for.
				if (action.Equals("del"))
				{
					deleteDatas(Request["id"]);
				}
				else if(action.Equals("delschecks"))
				{
					delschecksDatas(Request["checkarrays"]);
				}
				this.ViewState["datasList"]=getList(); 
			}	
		}
		public string getList()
	    {
			StringBuilder sb = new StringBuilder();	
            StringBuilder whereStr = new StringBuilder();	
			// Starting with the always-true " 1=1 " lets every optional filter be appended as "
			// and ...".
			whereStr.Append(" 1=1 ");
			sb.Append("");
			
			// The subject-number filter is read from the "sttype" request key, or from the
			// "stsubjno" key that the pager links carry.
			stsubjno = Request["sttype"] ?? Request["stsubjno"];
			if(!string.IsNullOrEmpty(stsubjno))
			{
				// Single quotes are doubled, so a value such as O'Neil becomes like '%O''Neil%'.
				whereStr.Append(" and stsubjno like '%").Append(stsubjno.Replace("'", "''")).Append("%' ");
			}
			stsubject = Request["stsubject"];
			if(!string.IsNullOrEmpty(stsubject))
			{
				whereStr.Append(" and stsubject like '%").Append(stsubject.Replace("'", "''")).Append("%' ");
			}
			
			int recordCount1;
			string fieldList = "*";
			string orderFields = "order by id desc";
			BLL.TblExScsubjectinfosBLL bllt=new BLL.TblExScsubjectinfosBLL();
			// A missing or non-numeric page parameter falls back to page 1.
			PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
			// recordCount1 receives the total number of matching rows, not just those on this
			// page, so the pager can count pages.
			List<Model.TblExScsubjectinfos> list=bllt.GetPageList(pageSize,PageIndex,whereStr.ToString(),fieldList,out recordCount1,orderFields);
			if (list!=null&& list.Count>0)
			{
				foreach(Model.TblExScsubjectinfos m in list )
				{
					sb.Append("<TR>");
					// The checkbox value is the numeric id, which delschecksDatas later receives
					// joined by commas. The text cells are HTML-encoded.
					sb.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='").Append(m.id).Append("' />").Append(HttpUtility.HtmlEncode(m.stsubjno)).Append("</td>");
					sb.Append("<td>").Append(HttpUtility.HtmlEncode(m.stsubject)).Append("</td>");					
					sb.Append("<td>");
					sb.Append("<a href='#' onclick='deletes(").Append(m.id).Append(")'>删除</a> ");
					sb.Append("| <a href='scsubjectinfosedit.aspx?id=").Append(m.id).Append("'>编辑</a>  ");	
					sb.Append("</td>");
					sb.Append("</TR>");
				}
			}
			else
			{
				// When there are no rows, a single spanning row shows the empty-list message.
				sb.Append("<TR><td colspan='16' style='padding-left:5px;'>暂无课程信息</td></TR>");
			}
			RecordCount = recordCount1;
			int pageNumber = Common.DataConverter.StrToInt((object)Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
            // The filter is forwarded under the stsubjno key, which is why getList also reads that
            // key.
            string queryCondition = "stsubjno="+HttpUtility.UrlEncode(stsubjno)+"&stsubject="+HttpUtility.UrlEncode(stsubject)+"";
			pageStr = Common.MyPage.PageShow(pageSize, RecordCount, pageNumber, PageIndex, queryCondition, "", "", "个课程信息");			
	        return sb.ToString();
	    }

		public void deleteDatas(string id)
	    {			
			TblExScsubjectinfos model = new TblExScsubjectinfos();
			// The id is read straight from the request rather than from the parameter. int.Parse
			// throws if it is missing or not a number.
			int pId = int.Parse(Request["id"]);
			BLL.TblExScsubjectinfosBLL bllt=new BLL.TblExScsubjectinfosBLL();
			int count = bllt.Delete(pId);
			if (count > 0)
			{
				// This writes the same user object back to the session.
				this.Session["userinfo"] = u;
				Model.Log log = new Model.Log();
				log.ip = Common.Utils.GetIp();
				log.content = u.realname+"删除课程信息"+pId+"信息成功";
				log.userid = u.userid;
				new BLL.LogBLL().Add(log);
				Response.Write("<script type='text/javascript'>alert('删除课程信息成功');location.href='scsubjectinfos.aspx';</script>");
               Response.End();
			}
			else
			{
				Model.Log log = new Model.Log();
				log.ip = Common.Utils.GetIp();
				log.content = u.realname+"删除课程信息"+pId+"信息失败";
				log.userid = u.userid;
				new BLL.LogBLL().Add(log);
				Response.Write("<script type='text/javascript'>alert('删除课程信息失败');location.href='scsubjectinfos.aspx';</script>");
               Response.End();
			}
				
	    }
		
		
        public void delschecksDatas(string checkarrays)
	    {		
			List<string> ids = new List<string>();
			if (!string.IsNullOrEmpty(checkarrays))
			{
				foreach (string item in checkarrays.Split(','))
				{
					int checkId;
					// Items that do not parse are dropped. For example, "3, x ,5" keeps 3 and 5
					// and gives "id in (3,5)", so only parsed integers reach the SQL text.
					if (int.TryParse(item.Trim(), out checkId))
					{
						ids.Add(checkId.ToString());
					}
				}
			}
			// When no id is valid, the statement is not run at all and -1 forces the failure
			// branch.
			int count = ids.Count > 0 ? Common.DbHelperSQL.ExecuteSql("delete from tbl_ex_scsubjectinfos where id in (" + string.Join(",", ids.ToArray()) + ")") : -1;	    
			// Zero affected rows still counts as success. Only the -1 from an empty id list
			// reports failure.
			if(count>=0)
			{
				this.Session["userinfo"] = u;
				Model.Log log = new Model.Log();
				log.ip = Common.Utils.GetIp();
				// The log records the raw checkarrays text, including any items that were dropped.
				log.content = u.realname+"删除课程信息"+checkarrays+"信息成功";
				log.userid = u.userid;
				new BLL.LogBLL().Add(log);
				Response.Write("<script type='text/javascript'>alert('删除课程信息成功');location.href='scsubjectinfos.aspx';</script>");
                Response.End();
			}
			else
			{
				Model.Log log = new Model.Log();
				log.ip = Common.Utils.GetIp();
				log.content = u.realname+"删除课程信息"+checkarrays+"信息失败";
				log.userid = u.userid;
				new BLL.LogBLL().Add(log);
				Response.Write("<script type='text/javascript'>alert('删除课程信息失败');location.href='scsubjectinfos.aspx';</script>");
                Response.End();
			}
	    }
		public int PageIndex
        {
            get
            {
                return this.pageIndex;
            }
            set
            {
                this.pageIndex = value;
            }
        }

   
        public int RecordCount
        {
            get
            {
                return this.recordCount;
            }
            set
            {
                this.recordCount = value;
            }
        }
		/// <summary>
		/// This holds the pager HTML that getList builds after each query.
		/// </summary>
		public string pageStr
        {
         get
            {
                return this._pageStr;
            }
            set
            {
                this._pageStr = value;
            }
        }
        
        public IDictionary ParmMap
        {
            get
            {
                return map;
            } set
            {
                map = value;
            }
        }
		
		public int id
        {
            set
            {
                this._id = value;
            }
            get
            {
                return _id;
            }
        }
        /// <summary>
        /// getList sets this from the request, and it keeps the filter value used for the pager
        /// links.
        /// </summary>
        public string stsubjno
        {
            set
            {
                this._stsubjno = value;
            }
            get
            {
                return _stsubjno;
            }
        }
        public string stsubject
        {
            set
            {
                this._stsubject = value;
            }
            get
            {
                return _stsubject;
            }
        }
        public string descs
        {
            set
            {
                this._descs = value;
            }
            get
            {
                return _descs;
            }
        }
        public int userid
        {
            set
            {
                this._userid = value;
            }
            get
            {
                return _userid;
            }
        }
        public DateTime createtime
        {
            set
            {
                this._createtime = value;
            }
            get
            {
                return _createtime;
            }
        }
    }
