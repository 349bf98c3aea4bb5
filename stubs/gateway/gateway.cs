// Stands in for the SMS gateway: the separate sending program (not in this repository) that takes the SMS tasks
// the site writes into the database and sends them, then writes back what the status and reply pages read.
// It talks to the database through System.Data.SqlClient (Mono's, as the site does). On start, when tbl_interface (the
// channels, the gateway's own settings) is empty, it registers its one channel "网关通道" (on the channel template that
// db/data.sql ships, as interfaceadd.aspx writes one, so the channel pages open it). Then, every second, it:
//  1. splits each new task (tbl_sms_task issend=0, isread=0) into one sub task (tbl_sms_sub_task) on the first SMS
//     channel of tbl_interface (ismms=0, errstatus=1): issend=6 "分包完成，待发送"; with none the sub task has interfaceid 0
//     (status 0, not sent) and the task gets issend=8 "分包完成，包含未分配通道" until an operator sets one (subdftask.aspx
//     通道 or setparentinterface.aspx); when the task owner's useBlack is 1 (useredit.aspx "黑名单验证"), numbers on
//     its black list or the platform's (tbl_black of the user and of userid 10, as mmssend.aspx takes them), on the large
//     black list (tbl_largeBlack), on the numbers' black list (blackphones.aspx, tbl_blackphone) or on the customer's
//     (blackuser.aspx, tbl_black_user) are not sent: they stay out of the sub task and go to the task's blackMobile
//     (comma-separated) and blackNum, which the task pages show as 黑名单
//     (getMobiles.aspx?action=black lists them); they get no tbl_sms_log row, as the stop pages write none for them;
//     the numbers are the task's mobiles, or, for a P2P task (isP2p 1) or one written with none, the lines of its number
//     file (fileurl); the others go by operator, from the number's prefix, into ydnum/ydmobile (移动), ltnum/ltmobile
//     (联通), dxnum/dxmobile (电信), which the task pages show (getMobiles.aspx?action=yd/lt/dx, parenttaskEdit.aspx);
//     a number of none of the three has no route: it is not sent and goes to klnum/klmobile (空白, action=kl);
//     a task whose sub task the site wrote itself (userNoticeSend.aspx) is not split again, only marked issend=6 (a task
//     is split once it is two seconds old, so that the site has written the sub tasks it writes);
//  2. sends the sub tasks waiting (status 0) of the tasks that passed review (isaudit 1 or 2) and whose send time has
//     come, at the channel's speed (tbl_interface.maximum numbers a second, 50 when not set): one tbl_sms_log row per
//     number (Status 0, submitted), CurrentIndex the numbers out so far, sub task status 1, task issend=1 (正在发送);
//     the numbers are the sub task's mobiles with its text, or those of its number file (absolutepath) where the site
//     put them there: the sub tasks that the site splits itself with no mobiles (the registration code of reg.aspx and
//     reg_api.aspx), and P2P tasks, each number with the text of its "number<TAB>text" line;
//     a sub task that the site stops meanwhile (status 4) sends no more;
//  3. on the next round reports each number sent (also those of a sub task stopped since), by a fixed rule on the number itself:
//       last digit 4 -> Status 20 发送失败 (ReportErrorCode UNDELIV);  last digit 7 -> Status 2 提交失败 (SubmitErrorCode
//       MK:0001);  any other -> Status 10 发送成功 (DELIVRD);  and a number ending in 8 also replies "TD" (unsubscribe),
//       a row in tbl_mo_log; each report and reply also goes to the queues the customers' APIs hand out
//       (tbl_sms_status_temp, tbl_sms_call_temp; MMS reports to tbl_mms_statues_temp).
//     The reports go to tbl_sms_log and to the month's tbl_returnstatusYYYYMM; once all its numbers are reported, the
//     sub task's counts go to tbl_sms_task_stat and tbl_sms_task_damo_stat (with its numbers, billed units and the task's
//     klnum as deductnum), it gets status 2 (已完成), the task issend=2 (发送完成); the day's repeated numbers of the customer are counted
//     again into tbl_repeatmobiles;
//  4. moves finished tasks (issend 2 or 4, and stopped ones, 3, once what they sent is reported) with their sub tasks
//     into tbl_sms_task_log / tbl_sms_sub_task_log, and closes their statistics there (the schema's FinishStatusTask:
//     returnsuccess, returnfail, noreturn from tbl_sms_log, istongji=1).
// Voice tasks (tbl_vms_task) the same way, on its voice channel (tbl_interface ismms=2, "语音网关通道", registered when
// there is none): a new task (status 9 正在分包, isread=0) gets one sub task (tbl_vms_sub_task status 0; -1 and task
// status 8 with no channel, until an operator sets one), task status 6; audited tasks (isaudit 1 or 2, status 0 or 6)
// whose send time has come are called: one tbl_vms_log row per number (Status 0), sub task 1, task status 1 正在发送;
// next round each call is reported by the same last-digit rule (Status 20/2/10, 10 with a call time of the last digit
// + 10 seconds), counted into tbl_vms_task_stat, sub task 2, task status 2 自动完成.
// MMS and the mobile paper (tbl_mms_task, ismms 1 / 2) go the same way on the first MMS channel (tbl_interface ismms=1,
// registered as "彩信网关通道" when there is none): a new task (status 0, isread 0) gets one sub task (tbl_mms_sub_task, with
// the task's numbers, or those of its numbers file NoFilePath;
// with no channel it keeps interfaceid 0 and the task status 8 until mmssetparentinterface.aspx sets one), isread=1,
// issend=6, Mobiles its numbers, and Cmnum/Cunum/Ctnum with CmMobiles/CuMobiles/CtMobiles its numbers by operator as
// for SMS (unless the send page counted them); an audited task (isaudit 1 or 2) whose AtTime has come gets one
// tbl_mms_log row per number (Status 0), sub task status 1, task status 1 (正在发送); the next round reports each
// number by the same last-digit rule into tbl_mms_log, the sub task gets status 2 with its delivered count, its counts
// go to tbl_mms_task_stat (deductnum: the task's DeductNum), the task status 2 (已完成).
// The month tables that the status pages read, tbl_returnstatusYYYYMM (the layout of tbl_sms_log) and tbl_callYYYYMM
// (that of tbl_mo_log), it makes on start and when the month turns, for the last twelve months, this one and the next.
// Usage: mono gateway.exe --port SQLPORT
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;

class Gateway
{
    static string cs;

    static void Main(string[] args)
    {
        string port = "14330";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--port") port = args[i + 1];
        cs = "Data Source=127.0.0.1," + port + ";Initial Catalog=smsdb;User ID=sa;Password=sa;Encrypt=false";
        Console.WriteLine("gateway: polling 127.0.0.1," + port + " every second");
        bool registered = false;
        while (true)
        {
            // The channel this gateway serves: channels are the gateway's own settings in tbl_interface
            // (its classname names the sender); with none set up, it registers itself as the one channel.
            if (!registered)
            {
                try
                {
                    Exec("if not exists (select 1 from tbl_interface) insert into tbl_interface(InterfaceName,classname,remark,ismms,errstatus,Losm,maximum,iscall,template) "
                        + "values('网关通道','gateway','SMS gateway stand-in (stubs/gateway)',0,1,70,50,1,(select min(id) from tbl_template))");
                    Exec("if not exists (select 1 from tbl_interface where ismms=2) insert into tbl_interface(InterfaceName,classname,remark,ismms,errstatus,Losm,maximum,iscall,template) "
                        + "values('语音网关通道','gateway','voice gateway stand-in (stubs/gateway)',2,1,70,50,1,(select min(id) from tbl_template))");
                    Exec("if not exists (select 1 from tbl_interface where ismms=1) insert into tbl_interface(InterfaceName,classname,remark,ismms,errstatus,Losm,maximum,iscall,template) "
                        + "values('彩信网关通道','gateway','MMS gateway stand-in (stubs/gateway)',1,1,70,50,1,(select min(id) from tbl_template))");
                    registered = true;
                }
                catch (Exception e) { Console.WriteLine("gateway: " + e.Message); }
            }
            try { MonthTables(); Split(); Report(); Send(); Archive(); VmsSplit(); VmsReport(); VmsSend(); MmsSplit(); MmsReport(); MmsSend(); }
            catch (Exception e) { Console.WriteLine("gateway: " + e.Message); }
            Thread.Sleep(1000);
        }
    }

    static string monthsMade;

    static void MonthTables()
    {
        string now = DateTime.Now.ToString("yyyyMM");
        if (monthsMade == now) return;
        for (int i = -12; i <= 1; i++)
        {
            string m = DateTime.Now.AddMonths(i).ToString("yyyyMM");
            Exec("if object_id('tbl_returnstatus" + m + "') is null create table tbl_returnstatus" + m + "(ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, "
                + "MID varchar(64) NULL, WeekIndex int NULL, Mobile varchar(30) NULL, TaskID int NULL DEFAULT 0, InterfaceID int NULL DEFAULT 0, "
                + "Content varchar(1000) NULL, Userid int NULL DEFAULT 0, UpdateTime datetime NULL, AddTime datetime NULL DEFAULT getdate(), "
                + "Status int NULL DEFAULT 0, SubmitErrorCode varchar(64) NULL, ReportErrorCode varchar(64) NULL, mobilearea varchar(64) NULL, "
                + "ActualCount int NULL DEFAULT 0, ExtNo varchar(32) NULL, AccessCode varchar(32) NULL, dealStatus int NULL DEFAULT 0, "
                + "oldinterface int NULL DEFAULT 0, isdeal int NULL DEFAULT 0, dealflags int NULL DEFAULT 0, receivetime datetime NULL)");
            Exec("if object_id('tbl_call" + m + "') is null create table tbl_call" + m + "(LOGID int IDENTITY(1,1) NOT NULL PRIMARY KEY, "
                + "LOG_ID int NULL, id varchar(64) NULL, WeekIndex int NULL, InterfaceID int NULL DEFAULT 0, mobile varchar(30) NULL, "
                + "userid int NULL DEFAULT 0, taskid int NULL DEFAULT 0, mid varchar(64) NULL, content varchar(1000) NULL, MtContent varchar(1000) NULL, "
                + "AccessCode varchar(32) NULL, ExtNo varchar(32) NULL, DeliverTime datetime NULL, updatetime datetime NULL, "
                + "dealStatus int NULL DEFAULT 0, dealflags int NULL DEFAULT 0, isdel int NULL DEFAULT 0)");
        }
        monthsMade = now;
        Console.WriteLine("gateway: month tables made up to " + DateTime.Now.AddMonths(1).ToString("yyyyMM"));
    }

    static DataTable Query(string sql, params object[] args)
    {
        using (SqlConnection c = new SqlConnection(cs))
        using (SqlDataAdapter a = new SqlDataAdapter(Command(c, sql, args)))
        {
            DataTable t = new DataTable();
            a.Fill(t);
            return t;
        }
    }

    static void Exec(string sql, params object[] args)
    {
        using (SqlConnection c = new SqlConnection(cs))
        {
            c.Open();
            Command(c, sql, args).ExecuteNonQuery();
        }
    }

    static SqlCommand Command(SqlConnection c, string sql, object[] args)
    {
        SqlCommand cmd = new SqlCommand(sql, c);
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
        return cmd;
    }

    static string[] Numbers(object mobiles)
    {
        return Convert.ToString(mobiles).Split(new char[] { ',', '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries);
    }

    // The numbers of a task, each with its text: its mobiles with its one text; or, where the site put them in the task's
    // number file (fileurl, a sub task's absolutepath: a P2P task's "number<TAB>text" lines, or a task written with no
    // mobiles), that file's lines, read as the site's own pages read it (subdftask.aspx, parentdstask.aspx: a P2P line is
    // the number and its text, split at the tab; a number file holds numbers by line or comma).
    static List<string[]> Messages(object mobiles, object text, object file, bool p2p)
    {
        string path = Convert.ToString(file).Replace('\\', '/');
        List<string[]> list = new List<string[]>();
        if ((p2p || Numbers(mobiles).Length == 0) && File.Exists(path))
            foreach (string line in File.ReadAllText(path).Split(p2p ? new char[] { '\r', '\n' } : new char[] { ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = line.Split('\t');
                list.Add(!p2p ? new string[] { line.Trim(), Convert.ToString(text) } : p.Length == 2 ? new string[] { p[0].Trim(), p[1] } : new string[] { line.Trim(), "" });
            }
        else
            foreach (string n in Numbers(mobiles)) list.Add(new string[] { n, Convert.ToString(text) });
        return list;
    }

    // The operator of a number, by the three operators' public number ranges: "yd" 移动, "lt" 联通, "dx" 电信 (fixed lines,
    // starting with 0, as the site counts them); null: none of them.
    static readonly string[][] Ranges = {
        new string[] { "yd", " 1703 1705 1706 134 135 136 137 138 139 147 148 150 151 152 157 158 159 165 172 178 182 183 184 187 188 195 197 198 " },
        new string[] { "lt", " 1704 1707 1708 1709 130 131 132 145 146 155 156 166 167 171 175 176 185 186 196 " },
        new string[] { "dx", " 1349 1700 1701 1702 133 149 153 162 173 174 177 180 181 189 190 191 193 199 " } };

    static string Carrier(string n)
    {
        if (n.StartsWith("0")) return "dx";
        if (n.Length == 11)
            foreach (int len in new int[] { 4, 3 })
                foreach (string[] r in Ranges)
                    if (r[1].Contains(" " + n.Substring(0, len) + " ")) return r[0];
        return null;
    }

    static int Int(object o) { return o == DBNull.Value ? 0 : Convert.ToInt32(o); }

    // A send or create time as the site wrote it (a datetime, or text such as "2018-3-1 9:05:00"); none: now.
    static DateTime When(object o)
    {
        DateTime t;
        return o is DateTime ? (DateTime)o : DateTime.TryParse(Convert.ToString(o), out t) ? t : DateTime.Now;
    }

    static void Split()
    {
        DataTable channel = Query("select top 1 interfaceid from tbl_interface where ismms=0 and errstatus=1 order by interfaceid");
        int interfaceid = channel.Rows.Count > 0 ? Int(channel.Rows[0][0]) : 0;
        // a task whose sub task the site wrote itself (userNoticeSend.aspx) is not split again: it waits to be sent
        Exec("update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where issend=0 and isread=0 and taskid in (select parenttaskid from tbl_sms_sub_task)");
        foreach (DataRow t in Query("select taskid,userid,msgcontent,msgcount,num,starttime,createtime,mobiles,Extno,priority,isP2p,fileurl,(select useBlack from tbl_user u where u.userid=tbl_sms_task.userid) as useBlack "
            + "from tbl_sms_task where issend=0 and isread=0").Rows)
        {
            if (When(t["createtime"]) > DateTime.Now.AddSeconds(-2)) continue;
            DateTime start = When(t["starttime"]);
            // the black lists, when the owner's useBlack is 1: its own and the platform's (userid 10) tbl_black, tbl_largeBlack,
            // the numbers' black list (tbl_blackphone) and the owner's customer black list (tbl_black_user)
            HashSet<string> blacks = new HashSet<string>();
            if (Int(t["useBlack"]) == 1)
                foreach (DataRow b in Query("select mobile from tbl_black where userid in (@p0,10) union all select PHONE from tbl_largeBlack "
                    + "union all select mobile from tbl_blackphone union all select mobile from tbl_black_user where userid=@p0", t["userid"]).Rows) blacks.UnionWith(Numbers(b[0]));
            // the numbers by operator: yd, lt, dx; kl a number of none of them, which has no route
            Dictionary<string, List<string>> by = new Dictionary<string, List<string>>();
            foreach (string c in new string[] { "send", "black", "yd", "lt", "dx", "kl" }) by[c] = new List<string>();
            foreach (string[] m in Messages(t["mobiles"], t["msgcontent"], t["fileurl"], Int(t["isP2p"]) == 1))
            {
                string carrier = Carrier(m[0]);
                by[blacks.Contains(m[0]) ? "black" : carrier ?? "kl"].Add(m[0]);
                if (carrier != null && !blacks.Contains(m[0])) by["send"].Add(m[0]);
            }
            Exec("insert into tbl_sms_sub_task(interfaceid,userid,taskName,msgContent,msgcount,priority,status,CurrentIndex,parenttaskid,startTime,success,num,mobiles,ExtNo,absolutepath,createTime) "
                + "values(@p0,@p1,'',@p2,@p3,@p4,@p5,0,@p6,@p7,0,@p8,@p9,@p10,@p11,getdate())",
                interfaceid, t["userid"], t["msgcontent"], by["send"].Count, Int(t["priority"]), 0, t["taskid"],
                start.ToString("yyyy-MM-dd HH:mm:ss"), t["num"], string.Join(",", by["send"].ToArray()), t["Extno"], Int(t["isP2p"]) == 1 ? t["fileurl"] : null);
            Exec("update tbl_sms_task set isread=1,issend=@p1,readerror=@p2,blackNum=@p3,blackMobile=@p4,ydnum=@p5,ydmobile=@p6,ltnum=@p7,ltmobile=@p8,dxnum=@p9,dxmobile=@p10,klnum=@p11,klmobile=@p12 where taskid=@p0",
                t["taskid"], interfaceid == 0 ? 8 : 6, interfaceid == 0 ? "分包完成，包含未分配通道" : "分包完成，待发送", by["black"].Count, string.Join(",", by["black"].ToArray()),
                by["yd"].Count, string.Join(",", by["yd"].ToArray()), by["lt"].Count, string.Join(",", by["lt"].ToArray()),
                by["dx"].Count, string.Join(",", by["dx"].ToArray()), by["kl"].Count, string.Join(",", by["kl"].ToArray()));
            Console.WriteLine("gateway: task " + t["taskid"] + " split, channel " + interfaceid);
        }
        // a channel set by an operator on a task that had none
        Exec("update tbl_sms_task set issend=6,readerror='分包完成，待发送' where issend=8 and taskid not in (select parenttaskid from tbl_sms_sub_task where interfaceid=0)");
    }

    static void Send()
    {
        DataTable subs = Query("select s.taskid as subid,s.interfaceid,s.mobiles,s.msgContent,s.ExtNo,s.CurrentIndex,s.absolutepath,i.maximum,t.taskid,t.userid,t.msgcount,t.num,t.starttime,t.isP2p "
            + "from tbl_sms_sub_task s inner join tbl_sms_task t on s.parenttaskid=t.taskid left join tbl_interface i on s.interfaceid=i.interfaceid "
            + "where s.status in (0,1) and s.interfaceid<>0 and t.issend in (1,6) and t.isaudit in (1,2)");
        foreach (DataRow s in subs.Rows)
        {
            DateTime start = When(s["starttime"]);
            // a P2P task's numbers and texts from its file, those of the numbers the split kept
            HashSet<string> kept = new HashSet<string>(Numbers(s["mobiles"]));
            List<string[]> numbers = Messages(s["mobiles"], s["msgContent"], s["absolutepath"], Int(s["isP2p"]) == 1);
            if (Int(s["isP2p"]) == 1) numbers = numbers.FindAll(m => kept.Contains(m[0]));
            int from = Int(s["CurrentIndex"]), to = Math.Min(numbers.Count, from + (Int(s["maximum"]) > 0 ? Int(s["maximum"]) : 50));
            if (start > DateTime.Now || from >= numbers.Count && from > 0) continue;
            int units = Math.Max(1, Int(s["num"]) / Math.Max(1, Int(s["msgcount"])));
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            for (int i = from; i < to; i++)
            {
                Exec("insert into tbl_sms_log(MID,WeekIndex,Mobile,TaskID,InterfaceID,Content,Userid,AddTime,Status,SubmitErrorCode,ReportErrorCode,mobilearea,ActualCount,ExtNo) "
                    + "values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,getdate(),0,'','','',@p7,@p8)",
                    stamp + (i + 1) + "-" + numbers[i][0] + "-" + (i + 1), start.DayOfYear / 7, numbers[i][0], s["taskid"], s["interfaceid"], numbers[i][1], s["userid"], units, s["ExtNo"]);
            }
            Exec("update tbl_sms_sub_task set status=1,CurrentIndex=@p1 where taskid=@p0 and status in (0,1)", s["subid"], to);
            Exec("update tbl_sms_task set issend=1 where taskid=@p0 and issend=6", s["taskid"]);
            Console.WriteLine("gateway: task " + s["taskid"] + " sent to numbers " + (from + 1) + "-" + to + " of " + numbers.Count);
        }
    }

    static void Report()
    {
        string month = "tbl_returnstatus" + DateTime.Now.ToString("yyyyMM");
        foreach (DataRow s in Query("select taskid,parenttaskid,interfaceid,userid,CurrentIndex,msgcount,status from tbl_sms_sub_task where status in (1,4)").Rows)
        {
            foreach (DataRow r in Query("select ID,Mobile,WeekIndex,ExtNo from tbl_sms_log where TaskID=@p0 and InterfaceID=@p1 and Status=0", s["parenttaskid"], s["interfaceid"]).Rows)
            {
                string mobile = Convert.ToString(r["Mobile"]);
                char last = mobile.Length > 0 ? mobile[mobile.Length - 1] : '0';
                int status = last == '4' ? 20 : last == '7' ? 2 : 10;
                Exec("update tbl_sms_log set Status=@p1,SubmitErrorCode=@p2,ReportErrorCode=@p3,UpdateTime=getdate(),receivetime=getdate() where ID=@p0",
                    r["ID"], status, status == 2 ? "MK:0001" : "", status == 20 ? "UNDELIV" : status == 10 ? "DELIVRD" : "");
                // the report also goes to the queue that the customers' status APIs hand out (statusApi.aspx and the web services)
                Exec("insert into tbl_sms_status_temp(interfaceid,ErrorCode,mobile,userid,taskid,ReportTime,status,Extno) values(@p0,@p1,@p2,@p3,@p4,getdate(),@p5,@p6)",
                    s["interfaceid"], status == 2 ? "MK:0001" : status == 20 ? "UNDELIV" : "DELIVRD", mobile, s["userid"], s["parenttaskid"], status, r["ExtNo"]);
                Exec("insert into " + month + "(MID,WeekIndex,Mobile,TaskID,InterfaceID,Content,Userid,UpdateTime,AddTime,Status,SubmitErrorCode,ReportErrorCode,mobilearea,ActualCount,ExtNo,receivetime) "
                    + "select MID,WeekIndex,Mobile,TaskID,InterfaceID,Content,Userid,UpdateTime,AddTime,Status,SubmitErrorCode,ReportErrorCode,mobilearea,ActualCount,ExtNo,receivetime from tbl_sms_log where ID=@p0", r["ID"]);
                if (last == '8')
                {
                    Exec("insert into tbl_mo_log(id,WeekIndex,InterfaceID,mobile,userid,taskid,mid,content,ExtNo,DeliverTime,updatetime,dealStatus,isdel) "
                        + "values(@p0,@p1,@p2,@p3,@p4,@p5,@p0,'TD',@p6,getdate(),getdate(),0,0)",
                        DateTime.Now.ToString("yyyyMMddHHmmss") + r["ID"], DateTime.Now.DayOfYear / 7, s["interfaceid"], mobile, s["userid"], s["parenttaskid"], r["ExtNo"]);
                    Exec("update tbl_mo_log set LOG_ID=LOGID where LOG_ID is null");
                    // and to the queue of replies that the customers' reply APIs hand out (call_api.aspx and the web services)
                    Exec("insert into tbl_sms_call_temp(interfaceid,userid,taskid,isread,status,Extno,mid,mobile,content,updatetime,addtime) values(@p0,@p1,@p2,0,0,@p3,@p4,@p5,'TD',getdate(),getdate())",
                        s["interfaceid"], s["userid"], s["parenttaskid"], r["ExtNo"], r["ID"], mobile);
                }
            }
            if (Int(s["status"]) == 4 || Int(s["CurrentIndex"]) < Int(s["msgcount"])) continue;
            // every number of the sub task is out and reported: its counts, and the task is done when no other sub task waits
            int[] count = new int[21];
            foreach (DataRow c in Query("select Status,count(*) as c from tbl_sms_log where TaskID=@p0 and InterfaceID=@p1 group by Status", s["parenttaskid"], s["interfaceid"]).Rows)
                if (Int(c["Status"]) >= 0 && Int(c["Status"]) <= 20) count[Int(c["Status"])] = Int(c["c"]);
            int total = count[10] + count[20] + count[2];
            Exec("insert into tbl_sms_task_stat(TaskID,InterfaceID,UserID,Count0,Count1,Count2,Count10,Count20,CountTotal,SubmitTotal,StatTime) values(@p0,@p1,@p2,0,0,@p3,@p4,@p5,@p6,@p6,getdate())",
                s["parenttaskid"], s["interfaceid"], s["userid"], count[2], count[10], count[20], total);
            Exec("insert into tbl_sms_task_damo_stat(TaskID,InterfaceID,UserID,Count0,Count1,Count2,Count10,Count20,CountTotal,deductnum,phoneNum,num,StatTime) select @p0,@p1,@p2,0,0,@p3,@p4,@p5,@p6,"
                + "(select isnull(klnum,0) from tbl_sms_task where taskid=@p0),count(*),sum(ActualCount),getdate() from tbl_sms_log where TaskID=@p0 and InterfaceID=@p1",
                s["parenttaskid"], s["interfaceid"], s["userid"], count[2], count[10], count[20], total);
            Exec("update tbl_sms_sub_task set status=2,success=@p1 where taskid=@p0", s["taskid"], total);
            Exec("update tbl_sms_task set issend=2,success=msgcount where issend=1 and taskid=@p0 and taskid not in (select parenttaskid from tbl_sms_sub_task where status in (0,1))", s["parenttaskid"]);
            RepeatStats(s["userid"]);
            Console.WriteLine("gateway: task " + s["parenttaskid"] + " reported: " + count[10] + " delivered, " + count[20] + " undelivered, " + count[2] + " rejected");
        }
    }

    // The day's repeated numbers of a customer (tbl_repeatmobiles): per repeat count, the numbers sent to that often today.
    static void RepeatStats(object userid)
    {
        Dictionary<int, List<string>> byCount = new Dictionary<int, List<string>>();
        foreach (DataRow r in Query("select Mobile,count(*) as c from tbl_sms_log where Userid=@p0 and AddTime>=@p1 group by Mobile having count(*)>1",
            userid, DateTime.Today).Rows)
        {
            int c = Int(r["c"]);
            if (!byCount.ContainsKey(c)) byCount[c] = new List<string>();
            byCount[c].Add(Convert.ToString(r["Mobile"]));
        }
        Exec("delete from tbl_repeatmobiles where UserID=@p0 and StatTime>=@p1", userid, DateTime.Today);
        foreach (KeyValuePair<int, List<string>> kv in byCount)
        {
            Exec("insert into tbl_repeatmobiles(phonenumber,sums,Count,UserID,mobiles,StatTime) values(@p0,@p1,@p2,@p3,@p4,getdate())",
                kv.Value.Count, kv.Value.Count * kv.Key, kv.Key, userid, string.Join(",", kv.Value.ToArray()));
        }
    }

    static void VmsSplit()
    {
        DataTable channel = Query("select top 1 interfaceid from tbl_interface where ismms=2 and errstatus=1 order by interfaceid");
        int interfaceid = channel.Rows.Count > 0 ? Int(channel.Rows[0][0]) : 0;
        foreach (DataRow t in Query("select * from tbl_vms_task where status=9 and isread=0").Rows)
        {
            Exec("insert into tbl_vms_sub_task(taskid,status,TotalCount,priority,interfaceid,CurrentIndex,UserID,success,FilePath,FileRelativePath,TaskName,IsLocked,Remark,Mobiles,DeputyCall,CallingMobile,SendTime,CreateTime) "
                + "values(@p0,@p1,@p2,@p3,@p4,0,@p5,0,@p6,@p7,@p8,0,@p9,@p10,@p11,@p12,@p13,getdate())",
                t["taskid"], interfaceid == 0 ? -1 : 0, Numbers(t["Mobiles"]).Length, Int(t["priority"]), interfaceid, t["UserID"], t["FilePath"], t["FileRelativePath"],
                t["TaskName"], t["Remark"], t["Mobiles"], t["DeputyCall"], t["CallingMobile"], When(t["SendTime"]).ToString("yyyy-MM-dd HH:mm:ss"));
            Exec("update tbl_vms_task set isread=1,status=@p1,interfaceid=@p2,TotalCount=@p3,readerror=@p4 where taskid=@p0", t["taskid"], interfaceid == 0 ? 8 : 6,
                interfaceid, Numbers(t["Mobiles"]).Length, interfaceid == 0 ? "包含未分配通道" : "");
            Console.WriteLine("gateway: voice task " + t["taskid"] + " split, channel " + interfaceid);
        }
        // a channel set by an operator (vmssetparentinterface.aspx) on a task that had none
        Exec("update tbl_vms_sub_task set status=0 where status=-1 and interfaceid<>0");
        Exec("update tbl_vms_task set status=6,readerror='' where status=8 and taskid not in (select taskid from tbl_vms_sub_task where status=-1 or interfaceid=0)");
    }

    static void VmsSend()
    {
        DataTable subs = Query("select s.SubTaskID,s.interfaceid,s.Mobiles,t.taskid,t.UserID,t.TaskName,t.CallingMobile,t.SendTime from tbl_vms_sub_task s "
            + "inner join tbl_vms_task t on s.taskid=t.taskid where s.status=0 and s.interfaceid<>0 and t.status in (0,6) and t.isaudit in (1,2)");
        foreach (DataRow s in subs.Rows)
        {
            DateTime start = When(s["SendTime"]);
            if (start > DateTime.Now) continue;
            string[] numbers = Numbers(s["Mobiles"]);
            foreach (string mobile in numbers)
            {
                Exec("insert into tbl_vms_log(WeekIndex,Userid,InterfaceID,TaskName,Mobile,CallingMobile,TaskID,Status,StartTime,SubmitTime,SubmitErrorCode,ReportErrorCode) "
                    + "values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,0,getdate(),getdate(),'','')",
                    DateTime.Now.DayOfYear / 7, s["UserID"], s["interfaceid"], s["TaskName"], mobile, s["CallingMobile"], s["taskid"]);
            }
            Exec("update tbl_vms_sub_task set status=1,CurrentIndex=@p1 where SubTaskID=@p0", s["SubTaskID"], numbers.Length);
            Exec("update tbl_vms_task set status=1,issend=1 where taskid=@p0", s["taskid"]);
            Console.WriteLine("gateway: voice task " + s["taskid"] + " called " + numbers.Length + " numbers");
        }
    }

    static void VmsReport()
    {
        foreach (DataRow s in Query("select SubTaskID,taskid,interfaceid,UserID,CallingMobile from tbl_vms_sub_task where status=1").Rows)
        {
            int[] count = new int[21];
            int calltime = 0;
            foreach (DataRow r in Query("select ID,Mobile from tbl_vms_log where TaskID=@p0 and InterfaceID=@p1 and Status=0", s["taskid"], s["interfaceid"]).Rows)
            {
                string mobile = Convert.ToString(r["Mobile"]);
                char last = mobile.Length > 0 ? mobile[mobile.Length - 1] : '0';
                int status = last == '4' ? 20 : last == '7' ? 2 : 10;
                int seconds = status == 10 ? last - '0' + 10 : 0;
                count[status]++;
                calltime += seconds;
                Exec("update tbl_vms_log set Status=@p1,SubmitErrorCode=@p2,ReportErrorCode=@p3,Calltime=@p4,FeeTime=@p4,Deductflag=1,EndTime=dateadd(second,@p4,StartTime),ReportTime=getdate() where ID=@p0",
                    r["ID"], status, status == 2 ? "MK:0001" : "", status == 20 ? "UNDELIV" : status == 10 ? "DELIVRD" : "", seconds);
            }
            int total = count[10] + count[20] + count[2];
            Exec("insert into tbl_vms_task_stat(UserID,InterfaceID,TaskID,CallTime,FeeTime,Success,Fails,Totalcount,Deductcount,Deducttime,CallingMobile,StatTime) "
                + "values(@p0,@p1,@p2,@p3,@p3,@p4,@p5,@p6,0,0,@p7,getdate())", s["UserID"], s["interfaceid"], s["taskid"], calltime, count[10], count[20] + count[2], total, s["CallingMobile"]);
            Exec("update tbl_vms_sub_task set status=2,success=@p1 where SubTaskID=@p0", s["SubTaskID"], count[10]);
            Exec("update tbl_vms_task set status=2,issend=2,success=(select sum(success) from tbl_vms_sub_task where taskid=@p0) where status=1 and taskid=@p0 "
                + "and taskid not in (select taskid from tbl_vms_sub_task where status in (-1,0,1))", s["taskid"]);
            Console.WriteLine("gateway: voice task " + s["taskid"] + " reported: " + count[10] + " answered, " + count[20] + " not answered, " + count[2] + " rejected");
        }
    }

    static void MmsSplit()
    {
        DataTable channel = Query("select top 1 interfaceid from tbl_interface where ismms=1 and errstatus=1 order by interfaceid");
        int interfaceid = channel.Rows.Count > 0 ? Int(channel.Rows[0][0]) : 0;
        foreach (DataRow t in Query("select * from tbl_mms_task where status=0 and isread=0 and issend=0").Rows)
        {
            // the numbers: the task's Mobiles, else the numbers file the send page wrote (NoFilePath, with Windows separators)
            string numbersFile = Convert.ToString(t["NoFilePath"]).Replace('\\', '/');
            string[] numbers = Numbers(Convert.ToString(t["Mobiles"]) != "" || !System.IO.File.Exists(numbersFile) ? t["Mobiles"] : System.IO.File.ReadAllText(numbersFile));
            Exec("insert into tbl_mms_sub_task(taskid,status,success,TotalCount,interfaceid,UserId,priority,islocked,MMFilePath,NoFilePath,MMFileRelativePath,NoFileRelativePath,TaskName,AtTime,Mobiles,CurrentIndex,createtime) "
                + "values(@p0,0,0,@p1,@p2,@p3,@p4,0,@p5,@p6,@p7,@p8,@p9,@p10,@p11,0,getdate())",
                t["taskid"], numbers.Length, interfaceid, t["UserID"], Int(t["priority"]), t["MMFilePath"], t["NoFilePath"], t["MMFileRelativePath"],
                t["NoFileRelativePath"], t["TaskName"], When(t["AtTime"]).ToString("yyyy-MM-dd HH:mm:ss"), string.Join(",", numbers));
            // the task's numbers by operator (移动 Cmnum/CmMobiles, 联通 Cunum/CuMobiles, 电信 Ctnum/CtMobiles), unless the send page
            // counted them (mmssend.aspx)
            Dictionary<string, int> by = new Dictionary<string, int> { { "yd", Int(t["Cmnum"]) }, { "lt", Int(t["Cunum"]) }, { "dx", Int(t["Ctnum"]) } };
            Dictionary<string, string> list = new Dictionary<string, string> { { "yd", Convert.ToString(t["CmMobiles"]) }, { "lt", Convert.ToString(t["CuMobiles"]) }, { "dx", Convert.ToString(t["CtMobiles"]) } };
            if (by["yd"] + by["lt"] + by["dx"] == 0)
                foreach (string n in numbers)
                    if (Carrier(n) != null) { by[Carrier(n)]++; list[Carrier(n)] += (list[Carrier(n)] == "" ? "" : ",") + n; }
            Exec("update tbl_mms_task set isread=1,issend=6,status=@p1,Remark=@p2,Cmnum=@p3,Cunum=@p4,Ctnum=@p5,CmMobiles=@p6,CuMobiles=@p7,CtMobiles=@p8,Mobiles=@p9 where taskid=@p0",
                t["taskid"], interfaceid == 0 ? 8 : 0, interfaceid == 0 ? "包含未分配通道" : "分包完成，待发送", by["yd"], by["lt"], by["dx"], list["yd"], list["lt"], list["dx"],
                string.Join(",", numbers));
            Console.WriteLine("gateway: mms task " + t["taskid"] + " split, channel " + interfaceid);
        }
        // a channel set by an operator (mmssetparentinterface.aspx) on a task that had none
        Exec("update tbl_mms_task set status=0,Remark='分包完成，待发送' where status=8 and taskid not in (select taskid from tbl_mms_sub_task where interfaceid=0)");
    }

    static void MmsSend()
    {
        DataTable subs = Query("select s.SubTaskID,s.interfaceid,s.Mobiles,t.taskid,t.UserID,t.TaskName,t.AtTime from tbl_mms_sub_task s inner join tbl_mms_task t on s.taskid=t.taskid "
            + "where s.status=0 and s.interfaceid<>0 and t.status in (0,1) and t.isread=1 and t.isaudit in (1,2)");
        foreach (DataRow s in subs.Rows)
        {
            DateTime start = When(s["AtTime"]);
            if (start > DateTime.Now) continue;
            string[] numbers = Numbers(s["Mobiles"]);
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            for (int i = 0; i < numbers.Length; i++)
            {
                Exec("insert into tbl_mms_log(MMsID,WeekIndex,Mobile,TaskID,TaskName,UserID,InterfaceID,Status,SendTime,SubmitErrorCode,ReportErrorCode) "
                    + "values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,0,getdate(),'','')",
                    stamp + s["SubTaskID"] + "-" + (i + 1), start.DayOfYear / 7, numbers[i], s["taskid"], s["TaskName"], s["UserID"], s["interfaceid"]);
            }
            Exec("update tbl_mms_sub_task set status=1,CurrentIndex=@p1 where SubTaskID=@p0", s["SubTaskID"], numbers.Length);
            Exec("update tbl_mms_task set status=1,issend=1 where taskid=@p0", s["taskid"]);
            Console.WriteLine("gateway: mms task " + s["taskid"] + " sent to " + numbers.Length + " numbers");
        }
    }

    static void MmsReport()
    {
        foreach (DataRow s in Query("select SubTaskID,taskid,interfaceid from tbl_mms_sub_task where status=1").Rows)
        {
            int[] count = new int[21];
            foreach (DataRow r in Query("select ID,Mobile from tbl_mms_log where TaskID=@p0 and InterfaceID=@p1 and Status=0", s["taskid"], s["interfaceid"]).Rows)
            {
                string mobile = Convert.ToString(r["Mobile"]);
                char last = mobile.Length > 0 ? mobile[mobile.Length - 1] : '0';
                int status = last == '4' ? 20 : last == '7' ? 2 : 10;
                count[status]++;
                Exec("update tbl_mms_log set Status=@p1,SubmitErrorCode=@p2,ReportErrorCode=@p3,DeliverTime=getdate() where ID=@p0",
                    r["ID"], status, status == 2 ? "MK:0001" : "", status == 20 ? "UNDELIV" : status == 10 ? "DELIVRD" : "");
                Exec("insert into tbl_mms_statues_temp(interfaceid,ErrorCode,mobile,userid,taskid,ReportTime,status) select InterfaceID,@p1,Mobile,UserID,TaskID,getdate(),@p2 from tbl_mms_log where ID=@p0",
                    r["ID"], status == 2 ? "MK:0001" : status == 20 ? "UNDELIV" : "DELIVRD", status);
            }
            Exec("update tbl_mms_sub_task set status=2,success=@p1 where SubTaskID=@p0", s["SubTaskID"], count[10]);
            Exec("insert into tbl_mms_task_stat(TaskID,InterfaceID,UserID,Count0,Count1,Count2,Count10,Count20,CountTotal,deductnum,StatTime) "
                + "select taskid,@p1,UserID,0,0,@p2,@p3,@p4,@p5,isnull(DeductNum,0),getdate() from tbl_mms_task where taskid=@p0",
                s["taskid"], s["interfaceid"], count[2], count[10], count[20], count[2] + count[10] + count[20]);
            Exec("update tbl_mms_task set status=2,issend=2,success=(select sum(success) from tbl_mms_sub_task where taskid=@p0) where status=1 and taskid=@p0 "
                + "and taskid not in (select taskid from tbl_mms_sub_task where status in (0,1))", s["taskid"]);
            Console.WriteLine("gateway: mms task " + s["taskid"] + " reported: " + count[10] + " delivered, " + count[20] + " undelivered, " + count[2] + " rejected");
        }
    }

    static void Archive()
    {
        foreach (DataRow t in Query("select taskid,createtime from tbl_sms_task where issend in (2,4) or (issend=3 and taskid not in "
            + "(select TaskID from tbl_sms_log where Status=0 and InterfaceID<>0))").Rows)
        {
            int week = When(t["createtime"]).DayOfYear / 7;
            Exec("insert into tbl_sms_task_log select * from tbl_sms_task where taskid=@p0", t["taskid"]);
            Exec("update tbl_sms_task_log set WeekIndex=@p1 where taskid=@p0", t["taskid"], week);
            Exec("insert into tbl_sms_sub_task_log select *,@p1 from tbl_sms_sub_task where parenttaskid=@p0", t["taskid"], week);
            Exec("delete from tbl_sms_sub_task where parenttaskid=@p0", t["taskid"]);
            Exec("delete from tbl_sms_task where taskid=@p0", t["taskid"]);
            Exec("declare @interface int exec FinishStatusTask @p0,'tbl_sms_log',@interface output", t["taskid"]);
        }
    }
}
