/*
 * Implements a page that restores whitelist entries from parent tasks created within a time range.
 * Page_Load requires a session user and the right checked by checkright(6017), then dispatches on
 * the "action" parameter. With "rebacks", it collects the distinct user ids of tasks created in
 * the window and adds an empty whitelist row for any user who lacks one. It then merges the
 * mobiles of each user's tasks, limited by message count, into that user's comma-separated
 * whitelist, logs the outcome and ends the response. With "inits", it only fills the default time
 * range for the page to render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Text;
using Model;
using BLL;

public partial class blackuserreback : Common.Base
{
    private Model.user _user;
    private string _starttime;//起始时间
    private string _endtime;//结束时间
    /// <summary>
    /// Upper bound on a task's msgCount for its mobiles to be merged. It is held as text because it
    /// is spliced straight into a query condition, and it defaults to "50".
    /// </summary>
    private string _tasknum;

    protected void Page_Load(object sender, EventArgs e)
    { 
        // The session object doubles as the current user. It is cast to Model.user once the access
        // checks pass.
        object _Userinfo = Session["userinfo"];
        if (_Userinfo == null)
        {

            Server.Transfer("session.aspx");
            Response.End();
        }

        // When checkright returns false, a script alert redirects the browser to Default.aspx, and
        // Response.End stops the page before any action runs.
        if (!checkright(6017)) {
            StringBuilder _notice = new StringBuilder();
            _notice.Append("<script language='javascript' defer>");
            _notice.AppendFormat("alert('{0}');", "无访问权限");
            _notice.AppendFormat("location.href='{0}'", "Default.aspx");
            _notice.Append("</script>");
            Response.Write(_notice.ToString());
            Response.End();
        }
        u =(Model.user) _Userinfo;

        // If the action is "rebacks", the request ends inside it, so the later "inits" check is
        // only reached for other actions.
        string _act = Request["action"];
        if (!string.IsNullOrEmpty(_act) && _act.Equals("rebacks"))
        {
            rebacks();
        }
        if (!string.IsNullOrEmpty(_act) && _act.Equals("inits"))
        {
            inittime();
        }

    }

    /// <summary>
    /// Sets tasknum to "50" and fills starttime and endtime from the request. A missing start
    /// defaults to today at 00:00:00 and a missing end to the current moment; the values are not
    /// parsed here.
    /// </summary>
    public void inittime() {
        tasknum = "50";      
        starttime = Request["starttime"];
        if (string.IsNullOrEmpty(starttime)){
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
    /// <summary> 找名单后处理白名单
    /// 
    /// </summary>
    public void rebacks()
    {
        //保存更新白名单
        try
        {
            // A tasknum that fails DataValidate.IsNumber after trimming falls back to "50". A
            // value that passes is kept as sent, untrimmed.
            tasknum = "50";
            if (!string.IsNullOrEmpty(Request["tasknum"]))
            {
                tasknum = Request["tasknum"];
                if (!DataValidate.IsNumber(tasknum.Trim()))
                {
                    tasknum = "50";
                }

            }
            starttime = Request["starttime"];
            if (string.IsNullOrEmpty(starttime))
            {
                starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            }
            endtime = Request["endtime"];
            if (string.IsNullOrEmpty(endtime))
            {
                endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            DateTime _time;
            // Both bounds are reparsed and rewritten as "yyyy-MM-dd HH:mm:ss", so unparsable text
            // becomes the defaults. For example, starttime "2/3/2020" becomes "2020-02-03
            // 00:00:00" under a culture that reads month first.
            starttime = DateTime.TryParse(starttime, out _time) ? _time.ToString("yyyy-MM-dd HH:mm:ss") : DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            endtime = DateTime.TryParse(endtime, out _time) ? _time.ToString("yyyy-MM-dd HH:mm:ss") : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            //查询所有的父任务
            StringBuilder _strtowhere = new StringBuilder();          
            // The filter is inclusive at both ends of the createTime window and is built by
            // concatenating the normalised strings.
            _strtowhere.Append("createTime>='").Append(starttime).Append("' ");
            _strtowhere.Append("and createTime<='").Append(endtime).Append("' ");

            TaskBLL pbll = new TaskBLL();
            List<Model.parenttask> pmodellist = new List<Model.parenttask>();//所有的任务
            pmodellist= pbll.GetPageParentListsSlq(_strtowhere.ToString());
            //查询已有的白名单
            WhiteBLL whitebll = new WhiteBLL();
            List<Model.white> whitelist = new List<Model.white>();//已有的白名单
            whitelist = whitebll.GetModelListUserid("");
            //要更新入库的白名单数据
            Dictionary<int, int> aldics = new Dictionary<int, int>();
            // Any row missing for a task owner is inserted here, before the update pass. The
            // returned set covers every existing whitelist user plus the new ones, so the update
            // pass touches all of them, not only users with tasks in the window.
            aldics = dealswhite(pmodellist, whitelist);
            updatewhitetbl(aldics, tasknum);
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "白名单找回成功(" + ")成功-->起始时间" + starttime + "，结束时间-->" + endtime;
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('白名单找回成功');parent.locationframehref('white.aspx');</script>");

        }
        catch (Exception ex)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "白名单找回失败(" + ")成功-->起始时间" + starttime + "，结束时间-->" + endtime;
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('白名单找回失败"+ex.Message+"');parent.locationframehref('white.aspx');</script>");
            
                }

        // Reached after either branch, so the browser gets only the script written above.
        Response.End();
    }

    /// <summary> 更新白名单入库
    /// 
    /// </summary>
    /// <param name="aldics"></param>
    public void updatewhitetbl(Dictionary<int, int> aldics,string tasknum)
    {
        // Null or empty input does nothing. Each key is a user id, and the values are ignored.
        if (aldics != null && aldics.Count > 0)
        {
            foreach (int key in aldics.Keys)
            {
                //更新白名单表
                updatewhites(key, tasknum);
            }
        }       
    }
    /// <summary>更新单独用户白名单信息
    /// 
    /// </summary>
    /// <param name="userid"></param>
    public void updatewhites(int userid,string tasknum) {

        WhiteBLL whitebll = new WhiteBLL();
        Model.white upwhite = new Model.white();
        
        TaskBLL pbll = new TaskBLL();
        List<Model.parenttask> puserlist = new List<parenttask>();
        try
        {            
            
            // A failure for one user (fetch, merge or update) is logged in the catch below, and
            // the loop in updatewhitetbl goes on to the next user.
            upwhite=whitebll.GetUModel(userid);
            // Only this user's tasks with msgCount at or below tasknum feed the merge. Note that
            // this query has no time window.
            puserlist = pbll.GetPageParentListsUserMobile("userid=" + userid+ " and msgCount<=" + tasknum);
            upwhite.mobile = mobilesdic(upwhite, puserlist);
            whitebll.Update(upwhite);
        }
        catch (Exception errs)
        {
            Common.LogsHelper.Error("whitereback {0} # ", errs.Message);
            Common.LogsHelper.Error("whitereback {0} # ", errs.Source);
            Common.LogsHelper.Error("whitereback {0} # ", errs.ToString());            
        }
        finally
        {
            upwhite = null;
            puserlist = null;
            
        }
        
       
    }

    /// <summary> 阶段配置过的白名单
    /// 
    /// </summary>
    /// <param name="upwhite"></param>
    /// <param name="puserlist"></param>
    /// <returns></returns>
    public string mobilesdic(Model.white upwhite, List<parenttask> puserlist) {
        // Merges the existing whitelist mobiles with each task's comma-separated mobiles into one
        // comma-joined string with a trailing comma. Dictionary keys drop duplicates, so "a,b"
        // plus task "b,c" gives "a,b,c,".
        int mobmaxnum = 20000;
        bool flagmob = true;
        StringBuilder _sbmobiles = new StringBuilder("");
        Dictionary<string, string> mobilesdic = new Dictionary<string, string>();
        try
        {
            if (upwhite != null && !string.IsNullOrEmpty(upwhite.mobile)) {
                string[] whmob = upwhite.mobile.Split(",".ToCharArray());
                if (whmob != null && whmob.Length > 0) {
                    foreach (string key in whmob) {
                        // The size check comes before each insert, so at most 20001 distinct
                        // numbers are kept. When the limit is hit while reading existing entries,
                        // flagmob becomes false and the task mobiles are skipped entirely.
                        if (mobilesdic.Count > mobmaxnum) {
                            flagmob = false;
                            break;
                        }
                        mobilesdic[key] = key;
                    }
                }
            }

            if (puserlist != null && puserlist.Count>0) {
                // From here, flagmob is reused with the opposite meaning: it turns true once the
                // limit is hit inside a task.
                if (flagmob) {//不超出白名单最多的个数
                    flagmob = false;
                    string pmob = "";
                    foreach (Model.parenttask parenttask in puserlist)
                    {
                        pmob = parenttask.mobiles;
                        if (!string.IsNullOrEmpty(pmob))
                        {
                            // Once the limit was reached in an earlier task, the next task with
                            // mobiles ends the outer loop.
                            if (flagmob)
                            {
                                break;
                            }
                            string[] pmobs = pmob.Split(",".ToCharArray());
                            if (pmobs != null && pmobs.Length > 0)
                            {
                                foreach (string key in pmobs)
                                {
                                    if (mobilesdic.Count > mobmaxnum) {
                                        flagmob = true;
                                        break;
                                    }
                                    mobilesdic[key] = key;
                                }
                            }
                        }
                        
                    }
                }
            }

            if (mobilesdic != null && mobilesdic.Count>0)
            {
                // Every value is followed by a comma, including the last.
                foreach (string singmob in mobilesdic.Values)
                {
                    _sbmobiles.Append(singmob).Append(",");
                }
            }          
        }
        catch (Exception errs)
        {
            Common.LogsHelper.Error("whitereback {0} # ", errs.Message);
            Common.LogsHelper.Error("whitereback {0} # ", errs.Source);
            Common.LogsHelper.Error("whitereback {0} # ", errs.ToString());
            // On an exception, the result is whatever had been appended to _sbmobiles before the
            // failure, which is usually empty.
            mobilesdic = null ;
        }

             return _sbmobiles.ToString();
    }
    
    /// <summary> 处理白名单信息
    /// 
    /// </summary>
    /// <param name="plist"></param>
    /// <param name="wlist"></param>
    /// <returns></returns>
    public Dictionary<int, int> dealswhite(List<Model.parenttask> plist,List<Model.white> wlist)
    {
        // When plist is null or empty, the result stays empty, wlist is not read, and no rows are
        // inserted.
        Dictionary<int, int> aldics = new Dictionary<int, int>();//最后需要执行的数据
        if (plist != null && plist.Count>0)
        {
            Dictionary<int, int> pusdics = getUserGroupDicP(plist);
            Dictionary<int, int> wusdics = getUserGroupDicW(wlist);
            //求最后配置白名单数据
            aldics = insertwhite(wusdics, pusdics);            
        }
        return aldics;
    }
    /// <summary>
    /// Adds a new whitelist row with an empty mobile for every task user id missing from wudic,
    /// records it there, and returns the same wudic instance. For example, existing {3,5} and task
    /// users {5,7} insert one row for 7 and return {3,5,7}. A null wudic with a non-empty pudic
    /// throws.
    /// </summary>
    public Dictionary<int, int> insertwhite(Dictionary<int, int> wudic, Dictionary<int, int> pudic)
    {
        //如果存在则不插入，不存在则插入新的
        if (pudic != null && pudic.Count > 0)
        {
            foreach (int key in pudic.Keys)
            {
                Model.white m = new Model.white();
                WhiteBLL wbll = new WhiteBLL();

                if (!wudic.ContainsKey(key))
                {
                    m = new Model.white();
                    m.userid = key;
                    m.mobile = "";
                    wbll.Add(m);
                    wudic[key] = key;
                }

            }
        }
        return wudic;
    }

    /// <summary>用户分组（父任务）
    /// 
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, int> getUserGroupDicP(List<Model.parenttask> ulist)
    {
        // Builds a set of the distinct task owner ids, stored as keys that map to themselves.
        Dictionary<int, int> UserGroupDic = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.parenttask md in ulist)
            {
                if (!UserGroupDic.ContainsKey(md.userid))
                {
                    UserGroupDic[md.userid] = md.userid;
                }
            }
        }


        return UserGroupDic;
    }
    /// <summary> 用户分组白名单内部
    /// 
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, int> getUserGroupDicW(List<Model.white> ulist)
    {
        // Works the same way for existing whitelist rows, so a user with several rows appears
        // once.
        Dictionary<int, int> UserGroupDic = new Dictionary<int, int>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.white md in ulist)
            {
                if (!UserGroupDic.ContainsKey(md.userid))
                {
                    UserGroupDic[md.userid] = md.userid;
                }
            }
        }


        return UserGroupDic;
    }
    /// <summary>
    /// 当前用户.
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    /// <summary>
    /// 起始时间.
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    /// <summary>
    /// 结束时间.
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// 任务数量.
    /// </summary>
    public string tasknum
    {
        get { return _tasknum; }
        set { _tasknum = value; }
    }

}
