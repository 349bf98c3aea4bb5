using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
//using DBUtility; (unused; a library not to be had)
using Model;
using BLL;
//using BLL.Common; (unused; not in this program)
public class ex_scstudentsignadd : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    Model.user _user;
    Model.user _userinfo;
    string _companyAddr;

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        
    }
    
    new protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
        
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {
          if (!IsPostBack)
        {
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {

                Server.Transfer(("../session.aspx"));
                Response.End();
            }
            //这是为了防止SQL注入和要转成HTML的特殊字符
            DataSecurity.ProcessRequest();
            u = (Model.user)userInfo;
            if (!(u.issub==1))
            {
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限"); 
                str.AppendFormat("location.href='{0}'","../Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && (action.Equals("add")))
            {
                add();
            }
        }
    }

    #region .添加操作.

    private void add()
    {
        Model.TblExScstudentsign model = new Model.TblExScstudentsign();

        model.sttype = Request["sttype"];
        model.stname = Request["stname"];
        model.styears = Request["styears"];
        model.stnos = Request["stnos"];
        model.stteacher = Request["stteacher"];
        model.stchats = Request["stchats"];
        model.stallmoneys = Request["stallmoneys"];
        model.stunits = Request["stunits"];
        model.stclass = Request["stclass"];
        model.stremains = Request["stremains"];
        model.stschools = Request["stschools"];
        model.stsigntime = Request["stsigntime"];
        model.descs = Request["descs"];
        model.userid = u.userid;


        BLL.TblExScstudentsignBLL bll = new BLL.TblExScstudentsignBLL();

        if (bll.Add(model) > 0)
        {
            Model.Log log = new Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加签单明细报表成功--";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加签单明细报表成功');location.href='scstudentsign.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加签单明细报表失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加签单明细报表失败');location.href='scstudentsign.aspx';</script>");
            Response.End();
        }
    }

    #endregion


    new public user u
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
    new public user userinfo
    {
        get
        {
            return _userinfo;
        }
        set
        {
            _userinfo = value;
        }
    }
    new public string companyAddr
    {
        get
        {
            return _companyAddr;
        }
        set
        {
            _companyAddr = value;
        }
    }
    public string IsSms
    {
        get;
        set;
    }
    public string IsMms
    {
        get;
        set;
    }
    public string IsVms
    {
        get;
        set;
    }
}
namespace ASP
{
    using System;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    using Common;
    //using DBUtility; (unused; a library not to be had)
    using Model;
    using BLL;

    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class exschool_scstudentsignadd_aspx : global::ex_scstudentsignadd, System.Web.IHttpHandler
    {

        private static bool __initialized;

        private static object __stringResource;

        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public exschool_scstudentsignadd_aspx()
        {
            this.AppRelativeVirtualPath = "~/exschool/scstudentsignadd.aspx";
            if ((global::ASP.exschool_scstudentsignadd_aspx.__initialized == false))
            {
                global::ASP.exschool_scstudentsignadd_aspx.__stringResource = this.ReadStringResource();
                object[] dependencies = new object[2];
                dependencies[0] = "~/exschool/scstudentsignadd.aspx";
                dependencies[1] = "~/exschool/scstudentsignadd.aspx.cs";
                global::ASP.exschool_scstudentsignadd_aspx.__fileDependencies = this.GetWrappedFileDependencies(System.Array.ConvertAll(dependencies, System.Convert.ToString));
                global::ASP.exschool_scstudentsignadd_aspx.__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(exschool_scstudentsignadd_aspx __ctrl)
        {
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"﻿

<!DOCTYPE html>

<html xmlns=""http://www.w3.org/1999/xhtml"">
<head runat=""server"">
    <title></title>
    <script type=""text/javascript"" src=""../assets/js/jquery-1.8.3.min.js""></script>
     <script type=""text/javascript"" src=""../assets/js/utils.js""></script>
    <script type=""text/javascript"">
        $.ajaxSetup({ cache: false });
        function isFirefox() {
            var explorer = window.navigator.userAgent.toLowerCase();
            if (explorer.indexOf(""firefox"") >= 0) {
                return true;
            } else {
                return false;
            }
        }

    var myvar = ""none"";
    var mytit = """";

    function mytpbt_Click() {
        var varid = ""divedit"";
        var varrs;
        var varDivid;
        var evt = getEvent(); //window.event || argments.callee.caller.arguments[0];
        var varclass = ""item1"" + mytit;
        if (varrs == varDivid) {
            if (myvar == ""none"") {
                myvar = ""block"";
                mytit = ""a"";
            }
            else {
                myvar = ""none"";
                mytit = """";
            }

            var tmp = document.getElementById(varid);
            if (""block"".indexOf(myvar) != -1) {
                tmp.style.display = """";
                tmp.style.height = """";
            }
            else {
                tmp.style.display = ""none"";
                tmp.style.height = """";
            }
        }
        else {
            myvar = ""none"";
            mytit = """";

            var tmp = document.getElementById(varDivid);
            if (""block"".indexOf(tmp.style.display) != -1) {
                tmp.style.display = ""none"";
            }
        }

        //增加图表
        if (myvar == ""block"") {
           
        }

    }

    function getEvent() {
        //同时兼容ie和ff的写法
        if (document.all) return window.event;
        func = getEvent.caller;
        while (func != null) {
            var arg0 = func.arguments[0];
            if (arg0) {
                if ((arg0.constructor == Event || arg0.constructor == MouseEvent)
            || (typeof (arg0) == ""object"" && arg0.preventDefault && arg0.stopPropagation)) {
                    return arg0;
                }
            }
            func = func.caller;
        }
        return null;
    }



</script>
    
       
 
  
    <link href=""../assets/css/ace.min.css"" rel=""stylesheet"" />
     <link href=""../assets/css/bootstrap-datetimepicker.css"" rel=""stylesheet"" />
         <script src=""../assets/js/date-time/bootstrap-datepicker.min.js""></script>
 
    <link href=""../assets/css/MyWdatePicker.css"" rel=""stylesheet""/>
    <script src=""../weekhours/WebCalendar.js"" type=""text/javascript""></script>
    <link rel=""stylesheet"" type=""text/css"" href=""../css/Css.css"" />
    <link rel=""stylesheet"" type=""text/css"" href=""../exprint/CSS/skins/default.css"" />
</head>
<body>

    <div class=""breadcrumbs"" id=""breadcrumbs"">
        <script type=""text/javascript"">
            try { ace.settings.check('breadcrumbs', 'fixed') } catch (e) {}
        </script>

        <ul class=""breadcrumb"">
            <li>
                <i class=""icon-desktop home-icon""></i>
                <a href=""/desktop.aspx"" target=""_self""></a>
            </li>

             <li>
              <i class=""icon-lightbulb""></i>
                           课程报名
            </li>
        <li>
          课程报名明细表
            </li>
        </ul>
        <!-- .breadcrumb -->

        
    </div>

    <div class=""page-container"">
     <div class=""container-fluid"">
        <!--/row-->
        <div class=""row-fluid"">
            <div class=""span12"">
                <div class=""control-group"" style=""margin-top: 10px;"">
                   <label class=""control-label"">
                        学生类型
                    </label>
                     <label class=""control-label"">
                        学生姓名
                    </label>
                    <label class=""control-label"">
                        年级
                    </label>
                    <label class=""control-label"">
                        学号
                    </label>
                    <label class=""control-label"">
                        主讲老师
                    </label>
                     <label class=""control-label"">
                        班主任支持老师
                    </label>
                </div>
                 <div class=""control-group"">
                    <label class=""control-label"">
                        科目
                    </label>
                     <label class=""control-label"">
                        课时费
                    </label>
                    <label class=""control-label"">
                        课时数
                    </label>
                </div>
                 <div class=""control-group"">
          
                        <label class=""control-label"">
                        班级总课时
                    </label>
                     <label class=""control-label"">
                        目前剩余课时  
                    </label>
                </div>
               
                 <div class=""control-group"">
                      <label class=""control-label"">
                        上课时间
                    </label>
                    <label class=""control-label"">
                        原校
                    </label>
                    
                </div>
                       <div class=""control-group"">
                    <label class=""control-label"">
                        备注
                    </label>
                          </div>
            </div>
        </div>
    </div>
    </div>
</body>
</html>
"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::ASP.exschool_scstudentsignadd_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.exschool_scstudentsignadd_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1236230536;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP
{
    using System;
    using System.Web;

    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Text;
    using Common;
    //using DBUtility; (unused; a library not to be had)
    using Model;
    using BLL;
    //using BLL.Common; (unused; not in this program)

    internal class FastObjectFactory_app_web_scstudentsignadd_aspx_cd0bee17
    {

        private FastObjectFactory_app_web_scstudentsignadd_aspx_cd0bee17()
        {
        }

        private static object Create_ASP_exschool_scstudentsignadd_aspx()
        {
            return new global::ASP.exschool_scstudentsignadd_aspx();
        }
    }
}
