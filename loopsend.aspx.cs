/*
 * Lets a logged-in user schedule a recurring SMS. Page_Load sends requests without a session user
 * to session.aspx, copies request values into the public fields and, when action is non-empty,
 * calls add. add screens the message with checkKeyword, builds a Cyc record whose send-time text
 * depends on the cycle type, stores it through CycBLL, logs the outcome and answers with an alert
 * script that reloads the page. The fields filled in Page_Load, including u, are shared state: add
 * and checkKeyword both read them, so Page_Load must set u before add runs.
 */
using System;

public class _loopsend :
                Common.Base
,System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    public int isbad;
    public string cyctype = "";
    public string month = "";
    public string week = "";
    public string day = "";
    public string hour = "";
    public string minute = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
    public Model.user u;
    protected void Page_Load(object sender, System.EventArgs e) {
        // Server.Transfer ends the current request, so the reads below run only for a session that
        // holds a user.
        object obj = this.Session["userinfo"];
        if (obj == null) {
            base.Server.Transfer("session.aspx");
            base.Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        // Each field keeps its empty default unless the request carries that key; mobile,
        // starttime and endtime are read later, directly in add.
        if ((base.Request["cyctype"] != null)) {
            this.cyctype = base.Request["cyctype"];
        }
        if ((base.Request["month"] != null)) {
            this.month = base.Request["month"];
        }
        if ((base.Request["week"] != null)) {
            this.week = base.Request["week"];
        }
        if ((base.Request["day"] != null)) {
            this.day = base.Request["day"];
        }
        if ((base.Request["hour"] != null)) {
            this.hour = base.Request["hour"];
        }
        if ((base.Request["minute"] != null)) {
            this.minute = base.Request["minute"];
        }
        if ((base.Request["msgcontent"] != null)) {
            this.msgcontent = base.Request["msgcontent"];
        }
        if ((base.Request["action"] != null)) {
            this.action = base.Request["action"];
        }
        if ((base.Request["sms"] != null)) {
            this.sms = base.Request["sms"];
        }
        // u is set before add runs because add and checkKeyword both build on u.userid.
        this.u = ((Model.user)(this.Session["userinfo"]));
        // A non-empty action marks a form submit; a request without it only renders the page.
        if ((string.IsNullOrEmpty(this.action) == false)) {
            this.@add();
        }
    }
    protected void @add() {
        try {
            Model.Cyc model = new Model.Cyc();
            BLL.CycBLL cycBLL = new BLL.CycBLL();
            // On a keyword hit Response.End throws ThreadAbortException, so the record below is
            // never built or saved.
            string keyword = this.checkKeyword(this.msgcontent);
            if ((string.IsNullOrEmpty(keyword) == false)) {
                base.Response.Write(("<script type=\'text/javascript\'>alert(\'包含屏蔽词：" + (System.Web.HttpUtility.JavaScriptStringEncode(keyword) + "\');location.href=\'loopsend.aspx\';</script>")));
                base.Response.End();
            }
            model.cyctype = this.cyctype;
            // Example: 每年 with month 3, day 5, hour 8, minute 30 gives "3月5天8时30分". 每周 puts week
            // in front with no unit, so week 周一, hour 9, minute 0 gives "周一9时0分". Any other
            // cyctype leaves sendtime unset.
            if ((this.cyctype == "每年")) {
                model.sendtime = (this.month + ("月" + (this.day + ("天" + (this.hour + ("时" + (this.minute + "分")))))));
            }
            else {
                if ((this.cyctype == "每月")) {
                    model.sendtime = (this.day + ("天" + (this.hour + ("时" + (this.minute + "分")))));
                }
                else {
                    if ((this.cyctype == "每周")) {
                        model.sendtime = (this.week + (this.hour + ("时" + (this.minute + "分"))));
                    }
                    else {
                        if ((this.cyctype == "每日")) {
                            model.sendtime = (this.hour + ("时" + (this.minute + "分")));
                        }
                    }
                }
            }
            // Line breaks become commas and underscores, hyphens and spaces are removed, so
            // "138-0000 0000" and "139_1111" on two lines become "13800000000,1391111". With no
            // mobile key, Replace on null throws and the general catch below reports it.
            model.mobile = base.Request["mobile"].Replace("\r\n", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
            model.content = this.msgcontent;
            model.createtime = System.DateTime.Now;
            // An empty start or end time is stored as 1900-1-1 midnight; text DateTime.Parse
            // cannot read throws FormatException, which the general catch reports as an alert.
            if ((string.IsNullOrEmpty(base.Request["starttime"]) == false)) {
                model.starttime = System.DateTime.Parse(base.Request["starttime"]);
            }
            else {
                model.starttime = System.DateTime.Parse("1900-1-1 00:00:00");
            }
            if ((string.IsNullOrEmpty(base.Request["endtime"]) == false)) {
                model.endtime = System.DateTime.Parse(base.Request["endtime"]);
            }
            else {
                model.endtime = System.DateTime.Parse("1900-1-1 00:00:00");
            }
            model.userid = this.u.userid;
            // A result above zero counts as success; both branches record the client IP and user
            // id in a log row before the alert.
            if ((cycBLL.Add(model) > 0)) {
                Model.Log successLog = new Model.Log();
                successLog.ip = Common.Utils.GetIp();
                successLog.content = ("添加循环短信成功" + this.u.userid);
                successLog.userid = this.u.userid;
                BLL.LogBLL logBLL = new BLL.LogBLL();
                logBLL.Add(successLog);
                base.Response.Write("<script type=\'text/javascript\'>alert(\'添加循环短信成功\');location.href=\'loopsend.aspx\';</script>");
                base.Response.End();
            }
            else {
                Model.Log failLog = new Model.Log();
                failLog.ip = Common.Utils.GetIp();
                failLog.content = "添加循环短信失败";
                failLog.userid = this.u.userid;
                BLL.LogBLL logBLL = new BLL.LogBLL();
                logBLL.Add(failLog);
                base.Response.Write("<script type=\'text/javascript\'>alert(\'添加循环短信失败\');location.href=\'loopsend.aspx\';</script>");
                base.Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException) {
            throw;
        }
        catch (System.Exception ex) {
            // Response.End throws ThreadAbortException, which the catch above passes on; ex.Message
            // is JavaScript-encoded so quotes in it cannot break the alert script.
            base.Response.Write((("<script type=\'text/javascript\'>alert(\'程序异常，上传失败。" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message)) 
                            + "\');location.href=\'loopsend.aspx\';</script>"));
            base.Response.End();
        }
    }
    /// <summary>
    /// Returns the first plain keyword found in content, replaced by a regex match when one exists,
    /// or an empty string when neither matches.
    /// </summary>
    protected string checkKeyword(string content) {
        string result = "";
        BLL.KeyWordBLL keyWordBLL = new BLL.KeyWordBLL();
        // Selects keyword rows for every interface linked to the user's interface group; userid is
        // concatenated into the filter text.
        string interfaceWhere = ("InterfaceID in (select interfaceId from tbl_interfaceRelation where interfaceGroupId in (select interfaceGroup" +
                    "Id from tbl_user where userid=" + (this.u.userid + "))"));
        System.Collections.Generic.List<Model.keyword> interfaceKeywords = keyWordBLL.GetModelList(interfaceWhere);
        BLL.KeyWordBLL defaultKeyWordBLL = new BLL.KeyWordBLL();
        // The row with InterfaceID -1 or null supplies the base word list and patterns that every
        // user is checked against.
        Model.keyword defaultKeyword = defaultKeyWordBLL.GetModel("InterfaceID=-1 or InterfaceID is null");
        string words = "";
        string patterns = "";
        if ((defaultKeyword != null)) {
            words = defaultKeyword.keywordinfo;
            patterns = defaultKeyword.keywordz;
        }
        if (((interfaceKeywords != null) 
                    && (interfaceKeywords.Count > 0))) {
            foreach (Model.keyword current in interfaceKeywords) {
                // Words are comma-joined and patterns newline-joined; when the default row is
                // missing, the leading separator yields an empty entry that the loops below skip.
                words = ((words + ",") + current.keywordinfo);
                patterns = ((patterns + "\n") + current.keywordz);
            }
        }
        if ((string.IsNullOrEmpty(words.Trim()) == false)) {
            // Full-width commas are normalized so "a，b" splits into two words.
            words = words.Replace("，", ",");
            string[] wordList = words.Split(",".ToCharArray());
            foreach (string word in wordList) {
                // Words are tried in list order and the first substring hit wins.
                if (((string.IsNullOrEmpty(word) == false) 
                            && (content.IndexOf(word) != -1))) {
                    result = word;
                    break;
                }
            }
        }
        if ((string.IsNullOrEmpty(patterns.Trim()) == false)) {
            string[] patternLines = patterns.Split("\n".ToCharArray());
            Common.RegexpTester regexpTester = new Common.RegexpTester();
            foreach (string pattern in patternLines) {
                if ((string.IsNullOrEmpty(pattern.Trim()) == false)) {
                    regexpTester.Add(pattern);
                }
            }
            // A non-empty return here overrides any word found above, so a regex hit takes
            // precedence in the alert text.
            string matchedPattern = regexpTester.MatchReturnStr(content);
            if ((matchedPattern != "")) {
                result = matchedPattern;
            }
        }
        return result;
    }
}
