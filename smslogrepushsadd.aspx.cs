/*
 * Validates a page request and, for action=add, inserts a TblSmsLogRepush record built from
 * request fields. Work happens only on a first (non-postback) load, after a session user is found
 * and checkright passes. For action=adconfigsegsorts it fills the page's default start and end
 * times instead. The add path writes an audit log entry whether or not the insert succeeded, then
 * answers with a script that alerts and redirects to smslogrepushs.aspx. The session user stored
 * in u is shared state that add reads, so it must be set first.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Caching;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.SessionState;

    public class _smslogrepushsadd : Common.Base, System.Web.SessionState.IRequiresSessionState {

        /// <summary>
        /// Backing field for u, assigned in Page_Load from Session["userinfo"]; add reads userid
        /// and realname from it.
        /// </summary>
        Model.user _user;
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        protected void Page_Load(object sender, System.EventArgs e) {
            
             // Postbacks skip all of this, so the add and defaulting actions only run on plain
             // requests.
             if (!IsPostBack) {
                 object o = Session["userinfo"];
                 if(o == null){
                    // Server.Transfer ends this page's execution, so the code below runs only when
                    // a session user exists.
                    Server.Transfer("session.aspx");
                    Response.End();
                 }
                 //判断是否有访问权限
                 if (!checkright(60115))
                 {
                     // On a failed check the script alerts and redirects to Default.aspx, and
                     // Response.End stops the action handling below.
                     StringBuilder sb = new StringBuilder();
                     sb.Append("<script language='javascript' defer>");
                     sb.AppendFormat("alert('{0}');", "无访问权限");
                     sb.AppendFormat("location.href='{0}'", "Default.aspx");
                     sb.Append("</script>");
                     Response.Write(sb.ToString());
                     Response.End();
                 }

                 // Set before dispatching, because add dereferences u.
                 this.u = ((Model.user)o);

                 string action = Request["action"];

                 // add always ends the response itself; the return only matters if it did not.
                 if (!string.IsNullOrEmpty(action) && action.Equals("add"))
                 {
                     add();
                     return;
                 }

                 if (!string.IsNullOrEmpty(action) && action == "adconfigsegsorts")
                 {
                     // Only the page properties are set here; nothing is saved on this path.
                     AddTimeSt = Common.CommonsHelper.GetDateFormatStr("yyyy-MM-dd 00:00:00");
                     AddTimeEt = Common.CommonsHelper.GetDateFormatStr("yyyy-MM-dd 23:59:59");
                     return;
                 }
             }
        }
        public Model.user u {
            get {
                return _user;
            }
            set {
                _user = value;
            }
        }

        public void add()
        {
            Model.TblSmsLogRepush model = new Model.TblSmsLogRepush();
            if (!string.IsNullOrEmpty(Request["InterfaceID"]))
            {
                // int.Parse throws FormatException on a non-numeric value, so only empty or
                // numeric input reaches the insert.
                model.InterfaceID = int.Parse(Request["InterfaceID"]);
            }
            else
            {
                // -1 marks a field that was left blank; UserID and TaskID follow the same rule.
                model.InterfaceID = -1;
            }

            if (!string.IsNullOrEmpty(Request["UserID"]))
            {
                model.UserID = int.Parse(Request["UserID"]);
            }
            else
            {
                model.UserID = -1;
            }

            if (!string.IsNullOrEmpty(Request["TaskID"]))
            {
                model.TaskID = int.Parse(Request["TaskID"]);
            }
            else
            {
                model.TaskID = -1;
            }

            // Times are stored as the raw request strings, unvalidated, and may be null.
            model.AddTimeSt = Request["AddTimeSt"];
            model.AddTimeEt = Request["AddTimeEt"];
            model.CreateUserID= u.userid;

            int id = -1;
            // This reads the page's AddTimeSt/AddTimeEt, not the model's; on the action=add path
            // Page_Load assigns neither, so both are null and the insert runs.
            if (string.IsNullOrEmpty(AddTimeSt) || string.IsNullOrEmpty(AddTimeEt))
            {

                BLL.TblSmsLogRepushBLL bll = new BLL.TblSmsLogRepushBLL();
                // The returned id decides success below: any value of 0 or less counts as failure.
                id = bll.Add(model);
            }

            // Builds the audit text as label-value pairs ended by "# ", e.g. InterfaceID 5 with
            // blank UserID gives "接口编号：5# 用户ID：-1# …".
            StringBuilder content = new StringBuilder();
            content.Append("接口编号：").Append(model.InterfaceID).Append("# ");
            content.Append("用户ID：").Append(model.UserID).Append("# ");
            content.Append("任务ID：").Append(model.TaskID).Append("# ");
            content.Append("开始时间：").Append(model.AddTimeSt).Append("# ");
            content.Append("结束时间：").Append(model.AddTimeEt).Append("# ");

            // Both branches log with the client IP and the acting user, then alert and redirect to
            // smslogrepushs.aspx; only the message wording differs.
            if (id > 0)
            {
                //添加log
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.realname + "添加从推" + content + "信息成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                Response.Write("<script type='text/javascript'>alert('添加手动重推状态成功');location.href='smslogrepushs.aspx';</script>");
                Response.End();

            }
            else
            {

                //添加log
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.realname + "添加从推" + content + "信息失败";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                Response.Write("<script type='text/javascript'>alert('添加信息错误');location.href='smslogrepushs.aspx';</script>");
                Response.End();
            }           
        }

        /// <summary>
        /// jsContent is passed to AppendFormat as the format string, so braces in it are read as
        /// placeholders and a lone "{" throws FormatException.
        /// </summary>
        protected void WriteJs(string jsContent)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' type='text/javascript'>");
            sb.AppendFormat(jsContent);
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
                   

        /// <summary>
        /// These properties mirror the record's fields; within this class only AddTimeSt and
        /// AddTimeEt are ever assigned.
        /// </summary>
        int _id;

        public int id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }

        int _InterfaceID;

        public int InterfaceID {
            get {
                return _InterfaceID;
            }
            set {
                _InterfaceID = value;
            }
        }

        int _UserID;

        public int UserID {
            get {
                return _UserID;
            }
            set {
                _UserID = value;
            }
        }

        int _TaskID;

        public int TaskID {
            get {
                return _TaskID;
            }
            set {
                _TaskID = value;
            }
        }

        string _AddTimeSt;

        public string AddTimeSt {
            get {
                return _AddTimeSt;
            }
            set {
                _AddTimeSt = value;
            }
        }

        string _AddTimeEt;

        public string AddTimeEt {
            get {
                return _AddTimeEt;
            }
            set {
                _AddTimeEt = value;
            }
        }

        int _CreateUserID;

        public int CreateUserID {
            get {
                return _CreateUserID;
            }
            set {
                _CreateUserID = value;
            }
        }

        DateTime _CreateTime;

        public DateTime CreateTime {
            get {
                return _CreateTime;
            }
            set {
                _CreateTime = value;
            }
        }

        int _Isdeals;

        public int Isdeals {
            get {
                return _Isdeals;
            }
            set {
                _Isdeals = value;
            }
        }
    }
