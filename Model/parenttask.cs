/*
 * Gathers everything one send task carries into a single serializable object. It holds ids, file
 * paths and a URL, message text and counts, delivery tallies, number lists split into several
 * groups with their counts, and many integer flags. Each property only stores and returns its own
 * field, except account and Account, which share one field. No member computes a count from a list
 * or checks one flag against another, so keeping pairs such as klmobile and klnum in step is the
 * caller's job.
 */
namespace Model
{
	using System;	
			
		[Serializable]
		public class parenttask
		{

			#region Model
			/// <summary>
			/// readerror sits beside errorMsg as a second free-text error string, and the two are
			/// set independently.
			/// </summary>
			private string _readerror;
			public string readerror
			{
				set{ _readerror=value;}
				get{return _readerror;}
			}
			private int _taskid;
			public int taskID
			{
				set{ _taskid=value;}
				get{return _taskid;}
			}
			/// <summary>
			/// _interfaceid is declared here, but its property interfaceID comes after the account
			/// pair below.
			/// </summary>
			private int _interfaceid;

            private string _account;
            public string account
            {
                set { _account = value; }
                get { return _account; }
            }
            /// <summary>
            /// Account and account read and write the same _account field, so assigning either one
            /// changes what both return. A serializer that walks public properties will write the
            /// same value under both names.
            /// </summary>
            public string Account { get { return _account; } set { _account = value; } }

			public int interfaceID
			{
				set{ _interfaceid=value;}
				get{return _interfaceid;}
			}
			/// <summary>
			/// userid and parentuserid are independent ints that default to 0; nothing here relates
			/// them or requires them to differ.
			/// </summary>
			private int _userid;
			public int userid
			{
				set{ _userid=value;}
				get{return _userid;}
			}
			private int _parentuserid;
			public int parentuserid
			{
				set{ _parentuserid=value;}
				get{return _parentuserid;}
			}
            private string _realname;
            public string realname
            {
                set { _realname = value; }
                get { return _realname; }
            }
            /// <summary>
            /// absolutepath, filepath, fileurl and statusfilepath are four separate strings, and
            /// none is derived from another, so moving a file means updating every one that refers
            /// to it.
            /// </summary>
            private string _absolutepath;
            public string absolutepath
            {
                set { _absolutepath = value; }
                get { return _absolutepath; }
            }
            private string _filepath;
            public string filepath
            {
                set { _filepath = value; }
                get { return _filepath; }
            }
            private string _klmobile;
            /// <summary>
            /// 空路由里的有效号码
            /// </summary>
            public string klmobile
            {
                set { _klmobile = value; }
                get { return _klmobile; }
            }
            /// <summary>
            /// klnum is not computed from klmobile; callers set both and must keep the count
            /// matching the numbers in the string.
            /// </summary>
            private int _klnum;

            public int klnum
            {
                set { _klnum = value; }
                get { return _klnum; }
            }
            private string _fileurl;
            public string fileurl
            {
                set { _fileurl = value; }
                get { return _fileurl; }
            }
            private string _statusfilepath;
            public string statusfilepath
            {
                set { _statusfilepath = value; }
                get { return _statusfilepath; }
            }
            private string _taskname;
            public string taskName
            {
                set { _taskname = value; }
                get { return _taskname; }
            }
            private string _msgcontent;
            public string msgContent
            {
                set { _msgcontent = value; }
                get { return _msgcontent; }
            }
            /// <summary>
            /// msgCount and num are plain counters with no link to msgContent or mobiles, and
            /// nothing recomputes them when the text or the list changes.
            /// </summary>
            private int _msgcount;
            public int msgCount
            {
                set { _msgcount = value; }
                get { return _msgcount; }
            }
            private int _num;
            public int num
            {
                set { _num = value; }
                get { return _num; }
            }
            private string _remark;
            public string remark
            {
                set { _remark = value; }
                get { return _remark; }
            }
            /// <summary>
            /// issend and the other flag-like fields are ints, not bools, and start at 0; any int
            /// value is accepted.
            /// </summary>
            private int _issend;
            public int issend
            {
                set { _issend = value; }
                get { return _issend; }
            }
            /// <summary>
            /// startTime is a string, while createTime is a DateTime that reads DateTime.MinValue
            /// until set, so the two cannot be compared without parsing.
            /// </summary>
            private string _starttime;
            public string startTime
            {
                set { _starttime = value; }
                get { return _starttime; }
            }
            private string _errormsg;
            public string errorMsg
            {
                set { _errormsg = value; }
                get { return _errormsg; }
            }
            /// <summary>
            /// success, returnsuccess, returnfail and noreturn are independent tallies; nothing
            /// here checks that they add up to num or any other total.
            /// </summary>
            private int _success;
            public int success
            {
                set { _success = value; }
                get { return _success; }
            }
            private System.DateTime _createtime;
            public System.DateTime createTime
            {
                set { _createtime = value; }
                get { return _createtime; }
            }
            private int _isread;
            public int isread
            {
                set { _isread = value; }
                get { return _isread; }
            }
            private int _iscall;
            public int iscall
            {
                set { _iscall = value; }
                get { return _iscall; }
            }
            /// <summary>
            /// priority is a plain int with no range check.
            /// </summary>
            private int _priority;
            public int priority
            {
                set { _priority = value; }
                get { return _priority; }
            }

            private int _returnsuccess;
            public int returnsuccess
            {
                set { _returnsuccess = value; }
                get { return _returnsuccess; }
            }

            private int _returnfail;
            public int returnfail
            {
                set { _returnfail = value; }
                get { return _returnfail; }
            }
            private int _noreturn;
            public int noreturn
            {
                set { _noreturn = value; }
                get { return _noreturn; }
            }
            private int _readnum;
            public int readnum
            {
                set { _readnum = value; }
                get { return _readnum; }
            }
            /// <summary>
            /// errnum pairs with errormobile below in the same way that klnum pairs with klmobile:
            /// the two are set separately and kept in step only by the caller.
            /// </summary>
            private int _errnum;
            /// <summary>
            /// 无效号码的数量
            /// </summary>
            public int errnum
            {
                set { _errnum = value; }
                get { return _errnum; }
            }
            private int _isrestore;
            /// <summary>
            /// 是否可还原，批量修改后，可还原
            /// </summary>
            public int isrestore
            {
                set { _isrestore = value; }
                get { return _isrestore; }
            }
            private string _errormobile;
            /// <summary>
            /// 无效号码
            /// </summary>
            public string errormobile
            {
                set { _errormobile = value; }
                get { return _errormobile; }
            }
            private int _isaudit;
            /// <summary>
            /// 是否审计成功
            /// </summary>
            public int isaudit
            {
                set { _isaudit = value; }
                get { return _isaudit; }
            }
            private int _isP2p;
            public int isP2p
            {
                set { _isP2p = value; }
                get { return _isP2p; }
            }
            /// <summary>
            /// BlackNum and BlackMobile, at the end of the class, form another count-and-list pair
            /// under the same rule, and BMDNum with BMDMobile is a further one.
            /// </summary>
            private int _blackNum;
            /// <summary>
            /// 黑名单号
            /// </summary>
            public int BlackNum
            {
                set { _blackNum = value; }
                get { return _blackNum; }
            }
            private int _weekIndex;
            /// <summary>
            /// 周期
            /// </summary>
            public int WeekIndex
            {
                set { _weekIndex = value; }
                get { return _weekIndex; }
            }

            private string _company;
            /// <summary>
            /// 企业名称
            /// </summary>
            public string Company
            {
                set { _company = value; }
                get { return _company; }
            }

            /// <summary>
            /// Extno is a string, so an extension is kept exactly as written, including any leading
            /// zeros.
            /// </summary>
            private string _extno;
            public string Extno
            {
                set { _extno = value; }
                get { return _extno; }
            }
            /// <summary>
            /// ydmobile, dxmobile and ltmobile each pair with a count declared below (ydnum, dxnum,
            /// ltnum). mobiles is a separate string, so nothing here joins the three lists into it
            /// or splits it back.
            /// </summary>
            private string _ydmobile;
            /// <summary>
            /// 移动手机号
            /// </summary>
            public string ydmobile
            {
                set { _ydmobile = value; }
                get { return _ydmobile; }
            }
            private string _dxmobile;
            /// <summary>
            /// 电信手机号
            /// </summary>
            public string dxmobile
            {
                set { _dxmobile = value; }
                get { return _dxmobile; }
            }
            private string _ltmobile;
            /// <summary>
            /// 联通手机号
            /// </summary>
            public string ltmobile
            {
                set { _ltmobile = value; }
                get { return _ltmobile; }
            }

            private string _mobiles;
            /// <summary>
            /// 手机号码
            /// </summary>
            public string mobiles
            {
                set { _mobiles = value; }
                get { return _mobiles; }
            }
            private int _dxnum;
            public int dxnum
            {
                set { _dxnum = value; }
                get { return _dxnum; }
            }
            private int _ltnum;
            public int ltnum
            {
                set { _ltnum = value; }
                get { return _ltnum; }
            }
            /// <summary>
            /// The backing field for ydnum is named _yd, not _ydnum, unlike its neighbours.
            /// </summary>
            private int _yd;
            public int ydnum
            {
                set { _yd = value; }
                get { return _yd; }
            }

            /// <summary>
            /// dealflags is separate from isdeal; both are plain ints, and neither changes when the
            /// other does.
            /// </summary>
            private int _dealflags;
            public int dealflags
            {
                set { _dealflags = value; }
                get { return _dealflags; }
            }

			/// <summary>
			/// BMDMobile and BMDNum are declared together here, with their properties after them;
			/// as with the other pairs, the count is not taken from the string.
			/// </summary>
			private string  _BMDMobile;
			private int _BMDNum;

            public string BMDMobile
            {
                set { _BMDMobile = value; }
                get { return _BMDMobile; }
            }
	        public int BMDNum
            {
                set { _BMDNum = value; }
                get { return _BMDNum; }
            }

            private int _isdeal;
            /// <summary>
            /// 是否已经被处理
            /// </summary>
            public int isdeal
            {
                set { _isdeal = value; }
                get { return _isdeal; }
            }
			/// <summary>
			/// DesignMsgId and DesignIsused are independent, so setting the id does not change the
			/// flag.
			/// </summary>
			private string _DesignMsgId;
			private int _DesignIsused;

			private string _blackMobile;

            public int DesignIsused
            {
                set { _DesignIsused = value; }
                get { return _DesignIsused; }
            }

			public string DesignMsgId
            {
                set { _DesignMsgId = value; }
                get { return _DesignMsgId; }
            }

			public string BlackMobile
			{
				set { _blackMobile = value; }
				get { return _blackMobile; }
			}
            #endregion Model

	}
}
