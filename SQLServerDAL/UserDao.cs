/*
 * Reads and writes user accounts in the SQL Server table tbl_user, plus the per-user link rows for
 * interfaces, packages and menus, through static calls on DbHelperSQL. Most statements are built
 * in a StringBuilder and bound to SqlParameter arrays whose values are filled by array index, so a
 * parameter's position in its array, not its place in the SQL text, decides which model field it
 * carries. Add and Update first call the isExists overloads and return -1 on an account clash
 * before writing anything. List methods splice caller-written filter fragments straight into the
 * SQL. The point, remainpoint and isusedpoint columns are set by Add and afterwards changed, among
 * the typed methods, only by UpdatePoint and UpdateParentPoint.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:user
	/// </summary>
    public class UserDao
	{
		/// <summary>
		/// The constructor has no body and the class keeps no instance state, so creating a new
		/// UserDao per call or sharing one behaves the same; each member works through DbHelperSQL
		/// alone.
		/// </summary>
		public UserDao()
		{}
        /// <summary>
        /// 查询用户表最大编号
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Hands the column name userid and the table name tbl_user to DbHelperSQL.GetMaxID and
            // returns its int unchanged; what comes back for an empty table is decided by that
            // helper.
            return DbHelperSQL.GetMaxID("userid", "tbl_user");
        }

        public string GetStringName(string SQLString)
        {
            // The caller supplies a whole SQL statement, which runs as is with no parameters. The
            // direct (string) cast yields null when GetSingle returns null, but throws
            // InvalidCastException if the first cell is any other non-string object, such as an
            // int value or DBNull, so the query must select a character column.
            return (string)DbHelperSQL.GetSingle(SQLString);
        }

		#region  BasicMethod

        /// <summary>
        /// 判断账号是否已经存在
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        public bool AccountExists(string account)
        {
            StringBuilder strSql=new StringBuilder();
            // Counts rows with this account regardless of isdelete, so a soft-deleted account
            // still reports as existing. The parameter is sized VarChar 50 while isExists(string)
            // uses 40; a string longer than the declared size is cut to that size when sent, so
            // the two checks can answer differently for accounts of 41 to 50 characters.
            strSql.Append("select count(1) from tbl_user");
            strSql.Append(" where account=@account ");
            SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,50)			};
            parameters[0].Value = account;

            // DbHelperSQL.Exists receives the count(1) query, and the boolean it derives from that
            // count is returned as is.
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 客户编辑
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int UpdateAccount(Model.user model)
        {
            // Rewrites most profile and setting columns of the row whose account equals
            // model.account. The account itself, the point balances, parentuserid, ismms,
            // custgroupid, sendForceSign, forceSign, userSign, seeOperater, seeRealname,
            // isreguser, mobilemaxsend, the white-group ids, setfocussignsort, the recharge fields
            // and userdefinetype are not in this SET list and keep their stored values.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update tbl_user set ");
            strSql.Append("password=@password,");
            strSql.Append("realname=@realname,");
            strSql.Append("telephone=@telephone,");
            strSql.Append("mobile=@mobile,");
            strSql.Append("qq=@qq,");
            strSql.Append("email=@email,");
            strSql.Append("company=@company,");
            strSql.Append("payinfo=@payinfo,");
            strSql.Append("iscall=@iscall,");
            strSql.Append("islongsms=@islongsms,");
            strSql.Append("issub=@issub,");
            strSql.Append("price=@price,");
            strSql.Append("charge=@charge,");
            strSql.Append("isdownload=@isdownload,");
            strSql.Append("isstatus=@isstatus,");
            strSql.Append("manager=@manager,");
            strSql.Append("deduct=@deduct,");
            strSql.Append("usertype=@usertype,");
            // Several columns share one Append here; each fragment still ends in a comma because
            // the SET list continues past it.
            strSql.Append("smslong=@smslong,businessuserid=@businessuserid,financialuserid=@financialuserid,serviceuserid=@serviceuserid,");
            strSql.Append("isaudit=@isaudit,");
            strSql.Append("isalarm=@isalarm,");
            strSql.Append("isshowinterface=@isshowinterface,");
            strSql.Append("isrestore=@isrestore,");
            strSql.Append("subpackage=@subpackage,");
            strSql.Append("auditnum=@auditnum,");
            strSql.Append("isaccumulate=@isaccumulate,");
            strSql.Append("accumulate=@accumulate,");
            strSql.Append("previoustime=@previoustime,");
            strSql.Append("isreissue=@isreissue,");
            strSql.Append("manageruserid=@manageruserid,");
            strSql.Append("isresend=@isresend,");
            strSql.Append("deductstart=@deductstart,");
            strSql.Append("interfaceGroupId=@interfaceGroupId,");
            strSql.Append("interfaceMMSGroupId=@interfaceMMSGroupId,");
            strSql.Append("iscollectwhite=@iscollectwhite,");
            strSql.Append("isusewhite=@isusewhite, ");
            strSql.Append("useBackSeg=@useBackSeg, ");
            strSql.Append("extno=@extno, ");
            strSql.Append("showupTime=@showupTime, ");
            strSql.Append("valiipaddruse=@valiipaddruse, ");
            strSql.Append("valiipaddr=@valiipaddr,");
            strSql.Append("priority=@priority,");
            strSql.Append("useBlack=@useBlack,");
            strSql.Append("useForceInterface=@useForceInterface,");

            strSql.Append("companyAddr=@companyAddr,");
     
            strSql.Append("isbtnfilter=@isbtnfilter,");
            strSql.Append("isbtnsecfilter=@isbtnsecfilter,");
            strSql.Append("isbtnsame=@isbtnsame,");
            strSql.Append("isqueryphone=@isqueryphone,");
            strSql.Append("isqueryvoucher=@isqueryvoucher,");
            strSql.Append("isresource=@isresource,");
            strSql.Append("mmsprice=@mmsprice,");
            strSql.Append("isfileresource=@isfileresource,");
            strSql.Append("isordersms=@isordersms,");
            strSql.Append("conntectsign=@conntectsign,");
            strSql.Append("isrepeat=@isrepeat,");
            strSql.Append("isshouwaccount=@isshouwaccount,");
            strSql.Append("seeVoucherMark=@seeVoucherMark,");
            strSql.Append("useMobileArea=@useMobileArea,");

            strSql.Append("SeeSubmitRe=@SeeSubmitRe,");
            strSql.Append("SeeSendRe=@SeeSendRe,");
            strSql.Append("mustSign=@mustSign,");
            strSql.Append("minNum=@minNum,");
            strSql.Append("maxNum=@maxNum,");
            strSql.Append("showPU=@showPU,");
            strSql.Append("showBU=@showBU,");
            strSql.Append("remark=@remark,");

            strSql.Append("Vmsprice=@Vmsprice,");
            strSql.Append("Vmsremainpoint=@Vmsremainpoint,");
            strSql.Append("Vmsisusedpoint=@Vmsisusedpoint,");
            strSql.Append("Vmspoint=@Vmspoint,");
            strSql.Append("InterfacevmsGroupId=@InterfacevmsGroupId,");
            strSql.Append("Vmsrepoint=@Vmsrepoint,");
            strSql.Append("Returnvmspoint=@Returnvmspoint,");
            strSql.Append("Isvms=@Isvms,");
            strSql.Append("useForceInterface2=@useForceInterface2, ");


            strSql.Append("getreportmotype=@getreportmotype, ");
            strSql.Append("reporturls=@reporturls, ");
            strSql.Append("mourls=@mourls, ");
            strSql.Append("sendForceSignLocs=@sendForceSignLocs, ");
            strSql.Append("sendForceSignAuto=@sendForceSignAuto, ");
            strSql.Append("minsendnum=@minsendnum, ");
            strSql.Append("minsenddedcut=@minsenddedcut, ");
            strSql.Append("minsendsorts=@minsendsorts, ");
            strSql.Append("minsendused=@minsendused, ");
            strSql.Append("minsendwaits=@minsendwaits, ");
            strSql.Append("showdedcutes=@showdedcutes, ");
            strSql.Append("dedcutescont=@dedcutescont, ");

              // The final SET entry carries no trailing comma because WHERE follows, so a column
              // added after it must also add a comma to this line.
              strSql.Append("packageGroupId=@packageGroupId ");
            // The row is located by account, not by userid. An account that matches no row updates
            // nothing, and if several rows share the account, soft-deleted ones included, all of
            // them are rewritten.
            strSql.Append(" where account=@account ");
            // Parameters bind to placeholders by name, so @account can sit first here although the
            // SQL names it last. Values are assigned below by position, so inserting or removing
            // an entry in this array shifts every later index in the assignment block, which must
            // be changed to match. The array holds 93 entries, indices 0 to 92.
            SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,30),
					new SqlParameter("@password", SqlDbType.VarChar,32),
					new SqlParameter("@realname", SqlDbType.VarChar,60),
					new SqlParameter("@telephone", SqlDbType.VarChar,30),
					new SqlParameter("@mobile", SqlDbType.VarChar,30),
					new SqlParameter("@qq", SqlDbType.VarChar,15),
					new SqlParameter("@email", SqlDbType.VarChar,50),
					new SqlParameter("@company", SqlDbType.VarChar,50),
					new SqlParameter("@payinfo", SqlDbType.TinyInt,1),
					new SqlParameter("@iscall", SqlDbType.VarChar,10),
					new SqlParameter("@islongsms", SqlDbType.Int,4),
					new SqlParameter("@issub", SqlDbType.Int,4),
					new SqlParameter("@price", SqlDbType.Decimal,9),
					new SqlParameter("@charge", SqlDbType.TinyInt,1),
					new SqlParameter("@isdownload", SqlDbType.Int,4),
					new SqlParameter("@isstatus", SqlDbType.Int,4),
					new SqlParameter("@manager", SqlDbType.VarChar,50),
					new SqlParameter("@deduct", SqlDbType.Int,4),
                    new SqlParameter("@usertype", SqlDbType.Int,4),
					new SqlParameter("@smslong", SqlDbType.Int,4),
                    new SqlParameter("@businessuserid", SqlDbType.Int,4),
					new SqlParameter("@financialuserid", SqlDbType.Int,4),
					new SqlParameter("@serviceuserid", SqlDbType.Int,4),
                     new SqlParameter("@isaudit", SqlDbType.TinyInt,1),
					new SqlParameter("@isalarm", SqlDbType.TinyInt,1),
					new SqlParameter("@isshowinterface", SqlDbType.TinyInt,1),
					new SqlParameter("@isrestore", SqlDbType.TinyInt,1),
					new SqlParameter("@subpackage", SqlDbType.Int,4),
					new SqlParameter("@auditnum", SqlDbType.Int,4),
					new SqlParameter("@isaccumulate", SqlDbType.Int,1),
					new SqlParameter("@accumulate", SqlDbType.Int,1),
					new SqlParameter("@previoustime", SqlDbType.Int,4),
					new SqlParameter("@isreissue", SqlDbType.Int,4),
					new SqlParameter("@manageruserid", SqlDbType.Int,4),
                    new SqlParameter("@isresend", SqlDbType.Int,4),
                    new SqlParameter("@deductstart", SqlDbType.Int,4),
					new SqlParameter("@interfaceGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceMMSGroupId", SqlDbType.Int,4),
					new SqlParameter("@iscollectwhite", SqlDbType.Int,4),
					new SqlParameter("@isusewhite", SqlDbType.Int,4),
					new SqlParameter("@useBackSeg", SqlDbType.Int,4),
					new SqlParameter("@extno", SqlDbType.VarChar,32),
					new SqlParameter("@showupTime", SqlDbType.VarChar,32),
					new SqlParameter("@valiipaddruse", SqlDbType.VarChar,32),
					new SqlParameter("@valiipaddr", SqlDbType.Int,4),
					new SqlParameter("@priority", SqlDbType.Int,4),
					new SqlParameter("@useBlack", SqlDbType.Int,4),
					new SqlParameter("@useForceInterface", SqlDbType.Int,4),

					new SqlParameter("@companyAddr", SqlDbType.VarChar,512),
					
					new SqlParameter("@isbtnfilter", SqlDbType.Int,4),
					new SqlParameter("@isbtnsecfilter", SqlDbType.Int,4),
					new SqlParameter("@isbtnsame", SqlDbType.Int,4),
					new SqlParameter("@isqueryphone", SqlDbType.Int,4),
					new SqlParameter("@isqueryvoucher", SqlDbType.Int,4),
					new SqlParameter("@isresource", SqlDbType.Int,4),
					new SqlParameter("@mmsprice", SqlDbType.Decimal,9),
					new SqlParameter("@isfileresource", SqlDbType.Int,4),
					new SqlParameter("@isordersms", SqlDbType.Int,4),
					new SqlParameter("@conntectsign", SqlDbType.Int,4),
					new SqlParameter("@isrepeat", SqlDbType.Int,4),
					new SqlParameter("@isshouwaccount", SqlDbType.Int,4),
					new SqlParameter("@seeVoucherMark", SqlDbType.Int,4),
					new SqlParameter("@useMobileArea", SqlDbType.Int,4),
					new SqlParameter("@SeeSubmitRe", SqlDbType.Int,4),
					new SqlParameter("@SeeSendRe", SqlDbType.Int,4),
					new SqlParameter("@mustSign", SqlDbType.Int,4),
					new SqlParameter("@minNum", SqlDbType.Int,4),
					new SqlParameter("@maxNum", SqlDbType.Int,4),
					new SqlParameter("@showPU", SqlDbType.Int,4),
					new SqlParameter("@showBU", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,1000),
                    new SqlParameter("@Vmsprice", SqlDbType.Decimal,9),
					new SqlParameter("@Vmsremainpoint", SqlDbType.Int,4),
					new SqlParameter("@Vmsisusedpoint", SqlDbType.Int,4),
					new SqlParameter("@Vmspoint", SqlDbType.Int,4),
					new SqlParameter("@InterfacevmsGroupId", SqlDbType.Int,4),
					new SqlParameter("@Vmsrepoint", SqlDbType.Int,4),
					new SqlParameter("@Returnvmspoint", SqlDbType.Int,4),
					new SqlParameter("@Isvms", SqlDbType.Int,4),
					new SqlParameter("@useForceInterface2", SqlDbType.Int,4),
                     new SqlParameter("@getreportmotype", SqlDbType.Int,4),
					new SqlParameter("@reporturls", SqlDbType.VarChar,512),
					new SqlParameter("@mourls", SqlDbType.VarChar,512),
					new SqlParameter("@sendForceSignLocs", SqlDbType.Int,4),
					new SqlParameter("@sendForceSignAuto", SqlDbType.Int,4),
					new SqlParameter("@minsendnum", SqlDbType.Int,4),
					new SqlParameter("@minsenddedcut", SqlDbType.Int,4),
					new SqlParameter("@minsendsorts", SqlDbType.Int,4),
					new SqlParameter("@minsendused", SqlDbType.Int,4),
					new SqlParameter("@minsendwaits", SqlDbType.Int,4),
					new SqlParameter("@showdedcutes", SqlDbType.Int,4),
					new SqlParameter("@dedcutescont", SqlDbType.Int,4),
					      new SqlParameter("@packageGroupId", SqlDbType.Int,4)
					};

            // Each index must point at the parameter of the same name above; for example index 40
            // is @useBackSeg and takes model.UseBackSeg. A SqlParameter whose Value is a C# null
            // counts as not supplied and the server rejects the command, so reference-typed model
            // fields used here must not be null.
            parameters[0].Value = model.account;
            parameters[1].Value = model.password;
            parameters[2].Value = model.realname;
            parameters[3].Value = model.telephone;
            parameters[4].Value = model.mobile;
            parameters[5].Value = model.qq;
            parameters[6].Value = model.email;
            parameters[7].Value = model.company;
            parameters[8].Value = model.payinfo;
            parameters[9].Value = model.iscall;
            parameters[10].Value = model.islongsms;
            parameters[11].Value = model.issub;
            parameters[12].Value = model.price;
            parameters[13].Value = model.charge;
            parameters[14].Value = model.isdownload;
            parameters[15].Value = model.isstatus;
            parameters[16].Value = model.manager;
            parameters[17].Value = model.deduct;
            parameters[18].Value = model.usertype;
            parameters[19].Value = model.smslong;
            parameters[20].Value = model.businessuserid;
            parameters[21].Value = model.financialuserid;
            parameters[22].Value = model.serviceuserid;
            parameters[23].Value = model.isaudit;
            parameters[24].Value = model.isalarm;
            parameters[25].Value = model.isshowinterface;
            parameters[26].Value = model.isrestore;
            parameters[27].Value = model.subpackage;
            parameters[28].Value = model.auditnum;
            parameters[29].Value = model.isaccumulate;
            parameters[30].Value = model.accumulate;
            parameters[31].Value = model.previoustime;
            parameters[32].Value = model.isreissue;
            parameters[33].Value = model.manageruserid;
            parameters[34].Value = model.isresend;
            parameters[35].Value = model.deductstart;
            parameters[36].Value = model.interfaceGroupId;
            parameters[37].Value = model.interfaceMMSGroupId;
            parameters[38].Value = model.iscollectwhite;
            parameters[39].Value = model.isusewhite;
            parameters[40].Value = model.UseBackSeg;
            parameters[41].Value = model.extno;
            parameters[42].Value = model.showupTime;
            parameters[43].Value = model.valiipaddruse;
            parameters[44].Value = model.valiipaddr;
            parameters[45].Value = model.Priority;
            parameters[46].Value = model.UseBlack;
            parameters[47].Value = model.UseForceInterface;

            parameters[48].Value = model.companyAddr;
            
            parameters[49].Value = model.isbtnfilter;
            parameters[50].Value = model.isbtnsecfilter;
            parameters[51].Value = model.isbtnsame;
            parameters[52].Value = model.isqueryphone;
            parameters[53].Value = model.isqueryvoucher;
            parameters[54].Value = model.isresource;
            parameters[55].Value = model.mmsprice;
            parameters[56].Value = model.isfileresource;
            parameters[57].Value = model.isordersms;
            parameters[58].Value = model.conntectsign;
            parameters[59].Value = model.isrepeat;
            parameters[60].Value = model.isshouwaccount;
            parameters[61].Value = model.SeeVoucherMark;
            parameters[62].Value = model.UseMobileArea;
            parameters[63].Value = model.SeeSubmitRe;
            parameters[64].Value = model.SeeSendRe;
            parameters[65].Value = model.MustSign;
            parameters[66].Value = model.MinNum;
            parameters[67].Value = model.MaxNum;
            parameters[68].Value = model.ShowPU;
            parameters[69].Value = model.ShowBU;
            parameters[70].Value = model.Remark;
            parameters[71].Value = model.Vmsprice;
            parameters[72].Value = model.Vmsremainpoint;
            parameters[73].Value = model.Vmsisusedpoint;
            parameters[74].Value = model.Vmspoint;
            parameters[75].Value = model.InterfacevmsGroupId;
            parameters[76].Value = model.Vmsrepoint;
            parameters[77].Value = model.Returnvmspoint;
            parameters[78].Value = model.Isvms;
            parameters[79].Value = model.UseForceInterface2;
            parameters[80].Value = model.getreportmotype;
            parameters[81].Value = model.reporturls;
            parameters[82].Value = model.mourls;
            parameters[83].Value = model.sendForceSignLocs;
            parameters[84].Value = model.sendForceSignAuto;
            parameters[85].Value = model.minsendnum;
            parameters[86].Value = model.minsenddedcut;
            parameters[87].Value = model.minsendsorts;
            parameters[88].Value = model.minsendused;
            parameters[89].Value = model.minsendwaits;
            parameters[90].Value = model.showdedcutes;
            parameters[91].Value = model.dedcutescont;
            parameters[92].Value = model.packageGroupId;

            // The SET text and the parameter array are built independently: a placeholder with no
            // matching parameter fails at the server, so both sides must change together.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
          /// <summary>
        /// 是否存在客户
        /// </summary>
        /// <returns></returns>
        public bool Exists(int userid)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // Looks the row up by userid and, like the account checks, does not test isdelete, so
            // a soft-deleted user still counts as existing.
            strSql.Append(" where userid=@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
            parameters[0].Value = userid;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在下级客户
        /// </summary>
        /// <returns></returns>
        public bool IsSubExists(int userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // Matches rows whose parentuserid equals the given id, so it answers whether this user
            // has any child accounts. Soft-deleted children still count, since isdelete is not
            // tested.
            strSql.Append(" where parentuserid=@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int, 4)			};
            parameters[0].Value = userid;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 是否存在
		/// </summary>
		/// <param name="account"></param>
        /// <param name="password"></param>
		public bool  isExists(string account,string password,string userid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_user");
			// All three conditions must hold on one row. @userid is declared VarChar while
			// Exists(int) binds userid as Int, so SQL Server converts the string for the
			// comparison; a non-numeric string such as "abc" then raises a conversion error rather
			// than returning false.
			strSql.Append(" where account=@account and password=@password and userid=@userid");
			SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,40),
					new SqlParameter("@password", SqlDbType.VarChar,40),
					new SqlParameter("@userid", SqlDbType.VarChar,40)			};
			parameters[0].Value = account;
			parameters[1].Value = password;
			parameters[2].Value = userid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="account"></param>
        public bool isExists(string account, string password)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // The password is compared in exactly the form passed, so it must be in the same form
            // that Add, Update, UpdateAccount or UpdatePass stored. Soft-deleted rows still match.
            strSql.Append(" where account=@account and password=@password ");
            SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,40),
					new SqlParameter("@password", SqlDbType.VarChar,40)			};
            parameters[0].Value = account;
            parameters[1].Value = password;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该账号
        /// </summary>
        /// <param name="account"></param>
        public bool isExists(string account)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // Add relies on this overload to refuse duplicate accounts. Because isdelete is not
            // filtered, an account soft-deleted through Delete still blocks creation of a new user
            // with the same account.
            strSql.Append(" where account=@account ");
            SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,40)			};
            parameters[0].Value = account;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在此账号
        /// </summary>
        /// <param name="account"></param>
        /// <param name="userid"></param>
        public bool isExists(string account, int userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // The userid<>@userid condition leaves the caller's own row out, so Update can keep an
            // unchanged account. Example: account "abc" is held by userid 5; called with ("abc",
            // 5) this returns false, with ("abc", 6) it returns true and Update then returns -1.
            strSql.Append(" where account=@account and userid<>@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,40),
					new SqlParameter("@userid", SqlDbType.Int,4)	};
            parameters[0].Value = account;
            parameters[1].Value = userid;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在分机号
        /// </summary>
        /// <param name="extno"></param>
        /// <param name="userid"></param>
        public bool isExistExtno(string extno, int userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // Applies the same own-row exclusion to the extno column: it reports whether any other
            // user, deleted or not, already holds this extension number.
            strSql.Append(" where extno=@extno and userid<>@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@extno", SqlDbType.VarChar,40),
					new SqlParameter("@userid", SqlDbType.Int,4)	};
            parameters[0].Value = extno;
            parameters[1].Value = userid;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在分机号
        /// </summary>
        /// <param name="extno"></param>
        public bool isExistExtno(string extno)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_user");
            // Checks extno across all rows with no exclusion, so it fits a user not yet inserted;
            // an existing user checking its own extno would find its own row and get true.
            strSql.Append(" where extno=@extno");
            SqlParameter[] parameters = {
					new SqlParameter("@extno", SqlDbType.VarChar,40)			};
            parameters[0].Value = extno;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int AddInterface(string userid,string interfaceid,string ismms)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_userinterface(");
			strSql.Append("userid,interfaceid,ismms)");
			strSql.Append(" values (");
			strSql.Append("@userid,@interfaceid,@ismms)");
			// SCOPE_IDENTITY() runs in the same batch and scope as the insert, so it yields the
			// identity generated by this insert rather than one produced by a trigger or another
			// session.
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.VarChar,30),
					new SqlParameter("@interfaceid", SqlDbType.VarChar,32),
					new SqlParameter("@ismms", SqlDbType.VarChar,32)};
			parameters[0].Value = userid;
			parameters[1].Value = interfaceid;
			parameters[2].Value = ismms;

			// GetSingle's first cell carries the new identity. SCOPE_IDENTITY returns a numeric
			// value that arrives as a decimal, which is why Convert.ToInt32 is used instead of a
			// cast.
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			// A null result maps to 0, so callers can read 0 as no id obtained and a positive
			// number as the new row's identity.
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddPackages(string userid, string packageid, string ismms)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_userpackage ");
            strSql.Append("(userid,packageid,ismms) ");
            strSql.Append("values ");
            strSql.Append("(@userid,@packageid,@ismms); ");
            // Same insert-then-SCOPE_IDENTITY batch as AddInterface, aimed at tbl_userpackage. All
            // three values are sent as VarChar; for any numeric column the server converts the
            // string, and a non-numeric string fails there.
            strSql.Append("select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.VarChar,30),
					new SqlParameter("@packageid", SqlDbType.VarChar,32),
					new SqlParameter("@ismms", SqlDbType.VarChar,32)};
            parameters[0].Value = userid;
            parameters[1].Value = packageid;
            parameters[2].Value = ismms;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int AddMenu(string userid,string menuid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_usermenu(");
			strSql.Append("userid,menuid)");
			strSql.Append(" values (");
			// Links one menu to one user in tbl_usermenu. Nothing here checks for an existing
			// identical pair, so calling twice with the same values inserts two rows unless a
			// table constraint refuses the second.
			strSql.Append("@userid,@menuid)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.VarChar,30),
					new SqlParameter("@menuid", SqlDbType.VarChar,32)};
			parameters[0].Value = userid;
			parameters[1].Value = menuid;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int AddMenuclient(string userid,string menuid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_usermenu_client(");
			strSql.Append("userid,menuid)");
			strSql.Append(" values (");
			// Mirrors AddMenu for tbl_usermenu_client, the table GetUserMenuclientList reads; the
			// two menu tables are separate, and writing one leaves the other untouched.
			strSql.Append("@userid,@menuid)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.VarChar,30),
					new SqlParameter("@menuid", SqlDbType.VarChar,32)};
			parameters[0].Value = userid;
			parameters[1].Value = menuid;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.user model)
		{
             // Returns -1 before any insert when the account is present in any row, soft-deleted
             // ones included. Results therefore split three ways: -1 for a taken account, 0 when
             // no identity came back, and the new userid otherwise.
             if (isExists(model.account))
            {
                return -1;
            }

			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_user(");

			// Column list and VALUES list pair up by position in SQL, so each column here must sit
			// at the same place as its expression below; activetime pairs with the first getdate()
			// and rechargemessagetime with the second.
			strSql.Append("account,password,realname,telephone,mobile,qq,email,point,isusedpoint,company,parentuserid,payinfo,price,remainpoint,iscall,islongsms,issub,charge,isstatus,isdownload,manager,deduct,smslong,usertype,ismms,businessuserid,financialuserid,serviceuserid,isaudit,isalarm,isshowinterface,isrestore,subpackage,auditnum,isaccumulate,accumulate,previoustime,isreissue,manageruserid,isresend,deductstart,interfaceGroupId,interfaceMMSGroupId,sendForceSign,forceSign,userSign, iscollectwhite, isusewhite,useBackSeg,extno,smsrepoint,mmsrepoint,showupTime,valiipaddruse,valiipaddr,priority,useBlack,useForceInterface,companyAddr,isbtnfilter,isbtnsecfilter,isbtnsame,isqueryphone,isqueryvoucher,isresource,mmsprice,isfileresource,custgroupid,isordersms,conntectsign,isrepeat,isshouwaccount,seeOperater,seeRealname,seeVoucherMark,useMobileArea,SeeSubmitRe,SeeSendRe,mustSign,minNum,maxNum,showPU,showBU,remark,Vmsprice,Vmsremainpoint,Vmsisusedpoint,Vmspoint,InterfacevmsGroupId,Vmsrepoint,Returnvmspoint,Isvms,");
			strSql.Append("useForceInterface2, getreportmotype, reporturls, mourls, sendForceSignLocs, ");
			strSql.Append("sendForceSignAuto, minsendnum, minsenddedcut, minsendsorts, minsendused, minsendwaits, ");
			strSql.Append("showdedcutes, dedcutescont, mobilemaxsend, packageGroupId, interfaceSmsWhiteGroupId, ");
			strSql.Append("interfaceMmsWhiteGroupId, interfaceVmsWhiteGroupId, setfocussignsort, ");
			strSql.Append("activetime, rechargemessage, rechargemessageused, rechargemessagetime, containstextused, ");
			      strSql.Append("userdefinetype ");
			strSql.Append(") ");
			strSql.Append(" values (");
			strSql.Append("@account,@password,@realname,@telephone,@mobile,@qq,@email,@point,@isusedpoint,@company,@parentuserid,@payinfo,@price,@remainpoint,@iscall,@islongsms,@issub,@charge,@isstatus,@isdownload,@manager,@deduct,@smslong,@usertype,@ismms,@businessuserid,@financialuserid,@serviceuserid,@isaudit,@isalarm,@isshowinterface,@isrestore,@subpackage,@auditnum,@isaccumulate,@accumulate,@previoustime,@isreissue,@manageruserid,@isresend,@deductstart,@interfaceGroupId,@interfaceMMSGroupId,@sendForceSign,@forceSign,@userSign,@iscollectwhite, @isusewhite,@useBackSeg,@extno,@smsrepoint,@mmsrepoint,@showupTime,@valiipaddruse,@valiipaddr,@priority,@useBlack,@useForceInterface,@companyAddr,@isbtnfilter,@isbtnsecfilter,@isbtnsame,@isqueryphone,@isqueryvoucher,@isresource,@mmsprice,@isfileresource,@custgroupid,@isordersms,@conntectsign,@isrepeat,@isshouwaccount,@seeOperater,@seeRealname,@seeVoucherMark,@useMobileArea,@SeeSubmitRe,@SeeSendRe,@mustSign,@minNum,@maxNum,@showPU,@showBU,@remark,@Vmsprice,@Vmsremainpoint,@Vmsisusedpoint,@Vmspoint,@InterfacevmsGroupId,@Vmsrepoint,@Returnvmspoint,@Isvms,");
			strSql.Append("@useForceInterface2, @getreportmotype, @reporturls, @mourls, @sendForceSignLocs, ");
			strSql.Append("@sendForceSignAuto, @minsendnum, @minsenddedcut, @minsendsorts, @minsendused, @minsendwaits, ");
			strSql.Append("@showdedcutes, @dedcutescont, @mobilemaxsend, @packageGroupId, @interfaceSmsWhiteGroupId, ");
			strSql.Append("@interfaceMmsWhiteGroupId, @interfaceVmsWhiteGroupId, @setfocussignsort, ");
			// activetime and rechargemessagetime take getdate() instead of a parameter, so they
			// record the database server's local clock at insert time and no model field feeds
			// them.
			strSql.Append("getdate(), @rechargemessage, @rechargemessageused, getdate(), @containstextused, ");
			     strSql.Append("@userdefinetype ");
			strSql.Append(") ");


			// Appended after the closing parenthesis so the insert and the identity read run as
			// one batch; the single value GetSingle returns is this id column.
			strSql.Append(";select SCOPE_IDENTITY() as id");
			// 115 entries, indices 0 to 114, named after the placeholders above. Their order
			// matters only for the index-based assignments that follow, not for SQL binding.
			SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,30),
					new SqlParameter("@password", SqlDbType.VarChar,32),
					new SqlParameter("@realname", SqlDbType.VarChar,60),
					new SqlParameter("@telephone", SqlDbType.VarChar,30),
					new SqlParameter("@mobile", SqlDbType.VarChar,30),
					new SqlParameter("@qq", SqlDbType.VarChar,15),
					new SqlParameter("@email", SqlDbType.VarChar,50),
					new SqlParameter("@point", SqlDbType.Int,4),
					new SqlParameter("@isusedpoint", SqlDbType.Int,4),
					new SqlParameter("@company", SqlDbType.VarChar,50),
					new SqlParameter("@parentuserid", SqlDbType.Int,4),
					new SqlParameter("@payinfo", SqlDbType.TinyInt,1),
					new SqlParameter("@price", SqlDbType.Decimal,9),
					new SqlParameter("@remainpoint", SqlDbType.Int,4),
					new SqlParameter("@iscall", SqlDbType.Int,4),
					new SqlParameter("@islongsms", SqlDbType.Int,4),
					new SqlParameter("@issub", SqlDbType.Int,4),
					new SqlParameter("@charge", SqlDbType.TinyInt,1),
					new SqlParameter("@isstatus", SqlDbType.Int,4),
					new SqlParameter("@isdownload", SqlDbType.Int,4),
					new SqlParameter("@manager", SqlDbType.VarChar,50),
					new SqlParameter("@deduct", SqlDbType.Int,4),
					new SqlParameter("@smslong", SqlDbType.Int,4),
					new SqlParameter("@usertype", SqlDbType.Int,4),
                      new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@businessuserid", SqlDbType.Int,4),
					new SqlParameter("@financialuserid", SqlDbType.Int,4),
					new SqlParameter("@serviceuserid", SqlDbType.Int,4),
                     new SqlParameter("@isaudit", SqlDbType.TinyInt,1),
					new SqlParameter("@isalarm", SqlDbType.TinyInt,1),
					new SqlParameter("@isshowinterface", SqlDbType.TinyInt,1),
					new SqlParameter("@isrestore", SqlDbType.TinyInt,1),
					new SqlParameter("@subpackage", SqlDbType.Int,4),
					new SqlParameter("@auditnum", SqlDbType.Int,4),
					new SqlParameter("@isaccumulate", SqlDbType.Int,1),
					new SqlParameter("@accumulate", SqlDbType.Int,1),
					new SqlParameter("@previoustime", SqlDbType.Int,4),
					new SqlParameter("@isreissue", SqlDbType.Int,4),
					new SqlParameter("@manageruserid", SqlDbType.Int,4),
                    new SqlParameter("@isresend", SqlDbType.Int,4),
                      new SqlParameter("@deductstart", SqlDbType.Int,4),
					new SqlParameter("@interfaceGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceMMSGroupId", SqlDbType.Int,4),
					new SqlParameter("@sendForceSign", SqlDbType.Int,4),
					new SqlParameter("@forceSign", SqlDbType.VarChar,255),
					new SqlParameter("@userSign", SqlDbType.VarChar,255),
					new SqlParameter("@iscollectwhite", SqlDbType.Int,4),
					new SqlParameter("@isusewhite", SqlDbType.Int,4),
					new SqlParameter("@useBackSeg", SqlDbType.Int,4),
					new SqlParameter("@extno", SqlDbType.VarChar,32),
					new SqlParameter("@smsrepoint", SqlDbType.Int,4),
					new SqlParameter("@mmsrepoint", SqlDbType.Int,4),
					new SqlParameter("@showupTime", SqlDbType.VarChar,32),
					new SqlParameter("@valiipaddruse", SqlDbType.VarChar,32),
					new SqlParameter("@valiipaddr", SqlDbType.Int,4),
					new SqlParameter("@priority", SqlDbType.Int,4),
					new SqlParameter("@useBlack", SqlDbType.Int,4),
					new SqlParameter("@useForceInterface", SqlDbType.Int,4),

					new SqlParameter("@companyAddr", SqlDbType.VarChar,512),
					
					new SqlParameter("@isbtnfilter", SqlDbType.Int,4),
					new SqlParameter("@isbtnsecfilter", SqlDbType.Int,4),
					new SqlParameter("@isbtnsame", SqlDbType.Int,4),
					new SqlParameter("@isqueryphone", SqlDbType.Int,4),
					new SqlParameter("@isqueryvoucher", SqlDbType.Int,4),
					new SqlParameter("@isresource", SqlDbType.Int,4),
					new SqlParameter("@mmsprice", SqlDbType.Decimal,9),
					new SqlParameter("@isfileresource", SqlDbType.Int,4),
					new SqlParameter("@custgroupid", SqlDbType.Int,4),
					new SqlParameter("@isordersms", SqlDbType.Int,4),
					new SqlParameter("@conntectsign", SqlDbType.Int,4),
					new SqlParameter("@isrepeat", SqlDbType.Int,4),
					new SqlParameter("@isshouwaccount", SqlDbType.Int,4),
					new SqlParameter("@seeOperater", SqlDbType.Int,4),
					new SqlParameter("@seeRealname", SqlDbType.Int,4),
					new SqlParameter("@seeVoucherMark", SqlDbType.Int,4),
					new SqlParameter("@useMobileArea", SqlDbType.Int,4),
					new SqlParameter("@SeeSubmitRe", SqlDbType.Int,4),
					new SqlParameter("@SeeSendRe", SqlDbType.Int,4),
					new SqlParameter("@mustSign", SqlDbType.Int,4),
					new SqlParameter("@minNum", SqlDbType.Int,4),
					new SqlParameter("@maxNum", SqlDbType.Int,4),
					new SqlParameter("@showPU", SqlDbType.Int,4),
					new SqlParameter("@showBU", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,1000),
                    new SqlParameter("@Vmsprice", SqlDbType.Decimal,9),
					new SqlParameter("@Vmsremainpoint", SqlDbType.Int,4),
					new SqlParameter("@Vmsisusedpoint", SqlDbType.Int,4),
					new SqlParameter("@Vmspoint", SqlDbType.Int,4),
					new SqlParameter("@InterfacevmsGroupId", SqlDbType.Int,4),
					new SqlParameter("@Vmsrepoint", SqlDbType.Int,4),
					new SqlParameter("@Returnvmspoint", SqlDbType.Int,4),
					new SqlParameter("@Isvms", SqlDbType.Int,4),
                    new SqlParameter("@useForceInterface2", SqlDbType.Int,4),
					new SqlParameter("@getreportmotype", SqlDbType.Int,4),
					new SqlParameter("@reporturls", SqlDbType.VarChar,512),
					new SqlParameter("@mourls", SqlDbType.VarChar,512),
					new SqlParameter("@sendForceSignLocs", SqlDbType.Int,4),
					new SqlParameter("@sendForceSignAuto", SqlDbType.Int,4),
					new SqlParameter("@minsendnum", SqlDbType.Int,4),
					new SqlParameter("@minsenddedcut", SqlDbType.Int,4),
					new SqlParameter("@minsendsorts", SqlDbType.Int,4),
					new SqlParameter("@minsendused", SqlDbType.Int,4),
					new SqlParameter("@minsendwaits", SqlDbType.Int,4),
					new SqlParameter("@showdedcutes", SqlDbType.Int,4),
					new SqlParameter("@dedcutescont", SqlDbType.Int,4),
					new SqlParameter("@mobilemaxsend", SqlDbType.Int,4),
					      new SqlParameter("@packageGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceSmsWhiteGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceMmsWhiteGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceVmsWhiteGroupId", SqlDbType.Int,4),
					new SqlParameter("@setfocussignsort", SqlDbType.Int,4),
					new SqlParameter("@rechargemessage", SqlDbType.Int,4),
					new SqlParameter("@rechargemessageused", SqlDbType.Int,4),
					new SqlParameter("@containstextused", SqlDbType.Int,4),
					      new SqlParameter("@userdefinetype", SqlDbType.Int,4)
			};
            // Index-to-field pairing must match the array: index 24 is @ismms and index 114 is
            // @userdefinetype. The point, isusedpoint and remainpoint fields set the starting
            // balances that UpdatePoint and UpdateParentPoint later adjust.
            parameters[0].Value = model.account;
			parameters[1].Value = model.password;
			parameters[2].Value = model.realname;
			parameters[3].Value = model.telephone;
			parameters[4].Value = model.mobile;
			parameters[5].Value = model.qq;
			parameters[6].Value = model.email;
			parameters[7].Value = model.point;
			parameters[8].Value = model.isusedpoint;
			parameters[9].Value = model.company;
			parameters[10].Value = model.parentuserid;
			parameters[11].Value = model.payinfo;
			parameters[12].Value = model.price;
			parameters[13].Value = model.remainpoint;
			parameters[14].Value = model.iscall;
			parameters[15].Value = model.islongsms;
			parameters[16].Value = model.issub;
			parameters[17].Value = model.charge;
			parameters[18].Value = model.isstatus;
			parameters[19].Value = model.isdownload;
			parameters[20].Value = model.manager;
			parameters[21].Value = model.deduct;
			parameters[22].Value = model.smslong;
			parameters[23].Value = model.usertype;
            parameters[24].Value = model.ismms;
			parameters[25].Value = model.businessuserid;
			parameters[26].Value = model.financialuserid;
			parameters[27].Value = model.serviceuserid;
            parameters[28].Value = model.isaudit;
			parameters[29].Value = model.isalarm;
			parameters[30].Value = model.isshowinterface;
			parameters[31].Value = model.isrestore;
			parameters[32].Value = model.subpackage;
			parameters[33].Value = model.auditnum;
			parameters[34].Value = model.isaccumulate;
			parameters[35].Value = model.accumulate;
			parameters[36].Value = model.previoustime;
			parameters[37].Value = model.isreissue;
			parameters[38].Value = model.manageruserid;
            parameters[39].Value = model.isresend;
            parameters[40].Value = model.deductstart;
			parameters[41].Value = model.interfaceGroupId;
			parameters[42].Value = model.interfaceMMSGroupId;
			parameters[43].Value = model.sendForceSign;
			parameters[44].Value = model.forceSign;
			parameters[45].Value = model.userSign;
			parameters[46].Value = model.iscollectwhite;
			parameters[47].Value = model.isusewhite;
			parameters[48].Value = model.UseBackSeg;
			parameters[49].Value = model.extno;
			parameters[50].Value = model.smsrepoint;
			parameters[51].Value = model.mmsrepoint;
			parameters[52].Value = model.showupTime;
			parameters[53].Value = model.valiipaddruse;
			parameters[54].Value = model.valiipaddr;
			parameters[55].Value = model.Priority;
			parameters[56].Value = model.UseBlack;
			parameters[57].Value = model.UseForceInterface;
			
			parameters[58].Value = model.companyAddr;

			parameters[59].Value = model.isbtnfilter;
			parameters[60].Value = model.isbtnsecfilter;
			parameters[61].Value = model.isbtnsame;
			parameters[62].Value = model.isqueryphone;
			parameters[63].Value = model.isqueryvoucher;
			parameters[64].Value = model.isresource;
			parameters[65].Value = model.mmsprice;
			parameters[66].Value = model.isfileresource;
			parameters[67].Value = model.custgroupid;
			parameters[68].Value = model.isordersms;
			parameters[69].Value = model.conntectsign;
			parameters[70].Value = model.isrepeat;
			parameters[71].Value = model.isshouwaccount;
			parameters[72].Value = model.SeeOperater;
			parameters[73].Value = model.SeeRealname;
			parameters[74].Value = model.SeeVoucherMark;
			parameters[75].Value = model.UseMobileArea;
			parameters[76].Value = model.SeeSubmitRe;
			parameters[77].Value = model.SeeSendRe;
			parameters[78].Value = model.MustSign;
			parameters[79].Value = model.MinNum;
			parameters[80].Value = model.MaxNum;
			parameters[81].Value = model.ShowPU;
			parameters[82].Value = model.ShowBU;
			parameters[83].Value = model.Remark;
            parameters[84].Value = model.Vmsprice;
			parameters[85].Value = model.Vmsremainpoint;
			parameters[86].Value = model.Vmsisusedpoint;
			parameters[87].Value = model.Vmspoint;
			parameters[88].Value = model.InterfacevmsGroupId;
			parameters[89].Value = model.Vmsrepoint;
			parameters[90].Value = model.Returnvmspoint;
			parameters[91].Value = model.Isvms;
			parameters[92].Value = model.UseForceInterface2;
			parameters[93].Value = model.getreportmotype;
			parameters[94].Value = model.reporturls;
			parameters[95].Value = model.mourls;
			parameters[96].Value = model.sendForceSignLocs;
			parameters[97].Value = model.sendForceSignAuto;
			parameters[98].Value = model.minsendnum;
			parameters[99].Value = model.minsenddedcut;
			parameters[100].Value = model.minsendsorts;
			parameters[101].Value = model.minsendused;
			parameters[102].Value = model.minsendwaits;
			parameters[103].Value = model.showdedcutes;
			parameters[104].Value = model.dedcutescont;
			parameters[105].Value = model.mobilemaxsend;
			parameters[106].Value = model.packageGroupId;
			parameters[107].Value = model.interfaceSmsWhiteGroupId;
			parameters[108].Value = model.interfaceMmsWhiteGroupId;
			parameters[109].Value = model.interfaceVmsWhiteGroupId;
			parameters[110].Value = model.setfocussignsort;
			parameters[111].Value = model.rechargemessage;
			parameters[112].Value = model.rechargemessageused;
			parameters[113].Value = model.containstextused;
			parameters[114].Value = model.userdefinetype;
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			// A null identity is reported as 0, which callers must tell apart from the -1 returned
			// for a taken account before the insert.
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
        /// <summary>
        /// 加点
        /// </summary>
        /// <returns></returns>
        public int UpdatePoint(int parentuserid,int point,int all)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user set ");
            // The two ints are written into the SQL text, not bound: point is added to remainpoint
            // and all to point on the row whose userid equals parentuserid. Example: point=100,
            // all=100 on a row holding remainpoint 50 and point 200 gives remainpoint 150 and
            // point 300. The arithmetic happens inside one UPDATE, so concurrent calls add onto
            // the current stored value rather than a value read earlier.
            strSql.Append("remainpoint=remainpoint+"+point+",");
            strSql.Append("point=point+"+all+" ");
            strSql.Append(" where userid="+parentuserid+" ");
            // The values are already inline, so an empty parameter array is passed to the same
            // ExecuteSql overload the bound updates use.
            SqlParameter[] parameters = { };
            // Returns the helper's result; when no row has this userid nothing changes and the
            // statement itself raises no error.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
           
        }

        /// <summary>
        /// 充值
        /// </summary>
        public int UpdateParentPoint(int parentuserid, int point,int all)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user set ");
            // Moves credit from the row's remainpoint into its isusedpoint by the same amount
            // while point grows by all. Example: remainpoint 500, isusedpoint 0, point 1000 with
            // point=100 and all=0 becomes 400, 100 and 1000. No condition on the current balance
            // is part of the statement, so the subtraction applies whatever remainpoint holds.
            strSql.Append("remainpoint=remainpoint-" + point + ",");
            strSql.Append("isusedpoint=isusedpoint+" + point + ",");
            strSql.Append("point=point+"+all+" ");
            strSql.Append(" where userid=" + parentuserid + " ");
            // Both balance changes sit in one UPDATE, so for that row they take effect together or
            // not at all.
            SqlParameter[] parameters = { };
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 修改客户密码
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int UpdatePass(Model.user model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user set ");
            // Changes only the password column of the row with model.userid; @userid is first in
            // the array though the SQL names it second, which works because binding is by name.
            strSql.Append("password=@password");
            strSql.Append(" where userid=@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@password", SqlDbType.VarChar,32)
            };

            parameters[0].Value = model.userid;
            parameters[1].Value = model.password;
 
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

         /// <summary>
        /// 生日祝福
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int UpdateBirth(Model.user model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user set ");
            // Writes the three birthday columns for model.userid. birthtime is sent as VarChar 32,
            // so its format is whatever string the caller supplies, and birthcontent is capped by
            // its parameter size, a longer text being cut to 140 characters when sent.
            strSql.Append("birthtime=@birthtime,");
            strSql.Append("birthcontent=@birthcontent,");
            strSql.Append("isauto=@isauto");
            strSql.Append(" where userid=@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@birthtime", SqlDbType.VarChar,32),
					new SqlParameter("@birthcontent", SqlDbType.VarChar,140),
					new SqlParameter("@isauto", SqlDbType.Int,4)            
					};

            parameters[0].Value = model.userid;
            parameters[1].Value = model.birthtime;
            parameters[2].Value = model.birthcontent;
            parameters[3].Value = model.isauto;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.user model)
		{
            // Returns -1 before writing when another row, deleted or not, already holds
            // model.account; the caller's own row is skipped through userid<>@userid, so keeping
            // the same account passes.
            if (isExists(model.account, model.userid))
            {
                return -1;
            }

			StringBuilder strSql=new StringBuilder();
			// Unlike UpdateAccount, this locates the row by userid and can rename the account.
			// Columns absent from this SET list, namely point, remainpoint, isusedpoint,
			// parentuserid, userSign, UsePersonSign, smsrepoint, mmsrepoint, activetime,
			// rechargemessagetime and imgInfo, keep their stored values.
			strSql.Append("update tbl_user set ");
			strSql.Append("account=@account,");
			strSql.Append("password=@password,");
			strSql.Append("realname=@realname,");
			strSql.Append("telephone=@telephone,");
			strSql.Append("mobile=@mobile,");
			strSql.Append("qq=@qq,");
			strSql.Append("email=@email,");
			strSql.Append("company=@company,");
			strSql.Append("payinfo=@payinfo,");
			strSql.Append("iscall=@iscall,");
			strSql.Append("islongsms=@islongsms,");
			strSql.Append("issub=@issub,");
			strSql.Append("price=@price,");
			strSql.Append("charge=@charge,");
			strSql.Append("isdownload=@isdownload,");
			strSql.Append("isstatus=@isstatus,");
			strSql.Append("manager=@manager,");
			strSql.Append("deduct=@deduct,");
			strSql.Append("usertype=@usertype,");
			strSql.Append("smslong=@smslong,");
			strSql.Append("businessuserid=@businessuserid,");
			strSql.Append("financialuserid=@financialuserid,");
			strSql.Append("serviceuserid=@serviceuserid,");

            strSql.Append("isaudit=@isaudit,");
			strSql.Append("isalarm=@isalarm,");
			strSql.Append("isshowinterface=@isshowinterface,");
			strSql.Append("isrestore=@isrestore,");
			strSql.Append("subpackage=@subpackage,");
			strSql.Append("auditnum=@auditnum,");
			strSql.Append("isaccumulate=@isaccumulate,");
			strSql.Append("accumulate=@accumulate,");
			strSql.Append("previoustime=@previoustime,");
			strSql.Append("isreissue=@isreissue,");
			strSql.Append("manageruserid=@manageruserid,");
			strSql.Append("isresend=@isresend,");
			strSql.Append("deductstart=@deductstart,");
			strSql.Append("interfaceGroupId=@interfaceGroupId,");
			strSql.Append("interfaceMMSGroupId=@interfaceMMSGroupId,");
			strSql.Append("sendForceSign=@sendForceSign,");
			strSql.Append("forceSign=@forceSign, ");
			strSql.Append("iscollectwhite=@iscollectwhite,");
			strSql.Append("isusewhite=@isusewhite, ");
			strSql.Append("custgroupid=@custgroupid, ");
			strSql.Append("isreguser=@isreguser, ");
			strSql.Append("useBackSeg=@useBackSeg, ");
			strSql.Append("extno=@extno, ");
			strSql.Append("showupTime=@showupTime, ");
			strSql.Append("valiipaddruse=@valiipaddruse, ");
			strSql.Append("valiipaddr=@valiipaddr,");
			strSql.Append("priority=@priority,");
			strSql.Append("useBlack=@useBlack,");
			strSql.Append("useForceInterface=@useForceInterface,");

			strSql.Append("companyAddr=@companyAddr,");
			strSql.Append("isbtnfilter=@isbtnfilter,");
			strSql.Append("isbtnsecfilter=@isbtnsecfilter,");
			strSql.Append("isbtnsame=@isbtnsame,");
			strSql.Append("isqueryphone=@isqueryphone,");
			strSql.Append("isqueryvoucher=@isqueryvoucher,");
			strSql.Append("isresource=@isresource,");
			strSql.Append("mmsprice=@mmsprice,");
			strSql.Append("isfileresource=@isfileresource,");
			strSql.Append("isordersms=@isordersms,");
			strSql.Append("conntectsign=@conntectsign,");
			strSql.Append("isrepeat=@isrepeat,");
			strSql.Append("isshouwaccount=@isshouwaccount,");
			strSql.Append("seeOperater=@seeOperater,");
			strSql.Append("seeRealname=@seeRealname,");
			strSql.Append("seeVoucherMark=@seeVoucherMark,");
			strSql.Append("useMobileArea=@useMobileArea,");

			strSql.Append("ismms=@ismms,");
			strSql.Append("SeeSubmitRe=@SeeSubmitRe,");
			strSql.Append("SeeSendRe=@SeeSendRe,");
			strSql.Append("mustSign=@mustSign,");
			strSql.Append("minNum=@minNum,");
			strSql.Append("maxNum=@maxNum,");
			strSql.Append("showPU=@showPU,");
			strSql.Append("showBU=@showBU,");
			strSql.Append("remark=@remark,");

			strSql.Append("Vmsprice=@Vmsprice,");
			strSql.Append("Vmsremainpoint=@Vmsremainpoint,");
			strSql.Append("Vmsisusedpoint=@Vmsisusedpoint,");
			strSql.Append("Vmspoint=@Vmspoint,");
			strSql.Append("InterfacevmsGroupId=@InterfacevmsGroupId,");
			strSql.Append("Vmsrepoint=@Vmsrepoint,");
			strSql.Append("Returnvmspoint=@Returnvmspoint,");
			strSql.Append("Isvms=@Isvms,");
			strSql.Append("useForceInterface2=@useForceInterface2, ");
			strSql.Append("getreportmotype=@getreportmotype, ");
			strSql.Append("reporturls=@reporturls, ");
			strSql.Append("mourls=@mourls, ");
			strSql.Append("sendForceSignLocs=@sendForceSignLocs, ");
			strSql.Append("sendForceSignAuto=@sendForceSignAuto, ");
			strSql.Append("minsendnum=@minsendnum, ");
			strSql.Append("minsenddedcut=@minsenddedcut, ");
			strSql.Append("minsendsorts=@minsendsorts, ");
			strSql.Append("minsendused=@minsendused, ");
			strSql.Append("minsendwaits=@minsendwaits, ");
			strSql.Append("showdedcutes=@showdedcutes, ");
			strSql.Append("dedcutescont=@dedcutescont, ");
			strSql.Append("mobilemaxsend=@mobilemaxsend, ");
			strSql.Append("packageGroupId=@packageGroupId, ");
			strSql.Append("interfaceSmsWhiteGroupId=@interfaceSmsWhiteGroupId, ");
			strSql.Append("interfaceMmsWhiteGroupId=@interfaceMmsWhiteGroupId, ");
			strSql.Append("interfaceVmsWhiteGroupId=@interfaceVmsWhiteGroupId, ");
			strSql.Append("setfocussignsort=@setfocussignsort, ");

			strSql.Append("rechargemessage=@rechargemessage, ");
			strSql.Append("rechargemessageused=@rechargemessageused, ");
			strSql.Append("containstextused=@containstextused, ");
			strSql.Append("userdefinetype=@userdefinetype ");
			// The WHERE clause binds @userid, which is parameters[0]; a model whose userid matches
			// no row leaves the table untouched.
			strSql.Append(" where userid=@userid ");
			// 110 entries, indices 0 to 109. @ismms sits at index 70 here but at 24 in Add, so
			// index assignments cannot be copied between the methods.
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@account", SqlDbType.VarChar,30),
					new SqlParameter("@password", SqlDbType.VarChar,32),
					new SqlParameter("@realname", SqlDbType.VarChar,60),
					new SqlParameter("@telephone", SqlDbType.VarChar,30),
					new SqlParameter("@mobile", SqlDbType.VarChar,30),
					new SqlParameter("@qq", SqlDbType.VarChar,15),
					new SqlParameter("@email", SqlDbType.VarChar,50),
					new SqlParameter("@company", SqlDbType.VarChar,50),
					new SqlParameter("@payinfo", SqlDbType.TinyInt,1),
					new SqlParameter("@iscall", SqlDbType.VarChar,10),
					new SqlParameter("@islongsms", SqlDbType.Int,4),
					new SqlParameter("@issub", SqlDbType.Int,4),
					new SqlParameter("@price", SqlDbType.Decimal,9),
					new SqlParameter("@charge", SqlDbType.TinyInt,1),
					new SqlParameter("@isdownload", SqlDbType.Int,4),
					new SqlParameter("@isstatus", SqlDbType.Int,4),
					new SqlParameter("@manager", SqlDbType.VarChar,50),
					new SqlParameter("@deduct", SqlDbType.Int,4),
					new SqlParameter("@usertype", SqlDbType.Int,4),
					new SqlParameter("@smslong", SqlDbType.Int,4),
					new SqlParameter("@businessuserid", SqlDbType.Int,4),
					new SqlParameter("@financialuserid", SqlDbType.Int,4),
					new SqlParameter("@serviceuserid", SqlDbType.Int,4),
                    new SqlParameter("@isaudit", SqlDbType.TinyInt,1),
					new SqlParameter("@isalarm", SqlDbType.TinyInt,1),
					new SqlParameter("@isshowinterface", SqlDbType.TinyInt,1),
					new SqlParameter("@isrestore", SqlDbType.TinyInt,1),
					new SqlParameter("@subpackage", SqlDbType.Int,4),
					new SqlParameter("@auditnum", SqlDbType.Int,4),
					new SqlParameter("@isaccumulate", SqlDbType.Int,1),
					new SqlParameter("@accumulate", SqlDbType.Int,1),
					new SqlParameter("@previoustime", SqlDbType.Int,4),
					new SqlParameter("@isreissue", SqlDbType.Int,4),
					new SqlParameter("@manageruserid", SqlDbType.Int,4),
                    new SqlParameter("@isresend", SqlDbType.Int,4),
                    new SqlParameter("@deductstart", SqlDbType.Int,4),
					new SqlParameter("@interfaceGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceMMSGroupId", SqlDbType.Int,4),
					new SqlParameter("@sendForceSign", SqlDbType.Int,4),
					new SqlParameter("@forceSign", SqlDbType.VarChar,255),
					new SqlParameter("@iscollectwhite", SqlDbType.Int,4),
					new SqlParameter("@isusewhite", SqlDbType.Int,4),
					new SqlParameter("@custgroupid", SqlDbType.Int,4),
					new SqlParameter("@isreguser", SqlDbType.Int,4),
					new SqlParameter("@useBackSeg", SqlDbType.Int,4),
					new SqlParameter("@extno", SqlDbType.VarChar,32),
					new SqlParameter("@showupTime", SqlDbType.VarChar,32),
					new SqlParameter("@valiipaddruse", SqlDbType.VarChar,32),
					new SqlParameter("@valiipaddr", SqlDbType.Int,4),
					new SqlParameter("@priority", SqlDbType.Int,4),
					new SqlParameter("@useBlack", SqlDbType.Int,4),
					new SqlParameter("@useForceInterface", SqlDbType.Int,4),
					new SqlParameter("@companyAddr", SqlDbType.VarChar,512),
					new SqlParameter("@isbtnfilter", SqlDbType.Int,4),
					new SqlParameter("@isbtnsecfilter", SqlDbType.Int,4),
					new SqlParameter("@isbtnsame", SqlDbType.Int,4),
					new SqlParameter("@isqueryphone", SqlDbType.Int,4),
					new SqlParameter("@isqueryvoucher", SqlDbType.Int,4),
					new SqlParameter("@isresource", SqlDbType.Int,4),
					new SqlParameter("@mmsprice", SqlDbType.Decimal,9),
					new SqlParameter("@isfileresource", SqlDbType.Int,4),
					new SqlParameter("@isordersms", SqlDbType.Int,4),
					new SqlParameter("@conntectsign", SqlDbType.Int,4),
					new SqlParameter("@isrepeat", SqlDbType.Int,4),
					new SqlParameter("@isshouwaccount", SqlDbType.Int,4),
					new SqlParameter("@seeOperater", SqlDbType.Int,4),
					new SqlParameter("@seeRealname", SqlDbType.Int,4),
					new SqlParameter("@seeVoucherMark", SqlDbType.Int,4),
					new SqlParameter("@useMobileArea", SqlDbType.Int,4),
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@SeeSubmitRe", SqlDbType.Int,4),
					new SqlParameter("@SeeSendRe", SqlDbType.Int,4),
					new SqlParameter("@mustSign", SqlDbType.Int,4),
					new SqlParameter("@minNum", SqlDbType.Int,4),
					new SqlParameter("@maxNum", SqlDbType.Int,4),
					new SqlParameter("@showPU", SqlDbType.Int,4),
					new SqlParameter("@showBU", SqlDbType.Int,4),
					new SqlParameter("@remark", SqlDbType.VarChar,1000),
                    new SqlParameter("@Vmsprice", SqlDbType.Decimal,9),
					new SqlParameter("@Vmsremainpoint", SqlDbType.Int,4),
					new SqlParameter("@Vmsisusedpoint", SqlDbType.Int,4),
					new SqlParameter("@Vmspoint", SqlDbType.Int,4),
					new SqlParameter("@InterfacevmsGroupId", SqlDbType.Int,4),
					new SqlParameter("@Vmsrepoint", SqlDbType.Int,4),
					new SqlParameter("@Returnvmspoint", SqlDbType.Int,4),
					new SqlParameter("@Isvms", SqlDbType.Int,4),
                     new SqlParameter("@useForceInterface2", SqlDbType.Int,4),
					new SqlParameter("@getreportmotype", SqlDbType.Int,4),
					new SqlParameter("@reporturls", SqlDbType.VarChar,512),
					new SqlParameter("@mourls", SqlDbType.VarChar,512),
					new SqlParameter("@sendForceSignLocs", SqlDbType.Int,4),
					new SqlParameter("@sendForceSignAuto", SqlDbType.Int,4),
					new SqlParameter("@minsendnum", SqlDbType.Int,4),
					new SqlParameter("@minsenddedcut", SqlDbType.Int,4),
					new SqlParameter("@minsendsorts", SqlDbType.Int,4),
					new SqlParameter("@minsendused", SqlDbType.Int,4),
					new SqlParameter("@minsendwaits", SqlDbType.Int,4),
					new SqlParameter("@showdedcutes", SqlDbType.Int,4),
					new SqlParameter("@dedcutescont", SqlDbType.Int,4),
					new SqlParameter("@mobilemaxsend", SqlDbType.Int,4),
					new SqlParameter("@packageGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceSmsWhiteGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceMmsWhiteGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceVmsWhiteGroupId", SqlDbType.Int,4),
					new SqlParameter("@setfocussignsort", SqlDbType.Int,4),
					new SqlParameter("@rechargemessage", SqlDbType.Int,4),
					new SqlParameter("@rechargemessageused", SqlDbType.Int,4),
					new SqlParameter("@containstextused", SqlDbType.Int,4),
					new SqlParameter("@userdefinetype", SqlDbType.Int,4)
				};
            // Each index must name the same column as its array slot; for example index 44 is
            // @isreguser, a column that Add and UpdateAccount do not write.
            parameters[0].Value = model.userid;
			parameters[1].Value = model.account;
			parameters[2].Value = model.password;
			parameters[3].Value = model.realname;
			parameters[4].Value = model.telephone;
			parameters[5].Value = model.mobile;
			parameters[6].Value = model.qq;
			parameters[7].Value = model.email;
			parameters[8].Value = model.company;
			parameters[9].Value = model.payinfo;
			parameters[10].Value = model.iscall;
			parameters[11].Value = model.islongsms;
			parameters[12].Value = model.issub;
			parameters[13].Value = model.price;
			parameters[14].Value = model.charge;
			parameters[15].Value = model.isdownload;
			parameters[16].Value = model.isstatus;
			parameters[17].Value = model.manager;
			parameters[18].Value = model.deduct;
			parameters[19].Value = model.usertype;
			parameters[20].Value = model.smslong;
			parameters[21].Value = model.businessuserid;
			parameters[22].Value = model.financialuserid;
			parameters[23].Value = model.serviceuserid;
            parameters[24].Value = model.isaudit;
			parameters[25].Value = model.isalarm;
			parameters[26].Value = model.isshowinterface;
			parameters[27].Value = model.isrestore;
			parameters[28].Value = model.subpackage;
			parameters[29].Value = model.auditnum;
			parameters[30].Value = model.isaccumulate;
			parameters[31].Value = model.accumulate;
			parameters[32].Value = model.previoustime;
			parameters[33].Value = model.isreissue;
			parameters[34].Value = model.manageruserid;
            parameters[35].Value = model.isresend;
            parameters[36].Value = model.deductstart;
			parameters[37].Value = model.interfaceGroupId;
			parameters[38].Value = model.interfaceMMSGroupId;
			parameters[39].Value = model.sendForceSign;
			parameters[40].Value = model.forceSign;
			parameters[41].Value = model.iscollectwhite;
			parameters[42].Value = model.isusewhite;
			parameters[43].Value = model.custgroupid;
			parameters[44].Value = model.isreguser;
			parameters[45].Value = model.UseBackSeg;
			parameters[46].Value = model.extno;
			parameters[47].Value = model.showupTime;
			parameters[48].Value = model.valiipaddruse;
			parameters[49].Value = model.valiipaddr;
			parameters[50].Value = model.Priority;
			parameters[51].Value = model.UseBlack;
			parameters[52].Value = model.UseForceInterface;

			parameters[53].Value = model.companyAddr;

			parameters[54].Value = model.isbtnfilter;
			parameters[55].Value = model.isbtnsecfilter;
			parameters[56].Value = model.isbtnsame;
			parameters[57].Value = model.isqueryphone;
			parameters[58].Value = model.isqueryvoucher;
			parameters[59].Value = model.isresource;
			parameters[60].Value = model.mmsprice;
			parameters[61].Value = model.isfileresource;
			parameters[62].Value = model.isordersms;
			parameters[63].Value = model.conntectsign;
			parameters[64].Value = model.isrepeat;
			parameters[65].Value = model.isshouwaccount;
			parameters[66].Value = model.SeeOperater;
			parameters[67].Value = model.SeeRealname;
			parameters[68].Value = model.SeeVoucherMark;
			parameters[69].Value = model.UseMobileArea;
			parameters[70].Value = model.ismms;
			parameters[71].Value = model.SeeSubmitRe;
			parameters[72].Value = model.SeeSendRe;
			parameters[73].Value = model.MustSign;
			parameters[74].Value = model.MinNum;
			parameters[75].Value = model.MaxNum;
			parameters[76].Value = model.ShowPU;
			parameters[77].Value = model.ShowBU;
			parameters[78].Value = model.Remark;
            parameters[79].Value = model.Vmsprice;
			parameters[80].Value = model.Vmsremainpoint;
			parameters[81].Value = model.Vmsisusedpoint;
			parameters[82].Value = model.Vmspoint;
			parameters[83].Value = model.InterfacevmsGroupId;
			parameters[84].Value = model.Vmsrepoint;
			parameters[85].Value = model.Returnvmspoint;
			parameters[86].Value = model.Isvms;
			parameters[87].Value = model.UseForceInterface2;
			parameters[88].Value = model.getreportmotype;
			parameters[89].Value = model.reporturls;
			parameters[90].Value = model.mourls;
			parameters[91].Value = model.sendForceSignLocs;
			parameters[92].Value = model.sendForceSignAuto;
			parameters[93].Value = model.minsendnum;
			parameters[94].Value = model.minsenddedcut;
			parameters[95].Value = model.minsendsorts;
			parameters[96].Value = model.minsendused;
			parameters[97].Value = model.minsendwaits;
			parameters[98].Value = model.showdedcutes;
			parameters[99].Value = model.dedcutescont;
			parameters[100].Value = model.mobilemaxsend;
			parameters[101].Value = model.packageGroupId;
			parameters[102].Value = model.interfaceSmsWhiteGroupId;
			parameters[103].Value = model.interfaceMmsWhiteGroupId;
			parameters[104].Value = model.interfaceVmsWhiteGroupId;
			parameters[105].Value = model.setfocussignsort;
			parameters[106].Value = model.rechargemessage;
			parameters[107].Value = model.rechargemessageused;
			parameters[108].Value = model.containstextused;
			parameters[109].Value = model.userdefinetype;
			// Returns -1 for an account clash and otherwise the helper's result for the UPDATE.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
            
           
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void DeleteInterface(string strSql)
		{
            // Runs the caller's complete SQL statement without parameters and discards the
            // helper's return value, so the caller cannot learn how many rows it touched.
            DbHelperSQL.ExecuteSql(strSql);
		}

		/// <summary>
		/// 执行sql语句
		/// </summary>
		public int ExecuteSql(string strSql)
		{
            // Passes the caller's complete statement through unchanged and returns the helper's
            // result; any values must already be part of the text.
            return DbHelperSQL.ExecuteSql(strSql); 
		}

		/// <summary>
		/// 更新sql语句
		/// </summary>
		public int Update(string strSql)
		{
			// Behaves like ExecuteSql(string); overload resolution chooses it over
			// Update(Model.user) because the argument is a string.
			return DbHelperSQL.ExecuteSql(strSql); 
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int userid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_user ");
			// Marks the row with isdelete=1 instead of removing it. Lookups that test isdelete=0
			// (the account-and-password GetModel overloads, GetModelAlls and the mobile and
			// userdefinetype lookups) then skip the user, while GetModel(int), GetUserId, Exists
			// and the account and extno checks still find it.
			strSql.Append(" set isdelete=1 where userid=@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
			parameters[0].Value = userid;
			
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到客户编号
		/// </summary>
		public int GetUserId(string account)
		{
            // Starts at 0 so a row whose userid cell turns into an empty string still yields 0.
            int userid = 0;
			StringBuilder strSql=new StringBuilder();
			// with(NOLOCK) reads without taking shared locks, so the result can include rows from
			// transactions not yet committed. top 1 with no ORDER BY gives an unspecified row if
			// several rows share the account, soft-deleted ones included.
			strSql.Append("select  top 1 * from tbl_user with(NOLOCK) ");
			strSql.Append(" where account=@account ");
			SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,32)			};
			parameters[0].Value = account;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A DBNull cell becomes an empty string through ToString; this test catches it
                // before Int32.Parse, which would throw FormatException on an empty string.
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    userid = Int32.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                return userid;
            }
            else
            {
                // 0 covers both a missing account and an empty userid cell, so callers cannot tell
                // the two apart.
                return 0;
            }
		}

		/// <summary>
		/// 得到一个对象实体 
		/// </summary>
		public Model.user GetModel(int userid)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Fetches by userid with no isdelete test, so soft-deleted users are returned too.
			strSql.Append("select  top 1 * from tbl_user with(NOLOCK) ");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
			parameters[0].Value = userid;

			Model.user model=new Model.user();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
            // DataTablesHelper.getuser maps the first row to a Model.user; with no row the method
            // returns null, so callers must check before using the result.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getuser(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// 得到一个对象实体 
		/// </summary>
		public Model.user GetModel(string account,string password)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from tbl_user  with(NOLOCK) ");
            // Besides matching account and password, the row must be undeleted and have usertype
            // 0, 1, 2, 3 or 6; a user with any other usertype, for example 4, gets null exactly as
            // if the password were wrong.
            strSql.Append(" where  account=@account and password=@password and isdelete=0 and usertype in (0,1,2,3,6) ");
			SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,50),
					new SqlParameter("@password", SqlDbType.VarChar,32)			};
			parameters[0].Value = account;
			parameters[1].Value = password;

			Model.user model=new Model.user();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
            // Null here therefore means wrong credentials, a deleted user or an excluded usertype,
            // with no way for the caller to tell which.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getuser(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到一个对象实体 
        /// </summary>
        public Model.user GetModelAlls(string where)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from tbl_user with(nolock) ");
            // isdelete=0 is always applied, and the caller's fragment is joined with AND, so it
            // must be a complete SQL boolean expression. Example: where = "account='abc'" produces
            // a WHERE clause of isdelete=0 and account='abc'.
            strSql.Append(" where  isdelete=0  ");
            // A null or empty fragment leaves only the isdelete test, so the first undeleted row
            // in whatever order the server returns comes back.
            if (!string.IsNullOrEmpty(where))
            {
                strSql.Append(" and ");
                strSql.Append(where);
            }

            Model.user model = new Model.user();
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            // top 1 caps the result at one row, so Count == 1 acts as found; the null checks cover
            // a missing DataSet, table collection or row collection.
            if (ds != null && ds.Tables != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count == 1)
            {
                return DataTablesHelper.getuser(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// 得到一个对象实体 
		/// </summary>
        public Model.user GetModel(string account, string password, string userid)
        {
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from tbl_user with(nolock) ");
            // Requires account, password and userid to match on an undeleted row. @userid is bound
            // as VarChar 32, so the server converts it for the comparison, and a non-numeric
            // string raises a conversion error instead of producing null.
            strSql.Append(" where account=@account and password=@password and userid=@userid and isdelete=0 ");
			SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,50),
					new SqlParameter("@password", SqlDbType.VarChar,32),
					new SqlParameter("@userid", SqlDbType.VarChar,32)			};
			parameters[0].Value = account;
			parameters[1].Value = password;
			parameters[2].Value = userid;

            Model.user model = new Model.user();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getuser(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 手机号是否已有帐号
        /// </summary>
        public bool isExistsMobile(string mobile)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,30)};
            parameters[0].Value = mobile;
            // Unlike the account checks, this one skips soft-deleted rows, so a mobile number
            // released through Delete reports as free.
            return DbHelperSQL.Exists("select count(1) from tbl_user where mobile=@mobile and isdelete=0", parameters);
        }

        /// <summary>
        /// 按帐号、密码和用户类型(userdefinetype)得到实体
        /// </summary>
        public Model.user GetTestModelType(string account, string password, string userdefinetype)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@account", SqlDbType.VarChar,50),
					new SqlParameter("@password", SqlDbType.VarChar,32),
					new SqlParameter("@userdefinetype", SqlDbType.Int,4)};
            parameters[0].Value = account;
            parameters[1].Value = password;
            // int.Parse runs before any query: a null userdefinetype throws ArgumentNullException
            // and text such as "x" throws FormatException, so callers must pass an integer string
            // like "2".
            parameters[2].Value = int.Parse(userdefinetype);
            // All three values must match on an undeleted row; top 1 without ORDER BY leaves the
            // choice unspecified when more than one row qualifies.
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_user with(NOLOCK) where account=@account and password=@password and userdefinetype=@userdefinetype and isdelete=0", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getuser(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 按手机号得到实体
        /// </summary>
        public Model.user GetTestModelForMobile(string mobile)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,30)};
            parameters[0].Value = mobile;
            // Selects by mobile alone, so if several undeleted users share a number any one of
            // them may be returned.
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_user with(NOLOCK) where mobile=@mobile and isdelete=0", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getuser(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 修改签名
        /// </summary>
        public int UpdateSign(Model.user model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@userSign", SqlDbType.VarChar,255),
					new SqlParameter("@UsePersonSign", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4)};
            // A null userSign becomes DBNull.Value because a SqlParameter whose Value is null
            // counts as not supplied and the command fails; with DBNull the column is set to NULL,
            // clearing the signature.
            parameters[0].Value = (object)model.userSign ?? DBNull.Value;
            parameters[1].Value = model.UsePersonSign;
            parameters[2].Value = model.userid;
            // Writes userSign and UsePersonSign together for model.userid; no other column
            // changes.
            return DbHelperSQL.ExecuteSql("update tbl_user set userSign=@userSign,UsePersonSign=@UsePersonSign where userid=@userid", parameters);
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM tbl_user with(nolock) ");
			// strWhere is a raw SQL condition appended after WHERE. Trim is called on it directly,
			// so a null argument throws NullReferenceException, while an empty or blank string
			// returns every row of tbl_user, soft-deleted ones included.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 分页帐号和实名为key
        /// </summary>
        public DataSet GetUserForAccountUsernameList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns only userid, account, realname and custgroupid; the filter follows the same
            // rules as GetList(string).
            strSql.Append("select userid,account,realname,custgroupid FROM tbl_user with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
		/// <summary>
		/// 获得数据列表(用户接口表)
		/// </summary>
		public DataSet GetInterfaceList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            // Reads the view view_user_interface rather than tbl_userinterface, so the columns
            // usable in strWhere are whatever that view exposes; blank and null filters behave as
            // in GetList(string).
            strSql.Append("select * FROM view_user_interface with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
        /// <summary>
        /// 获得数据列表(用户套餐表)
        /// </summary>
        public DataSet GetPackagesList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads tbl_userpackage, the table AddPackages writes; a blank filter returns the
            // package rows of all users.
            strSql.Append("select * FROM tbl_userpackage with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
		/// <summary>
		/// 获得数据列表(用户菜单表--企业客户权限)
		/// </summary>
		public DataSet GetUserMenuList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// Reads tbl_usermenu, the table AddMenu writes; filter rules match GetList(string).
			strSql.Append("select * FROM tbl_usermenu with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表(用户菜单表--自助客户权限)
		/// </summary>
		public DataSet GetUserMenuclientList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// Reads tbl_usermenu_client, the table AddMenuclient writes; filter rules match
			// GetList(string).
			strSql.Append("select * FROM tbl_usermenu_client with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// Finds value combinations that occur more than once: the same column list feeds SELECT
		/// and GROUP BY, and HAVING count(*)&gt;1 keeps groups of two or more rows. Example:
		/// groupList "account", tables "tbl_user", strWhere "isdelete=0 " builds select account
		/// FROM tbl_user with(nolock) where isdelete=0 group by account having count(*)&gt;1,
		/// listing accounts shared by two or more undeleted users.
		/// </summary>
		public DataSet GetGroupList(string groupList, string tables, string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ").Append(groupList).Append(" ");
			// The with(nolock) hint is appended directly after tables, so tables must end in a
			// table or view name that can take a table hint.
			strSql.Append("FROM ").Append(tables).Append(" with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// "group by" is appended without a leading space, so a non-blank strWhere must end in
			// a space or its last token runs into the keyword; the example above ends its filter
			// with a space for this reason.
			strSql.Append("group by ").Append(groupList).Append(" ");
			// Groups with a single row are dropped here, so a column list whose values are all
			// distinct yields an empty table rather than an error.
			strSql.Append("having count(*)>1 ");
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得同级菜单表数据列表(企业客户权限)
		/// </summary>
		public DataSet GetMenuList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM tbl_menu with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		/// <summary>
		/// 获得同级菜单表数据列表(自助客户权限)
		/// </summary>
		public DataSet GetMenuclientList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM tbl_menu_client with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}


		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top above 0 adds a TOP clause, for example Top=10 gives select top 10 *; 0 or a
			// negative Top returns all matching rows.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_user with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// ORDER BY is appended unconditionally, so filedOrder must name at least one column or
			// expression; an empty string leaves a bare ORDER BY and the statement fails at the
			// server. A null strWhere throws before this point, as in GetList(string).
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize,int PageIndex,string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            // Paging is carried out by the stored procedure getdataset; this method only maps its
            // arguments to the procedure's parameter names. PageSize comes first in the signature
            // but goes to @intPageSize, and PageIndex goes to @intPageNo.
            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar, 500),
					new SqlParameter("@TableName", SqlDbType.VarChar, 50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar, 4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar, 20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar, 200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount",SqlDbType.Int)};
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            // strWhere is bound as VarChar 4000, so a filter longer than 4000 characters is cut to
            // that length when sent.
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            // @RecordCount is output-only and gets no input value; RunProcedure is given the out
            // variable recordcount to fill from the procedure's results.
            parameters[7].Direction = ParameterDirection.Output;
            // TableName is used twice: as the procedure's @TableName argument and as the name
            // handed to RunProcedure.
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }


        public int UpdateImgInfo(string imgInfo, string userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user set ");
            strSql.Append("imgInfo=@imgInfo");
            strSql.Append(" where userid=@userid");
            SqlParameter[] parameters = {
                                           new SqlParameter("@imgInfo", SqlDbType.Text),
                                           new SqlParameter("@userid", SqlDbType.VarChar, 50)
                                       };

            parameters[0].Value = imgInfo;
            parameters[1].Value = userid;

            // Returns the helper's result for the update; a userid matching no row changes
            // nothing.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		#endregion  BasicMethod
	}
}
