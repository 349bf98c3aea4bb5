/*
 * Turns a single DataRow into a model object for package groups, package relations, packages, user
 * package assignments, member groups, contacts, configuration, voucher statistics and task counts.
 * Every method follows one pattern: a null row gives null, otherwise a new object is created and
 * each named column is read through ToString. Empty text, which is also what a database null
 * becomes, usually skips the assignment, so the model keeps its default. Numbers and dates are
 * parsed with the current culture's rules. Any exception, such as a missing column or unparsable
 * text, is caught and logged, and the method still returns the object, filled only up to the
 * failing column.
 */
using Model;
using MMLib.SQLServerDAL;
using System;
using System.Data;

namespace Common
{
    /// <summary>
    /// DataTables帮助类
    /// </summary>
    public partial class DataTablesHelper
    {
        #region 查询分组
        /// <summary>
        /// 查询分组
        /// </summary>
        /// <returns></returns>
        public static TblPackagegroup getTblPackagegroups(DataRow rows)
        {
            // Stays null unless a row is supplied, so callers must handle a null result when they
            // pass a null row.
            TblPackagegroup tblPackagegroups = null;
            // The try covers both the column lookup and the parsing: a column name that is absent
            // from the row's table throws inside it, and the exception never reaches the caller.
            try
            {
                if (rows != null)
                {
                    tblPackagegroups = new TblPackagegroup();
                    // DBNull.Value converts to an empty string, so this test skips database nulls
                    // as well as empty text; packageGroupId then keeps whatever default
                    // TblPackagegroup gives it.
                    if (rows["packageGroupId"].ToString() != "")
                    {
                        // int.Parse rejects text with a fraction or non-digit characters, so a
                        // value like "12.0" throws FormatException here, ends the mapping and
                        // leaves every later field unset.
                        tblPackagegroups.packageGroupId = int.Parse(rows["packageGroupId"].ToString());//主键
                    }
                    if (rows["packageGroupName"].ToString() != "")
                    {
                        tblPackagegroups.packageGroupName = rows["packageGroupName"].ToString();//分组名称
                    }
                    if (rows["remark"].ToString() != "")
                    {
                        tblPackagegroups.remark = rows["remark"].ToString();//备注
                    }
                    if (rows["IsMms"].ToString() != "")
                    {
                        tblPackagegroups.IsMms = int.Parse(rows["IsMms"].ToString());//是否为彩信分组
                    }
                    // Unlike the other columns, an empty or null userTips is set to an empty
                    // string explicitly, so once mapping reaches this column, userTips is never
                    // left at the model default.
                    if (rows["userTips"].ToString() != "")
                    {
                        tblPackagegroups.userTips = rows["userTips"].ToString();//报备标识
                    }
                    else
                    {
                        tblPackagegroups.userTips = "";//报备标识
                    }
                    if (rows["smsLength"].ToString() != "")
                    {
                        tblPackagegroups.smsLength = int.Parse(rows["smsLength"].ToString());// 短信长度
                    }
                }
            }
            catch (Exception e)
            {
                // The four calls pass the message, the source, the full text with stack trace and
                // then the exception itself; after them the partly filled object, not null, is
                // returned.
                LogsHelper.Error("DataTablesHelper # getTblPackagegroups # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblPackagegroups # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblPackagegroups # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            // Returns null only for a null row; otherwise the object is returned, complete or
            // partial.
            return tblPackagegroups;
        }
        #endregion

        #region 查询分组内容
        /// <summary>
        /// 查询分组内容
        /// </summary>
        /// <returns></returns>
        public static TblPackagerelation getTblPackagerelations(DataRow rows)
        {
            // Needs both the relation columns (infoid, packageGroupId, packageId) and the package
            // columns (point through packagedesc) in one row; the first absent name throws and
            // stops the mapping at that point.
            TblPackagerelation tblPackagerelations = null;
            try
            {
                if (rows != null)
                {
                    tblPackagerelations = new TblPackagerelation();
                    // Columns are read in this fixed order, so on a failure the fields above the
                    // failing column are set and the ones below are not.
                    if (rows["infoid"].ToString() != "")
                    {
                        tblPackagerelations.infoid = int.Parse(rows["infoid"].ToString());//关系id
                    }
                    if (rows["packageGroupId"].ToString() != "")
                    {
                        tblPackagerelations.packageGroupId = int.Parse(rows["packageGroupId"].ToString());//套餐分组表ID
                    }
                    if (rows["packageId"].ToString() != "")
                    {
                        tblPackagerelations.packageId = int.Parse(rows["packageId"].ToString());//套餐表ID
                    }
                    if (rows["point"].ToString() != "")
                    {
                        tblPackagerelations.point = int.Parse(rows["point"].ToString());//条数
                    }
                    // The column is named package but is stored in packageinfo; renaming either
                    // side means changing this mapping too.
                    if (rows["package"].ToString() != "")
                    {
                        tblPackagerelations.packageinfo = rows["package"].ToString();//套餐内容
                    }
                    if (rows["packagetype"].ToString() != "")
                    {
                        tblPackagerelations.packagetype = int.Parse(rows["packagetype"].ToString());//类型
                    }
                    // money is copied as text, not parsed, so it keeps whatever formatting
                    // ToString gives the column value; getpackages parses the same column name to
                    // decimal instead.
                    if (rows["money"].ToString() != "")
                    {
                        tblPackagerelations.money = rows["money"].ToString();//价格
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        tblPackagerelations.ismms = int.Parse(rows["ismms"].ToString());//是否为彩信
                    }
                    // packagedesc is the last column read, so it is set only when every earlier
                    // column was found and parsed.
                    if (rows["packagedesc"].ToString() != "")
                    {
                        tblPackagerelations.packagedesc = rows["packagedesc"].ToString();//描述
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getTblPackagerelations # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblPackagerelations # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblPackagerelations # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return tblPackagerelations;
        }
        #endregion

        #region 获取套餐详细信息
        /// <summary>
        /// 获取套餐详细信息
        /// </summary>
        /// <returns></returns>
        public static package getpackages(DataRow rows)
        {
            package tblpackages = null;
            // A missing column or an unparsable value in any of the seven columns jumps to the
            // catch, leaving the fields after it unset.
            try
            {
                if (rows != null)
                {
                    tblpackages = new package();
                    // An empty id leaves the model default in place rather than failing, so a
                    // returned package can lack its key.
                    if (rows["id"].ToString() != "")
                    {
                        tblpackages.id = int.Parse(rows["id"].ToString());//主键
                    }
                    if (rows["point"].ToString() != "")
                    {
                        tblpackages.point = int.Parse(rows["point"].ToString());//条数
                    }
                    if (rows["package"].ToString() != "")
                    {
                        tblpackages.packageinfo = rows["package"].ToString();//套餐内容
                    }
                    if (rows["packagetype"].ToString() != "")
                    {
                        tblpackages.packagetype = int.Parse(rows["packagetype"].ToString());//类型
                    }
                    // decimal.Parse follows the current culture's decimal and group separators, so
                    // the same text can parse to a different value or fail on a machine with other
                    // culture settings.
                    if (rows["money"].ToString() != "")
                    {
                        tblpackages.money = decimal.Parse(rows["money"].ToString());//价格
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        tblpackages.ismms = int.Parse(rows["ismms"].ToString());//是否为彩信
                    }
                    if (rows["packagedesc"].ToString() != "")
                    {
                        tblpackages.packagedesc = rows["packagedesc"].ToString();//描述
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getpackages # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getpackages # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getpackages # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return tblpackages;
        }
        #endregion

        #region 查询客户分配套餐信息
        /// <summary>
        /// 查询客户分配套餐信息
        /// </summary>
        /// <returns></returns>
        public static TblUserpackage getTblUserpackages(DataRow rows)
        {
            // Reads only three columns; any further columns in the row are ignored, so rows from
            // wider queries map without change.
            TblUserpackage tblUserpackages = null;
            try
            {
                if (rows != null)
                {
                    tblUserpackages = new TblUserpackage();
                    if (rows["packageid"].ToString() != "")
                    {
                        tblUserpackages.packageid = int.Parse(rows["packageid"].ToString());//套餐分组ID
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        tblUserpackages.userid = int.Parse(rows["userid"].ToString());//用户id
                    }
                    // Each of the three ids is optional on its own; an empty one leaves that field
                    // at the model default, not zero by this code.
                    if (rows["ismms"].ToString() != "")
                    {
                        tblUserpackages.ismms = int.Parse(rows["ismms"].ToString());//是否为彩信
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getTblUserpackages # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblUserpackages # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblUserpackages # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return tblUserpackages;
        }
        #endregion

        #region 类型
        /// <summary>
        /// 类型
        /// </summary>
        /// <returns></returns>
        public static TblMemberGroup getTblMemberGroupall(DataRow rows)
        {
            // Maps a member group row, including the codees, parentscodees and levels integers,
            // with the same null-row and exception rules as the other methods.
            TblMemberGroup tblMemberGroupalls = null;
            try
            {
                if (rows != null)
                {
                    tblMemberGroupalls = new TblMemberGroup();
                    if (rows["groupid"].ToString() != "")
                    {
                        tblMemberGroupalls.groupid = int.Parse(rows["groupid"].ToString());//主键
                    }
                    // groupname is assigned without the empty check, so a database null becomes an
                    // empty string here rather than the model default; a missing groupname column
                    // still throws.
                    tblMemberGroupalls.groupname = rows["groupname"].ToString();//分组名称
                    if (rows["userid"].ToString() != "")
                    {
                        tblMemberGroupalls.userid = int.Parse(rows["userid"].ToString());//所属用户
                    }
                    if (rows["groupgreet"].ToString() != "")
                    {
                        tblMemberGroupalls.groupgreet = rows["groupgreet"].ToString();//介绍
                    }
                    // codees, parentscodees and levels are parsed as integers only when present;
                    // text such as "1.5" throws and leaves the remaining ones unset.
                    if (rows["codees"].ToString() != "")
                    {
                        tblMemberGroupalls.codees = int.Parse(rows["codees"].ToString());
                    }
                    if (rows["parentscodees"].ToString() != "")
                    {
                        tblMemberGroupalls.parentscodees = int.Parse(rows["parentscodees"].ToString());
                    }
                    if (rows["levels"].ToString() != "")
                    {
                        tblMemberGroupalls.levels = int.Parse(rows["levels"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getTblMemberGroupall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblMemberGroupall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblMemberGroupall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return tblMemberGroupalls;
        }
        #endregion

        #region 联系人
        /// <summary>
        /// 联系人
        /// </summary>
        /// <returns></returns>
        public static TblMemberClient getTblMemberClientall(DataRow rows)
        {
            // Maps a contact row of about thirty columns; because every column is looked up by
            // name, the row must carry all of them or mapping stops at the first absent one.
            TblMemberClient TblMemberClientalls = null;
            try
            {
                if (rows != null)
                {
                    TblMemberClientalls = new TblMemberClient();
                    // An empty clientid leaves the key at its default while the text fields below
                    // are still filled.
                    if (rows["clientid"].ToString() != "")
                    {
                        TblMemberClientalls.clientid = int.Parse(rows["clientid"].ToString());//主键
                    }
                    // clientname and mobile are copied unconditionally, so a null becomes an empty
                    // string; the text columns further down that sit inside a check keep the model
                    // default instead, so the two groups behave differently on null.
                    TblMemberClientalls.clientname = rows["clientname"].ToString();//姓名
                    TblMemberClientalls.mobile = rows["mobile"].ToString();//手机号码
                    if (rows["userid"].ToString() != "")
                    {
                        TblMemberClientalls.userid = int.Parse(rows["userid"].ToString());//所属用户id
                    }
                    if (rows["groupid"].ToString() != "")
                    {
                        TblMemberClientalls.groupid = int.Parse(rows["groupid"].ToString());//所属分组id
                    }
                    // DateTime.Parse reads back the text that ToString produced, both under the
                    // current culture; if the column holds a DateTime, ToString drops fractions of
                    // a second, so createtime comes back in whole seconds.
                    if (rows["createtime"].ToString() != "")
                    {
                        TblMemberClientalls.createtime = DateTime.Parse(rows["createtime"].ToString());//创建时间
                    }
                    TblMemberClientalls.groupname = rows["groupname"].ToString();//所属用户组
                    TblMemberClientalls.qq = rows["qq"].ToString();//联系QQ
                    TblMemberClientalls.company = rows["company"].ToString();//所在公司
                    // birthday stays text while birthdaytime below is parsed as a date; the two
                    // are filled independently, so either can be set without the other.
                    TblMemberClientalls.birthday = rows["birthday"].ToString();//生日(农历)
                    if (rows["birthdaytime"].ToString() != "")
                    {
                        // Same round trip as createtime: current-culture text parsed back into a
                        // DateTime, skipped when the column is null or empty.
                        TblMemberClientalls.birthdaytime = DateTime.Parse(rows["birthdaytime"].ToString());//阳历
                    }
                    TblMemberClientalls.address = rows["address"].ToString();//地址
                    TblMemberClientalls.email = rows["email"].ToString();//email
                    TblMemberClientalls.post = rows["post"].ToString();//邮编
                    TblMemberClientalls.compaymobile = rows["compaymobile"].ToString();//电话
                    TblMemberClientalls.remark = rows["remark"].ToString();//备注
                    TblMemberClientalls.call = rows["call"].ToString();//性别
                    // From here every optional text column is copied only when non-empty;
                    // otherwise the field keeps whatever default TblMemberClient gives it.
                    if (rows["identitysno"].ToString() != "")
                    {
                        TblMemberClientalls.identitysno = rows["identitysno"].ToString();//年龄
                    }
                    if (rows["usertypes"].ToString() != "")
                    {
                        TblMemberClientalls.usertypes = rows["usertypes"].ToString(); //小区：数据库中字段usertypes---现在作为项目名称
                    }
                    if (rows["userloadsname"].ToString() != "")
                    {
                        TblMemberClientalls.userloadsname = rows["userloadsname"].ToString();// 户主姓名：数据库中字段userloadsname
                    }
                    if (rows["userloadsno"].ToString() != "")
                    {
                        TblMemberClientalls.userloadsno = rows["userloadsno"].ToString(); //联系人编号：数据库中字段userloadsno
                    }
                    if (rows["usercommunity"].ToString() != "")
                    {
                        TblMemberClientalls.usercommunity = rows["usercommunity"].ToString();//小区---现在作为项目编号
                    }
                    if (rows["userbuildings"].ToString() != "")
                    {
                        TblMemberClientalls.userbuildings = rows["userbuildings"].ToString(); //楼号
                    }
                    if (rows["userunits"].ToString() != "")
                    {
                        TblMemberClientalls.userunits = rows["userunits"].ToString(); //单元
                    }
                    if (rows["userhousenos"].ToString() != "")
                    {
                        TblMemberClientalls.userhousenos = rows["userhousenos"].ToString(); //室内
                    }
                    if (rows["usermachinenos"].ToString() != "")
                    {
                        TblMemberClientalls.usermachinenos = rows["usermachinenos"].ToString();   //单元机号
                    }
                    // gongnuanstatus is the last column; since no integer or date parse follows
                    // the birthdaytime parse, a failure in this tail can only come from a missing
                    // column name.
                    if (rows["gongnuanstatus"].ToString() != "")
                    {
                        TblMemberClientalls.gongnuanstatus = rows["gongnuanstatus"].ToString();  //是否供暖
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getTblMemberClientall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblMemberClientall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblMemberClientall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return TblMemberClientalls;
        }
        #endregion

        #region 配置
        /// <summary>
        /// 配置
        /// </summary>
        /// <returns></returns>
        public static TblConfigInits getTblConfigInitss(DataRow rows)
        {
            // Reads four columns; any other columns in the row are ignored.
            TblConfigInits TblConfigInitss = null;
            try
            {
                if (rows != null)
                {
                    TblConfigInitss = new TblConfigInits();
                    // Only id is parsed; localip, siteurl and clienturl are copied as text when
                    // non-empty and left at the model default otherwise.
                    if (rows["id"].ToString() != "")
                    {
                        TblConfigInitss.id = int.Parse(rows["id"].ToString());//主键
                    }
                    if (rows["localip"].ToString() != "")
                    {
                        TblConfigInitss.localip = rows["localip"].ToString();//本地IP
                    }
                    if (rows["siteurl"].ToString() != "")
                    {
                        TblConfigInitss.siteurl = rows["siteurl"].ToString();//网站地址
                    }
                    if (rows["clienturl"].ToString() != "")
                    {
                        TblConfigInitss.clienturl = rows["clienturl"].ToString();//客户端地址
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getTblConfigInitss # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblConfigInitss # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblConfigInitss # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return TblConfigInitss;
        }
        #endregion
       
        #region 统计凭条信息
        /// <summary>
        /// 统计凭条信息
        /// </summary>
        /// <returns></returns>
        public static countvoucher getcountvoucher(DataRow rows)
        {
            // Builds per-user totals for both MMS and SMS, deriving a per-voucher average for each
            // from its money total and its count.
            countvoucher countvouchers = null;
            try
            {
                if (rows != null)
                {
                    countvouchers = new countvoucher();
                    if (rows["userid"].ToString() != "")
                    {
                        countvouchers.userid = int.Parse(rows["userid"].ToString());//用户ID
                    }
                    // The money column is read only when the count is present, so a row with a
                    // money total but an empty count leaves both mmsallmoney and mmsaverage at
                    // their defaults.
                    if (rows["mmsallvoucher"].ToString() != "")
                    {
                        countvouchers.mmsallvoucher = int.Parse(rows["mmsallvoucher"].ToString());//彩信凭条数
                        if (rows["mmsallmoney"].ToString() != "")
                        {
                            countvouchers.mmsallmoney = float.Parse(rows["mmsallmoney"].ToString());//彩信总金额
                            // The average is money divided by count in float arithmetic, formatted
                            // to three decimals: 12.5 over 250 vouchers gives 0.05 and the text
                            // "0.050". A count of 0 does not throw, because float division gives
                            // an infinity or NaN, which is then formatted as text.
                            countvouchers.mmsaverage = (countvouchers.mmsallmoney / countvouchers.mmsallvoucher).ToString("0.000");//彩信条均值
                        }
                    }
                    // The SMS block repeats the MMS logic independently, so empty MMS columns do
                    // not affect the SMS fields and the reverse.
                    if (rows["smsallvoucher"].ToString() != "")
                    {
                        countvouchers.smsallvoucher = int.Parse(rows["smsallvoucher"].ToString());//短信凭条数
                        if (rows["smsallmoney"].ToString() != "")
                        {
                            countvouchers.smsallmoney = float.Parse(rows["smsallmoney"].ToString());//短信总金额
                            // Same derivation for SMS: 10 over 3 vouchers gives 3.333...,
                            // formatted as "3.333".
                            countvouchers.smsaverage = (countvouchers.smsallmoney / countvouchers.smsallvoucher).ToString("0.000");//短信条均值
                        }
                    }
                    // The five text columns are read after both blocks, so a parse failure in a
                    // count or money column skips them and they stay unset.
                    countvouchers.account = rows["account"].ToString();//用户名
                    countvouchers.company = rows["company"].ToString();//公司名称
                    countvouchers.serviceaccount = rows["serviceaccount"].ToString();//客户服务
                    countvouchers.financialaccount = rows["financialaccount"].ToString();//财务联系
                    countvouchers.businessaccount = rows["businessaccount"].ToString();//技术联系
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcountvoucher # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcountvoucher # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcountvoucher # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return countvouchers;
        }
        #endregion

        #region 小时统计凭条信息
        /// <summary>
        /// 小时统计凭条信息
        /// </summary>
        /// <returns></returns>
        public static countvoucher getcountvoucher2(DataRow rows)
        {
            // SMS-only variant of getcountvoucher that fills every SMS field with a zero value
            // when its columns are empty, instead of leaving defaults.
            countvoucher countvouchers = null;
            try
            {
                if (rows != null)
                {
                    countvouchers = new countvoucher();
                    if (rows["userid"].ToString() != "")
                    {
                        countvouchers.userid = int.Parse(rows["userid"].ToString());//用户ID
                    }
                    // Reads smsvoucher and smsmoney rather than the smsall columns, but stores
                    // them in the same smsallvoucher and smsallmoney fields that getcountvoucher
                    // fills, so callers get one object shape from either method.
                    if (rows["smsvoucher"].ToString() != "")
                    {
                        countvouchers.smsallvoucher = int.Parse(rows["smsvoucher"].ToString());//短信凭条数
                        if (rows["smsmoney"].ToString() != "")
                        {
                            countvouchers.smsallmoney = float.Parse(rows["smsmoney"].ToString());//短信总金额
                            countvouchers.smsaverage = (countvouchers.smsallmoney / countvouchers.smsallvoucher).ToString("0.000");//短信条均值
                        }
                        else
                        {
                            // With a count but no money, the total is zeroed and the average set
                            // to "0", while the branch below for a missing count uses "0.000";
                            // code comparing the text sees two different zero forms.
                            countvouchers.smsallmoney = 0;//短信总金额
                            countvouchers.smsaverage = "0";//短信条均值
                        }
                    }
                    else
                    {
                        // Without a count the money column is not read at all, and all three SMS
                        // fields get zero values, so none is left at the model default.
                        countvouchers.smsallvoucher = 0;//短信凭条数
                        countvouchers.smsallmoney = 0;//短信总金额
                        countvouchers.smsaverage = "0.000";//短信条均值
                    }
                    // userid and these five text columns are required by this method;
                    // getcountvoucher3 omits them for rows that carry only a time and totals.
                    countvouchers.account = rows["account"].ToString();//用户名
                    countvouchers.company = rows["company"].ToString();//公司名称
                    countvouchers.serviceaccount = rows["serviceaccount"].ToString();//客户服务
                    countvouchers.financialaccount = rows["financialaccount"].ToString();//财务联系
                    countvouchers.businessaccount = rows["businessaccount"].ToString();//技术联系
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcountvoucher2 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcountvoucher2 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcountvoucher2 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return countvouchers;
        }
        #endregion

        #region 小时统计凭条信息3
        /// <summary>
        /// 小时统计凭条信息3
        /// </summary>
        /// <returns></returns>
        public static countvoucher getcountvoucher3(DataRow rows)
        {
            // Reads no userid or account columns, so it suits rows with only a time and SMS
            // totals; getcountvoucher2 on such a row would throw at userid and return an object
            // with no fields set.
            countvoucher countvouchers = null;
            try
            {
                if (rows != null)
                {
                    countvouchers = new countvoucher();
                    if (rows["smscreatetime"].ToString() != "")
                    {
                        // statistime keeps the text ToString produces, not a parsed date, so its
                        // format depends on the column's type and the current culture.
                        countvouchers.statistime = rows["smscreatetime"].ToString();//时间
                    }
                    if (rows["smsvoucher"].ToString() != "")
                    {
                        countvouchers.smsallvoucher = int.Parse(rows["smsvoucher"].ToString());//短信凭条数
                        // Money is only consulted once a count has been parsed; the division below
                        // cannot run without it.
                        if (rows["smsmoney"].ToString() != "")
                        {
                            countvouchers.smsallmoney = float.Parse(rows["smsmoney"].ToString());//短信总金额
                            // 7.5 over 150 vouchers gives 0.05, stored as "0.050".
                            countvouchers.smsaverage = (countvouchers.smsallmoney / countvouchers.smsallvoucher).ToString("0.000");//短信条均值
                        }
                        else
                        {
                            // As in getcountvoucher2, a missing money total gives an average of
                            // "0" while a missing count gives "0.000".
                            countvouchers.smsallmoney = 0;//短信总金额
                            countvouchers.smsaverage = "0";//短信条均值
                        }
                    }
                    else
                    {
                        countvouchers.smsallvoucher = 0;//短信凭条数
                        countvouchers.smsallmoney = 0;//短信总金额
                        countvouchers.smsaverage = "0.000";//短信条均值
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcountvoucher3 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcountvoucher3 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcountvoucher3 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return countvouchers;
        }
        #endregion

        #region 小时统计凭条信息4
        /// <summary>
        /// 小时统计凭条信息4
        /// </summary>
        /// <returns></returns>
        public static countvoucher getcountvoucher4(DataRow rows)
        {
            // Joins the field sets of getcountvoucher2 and getcountvoucher3: user id, time, SMS
            // totals with the same zero defaults and the five account columns, so the row must
            // carry all of them.
            countvoucher countvouchers = null;
            try
            {
                if (rows != null)
                {
                    countvouchers = new countvoucher();
                    if (rows["userid"].ToString() != "")
                    {
                        countvouchers.userid = int.Parse(rows["userid"].ToString());//用户ID
                    }
                    if (rows["smscreatetime"].ToString() != "")
                    {
                        // The time is kept as text, as in getcountvoucher3.
                        countvouchers.statistime = rows["smscreatetime"].ToString();//时间
                    }
                    if (rows["smsvoucher"].ToString() != "")
                    {
                        countvouchers.smsallvoucher = int.Parse(rows["smsvoucher"].ToString());//短信凭条数
                        if (rows["smsmoney"].ToString() != "")
                        {
                            countvouchers.smsallmoney = float.Parse(rows["smsmoney"].ToString());//短信总金额
                            // Float division then three-decimal text; a count of 0 with a money
                            // value gives an infinity or NaN text rather than an exception.
                            countvouchers.smsaverage = (countvouchers.smsallmoney / countvouchers.smsallvoucher).ToString("0.000");//短信条均值
                        }
                        else
                        {
                            // "0" here and "0.000" in the else branch below are the two zero forms
                            // this method can produce.
                            countvouchers.smsallmoney = 0;//短信总金额
                            countvouchers.smsaverage = "0";//短信条均值
                        }
                    }
                    else
                    {
                        countvouchers.smsallvoucher = 0;//短信凭条数
                        countvouchers.smsallmoney = 0;//短信总金额
                        countvouchers.smsaverage = "0.000";//短信条均值
                    }
                    // These text columns are read last; a failure in the SMS block above leaves
                    // them unset.
                    countvouchers.account = rows["account"].ToString();//用户名
                    countvouchers.company = rows["company"].ToString();//公司名称
                    countvouchers.serviceaccount = rows["serviceaccount"].ToString();//客户服务
                    countvouchers.financialaccount = rows["financialaccount"].ToString();//财务联系
                    countvouchers.businessaccount = rows["businessaccount"].ToString();//技术联系
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcountvoucher4 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcountvoucher4 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcountvoucher4 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return countvouchers;
        }
        #endregion

        #region 小时统计凭条信息5
        /// <summary>
        /// 小时统计凭条信息5
        /// </summary>
        /// <returns></returns>
        public static countvoucher getcountvoucher5(DataRow rows)
        {
            // MMS counterpart of getcountvoucher3: reads mmscreatetime, mmsvoucher and mmsmoney
            // into the mms fields and leaves every sms field untouched.
            countvoucher countvouchers = null;
            try
            {
                if (rows != null)
                {
                    countvouchers = new countvoucher();
                    if (rows["mmscreatetime"].ToString() != "")
                    {
                        countvouchers.statistime = rows["mmscreatetime"].ToString();//时间
                    }
                    if (rows["mmsvoucher"].ToString() != "")
                    {
                        // mmsvoucher is stored in mmsallvoucher, the field getcountvoucher fills
                        // from mmsallvoucher, so both feed the same property.
                        countvouchers.mmsallvoucher = int.Parse(rows["mmsvoucher"].ToString());//彩信凭条数
                        if (rows["mmsmoney"].ToString() != "")
                        {
                            countvouchers.mmsallmoney = float.Parse(rows["mmsmoney"].ToString());//彩信总金额
                            // 30 over 100 vouchers gives 0.3, formatted as "0.300".
                            countvouchers.mmsaverage = (countvouchers.mmsallmoney / countvouchers.mmsallvoucher).ToString("0.000");//彩信条均值
                        }
                        else
                        {
                            // With a count but no money, the average becomes "0"; without a count
                            // it becomes "0.000".
                            countvouchers.mmsallmoney = 0;//彩信总金额
                            countvouchers.mmsaverage = "0";//彩信条均值
                        }
                    }
                    else
                    {
                        // The money column is skipped entirely when the count is empty, and all
                        // three MMS fields are set to zero values.
                        countvouchers.mmsallvoucher = 0;//彩信凭条数
                        countvouchers.mmsallmoney = 0;//彩信总金额
                        countvouchers.mmsaverage = "0.000";//彩信条均值
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcountvoucher5 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcountvoucher5 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcountvoucher5 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return countvouchers;
        }
        #endregion

        #region 小时统计凭条信息6
        /// <summary>
        /// 小时统计凭条信息6
        /// </summary>
        /// <returns></returns>
        public static countvoucher getcountvoucher6(DataRow rows)
        {
            // MMS counterpart of getcountvoucher4: user id, time, MMS totals with zero defaults
            // and the five account columns.
            countvoucher countvouchers = null;
            try
            {
                if (rows != null)
                {
                    countvouchers = new countvoucher();
                    if (rows["userid"].ToString() != "")
                    {
                        countvouchers.userid = int.Parse(rows["userid"].ToString());//用户ID
                    }
                    if (rows["mmscreatetime"].ToString() != "")
                    {
                        countvouchers.statistime = rows["mmscreatetime"].ToString();//时间
                    }
                    if (rows["mmsvoucher"].ToString() != "")
                    {
                        countvouchers.mmsallvoucher = int.Parse(rows["mmsvoucher"].ToString());//彩信凭条数
                        if (rows["mmsmoney"].ToString() != "")
                        {
                            countvouchers.mmsallmoney = float.Parse(rows["mmsmoney"].ToString());//彩信总金额
                            // The same float average as the other voucher methods, to three
                            // decimals; a zero count gives an infinity or NaN text.
                            countvouchers.mmsaverage = (countvouchers.mmsallmoney / countvouchers.mmsallvoucher).ToString("0.000");//彩信条均值
                        }
                        else
                        {
                            countvouchers.mmsallmoney = 0;//彩信总金额
                            countvouchers.mmsaverage = "0";//彩信条均值
                        }
                    }
                    else
                    {
                        countvouchers.mmsallvoucher = 0;//彩信凭条数
                        countvouchers.mmsallmoney = 0;//彩信总金额
                        countvouchers.mmsaverage = "0.000";//彩信条均值
                    }
                    // Read after the MMS block, so an MMS parse failure leaves the account text
                    // fields unset.
                    countvouchers.account = rows["account"].ToString();//用户名
                    countvouchers.company = rows["company"].ToString();//公司名称
                    countvouchers.serviceaccount = rows["serviceaccount"].ToString();//客户服务
                    countvouchers.financialaccount = rows["financialaccount"].ToString();//财务联系
                    countvouchers.businessaccount = rows["businessaccount"].ToString();//技术联系
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcountvoucher6 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcountvoucher6 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcountvoucher6 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return countvouchers;
        }
        #endregion

        #region 统计任务个数
        /// <summary>
        /// 统计任务个数
        /// </summary>
        /// <returns></returns>
        public static counttask getcounttasks1(DataRow rows)
        {
            // Maps per-interface task counts; userid, tasknum and alltotalsuccess are not read
            // here and stay at their model defaults.
            counttask counttasks = null;
            try
            {
                if (rows != null)
                {
                    counttasks = new counttask();
                    // The column is looked up as interfaceID while the field is interfaceid;
                    // DataRow lookup by name falls back to a case-insensitive match when no exact
                    // match exists, so a column spelled in lower case is also found.
                    if (rows["interfaceID"].ToString() != "")
                    {
                        counttasks.interfaceid = int.Parse(rows["interfaceID"].ToString());//接口ID
                    }
                    if (rows["total"].ToString() != "")
                    {
                        counttasks.total = int.Parse(rows["total"].ToString());//总数目
                    }
                    if (rows["success"].ToString() != "")
                    {
                        counttasks.success = int.Parse(rows["success"].ToString());//处理成功个数
                    }
                    // success and allsuccess are separate columns stored in separate fields; each
                    // is optional and keeps the model default when null.
                    if (rows["allsuccess"].ToString() != "")
                    {
                        counttasks.allsuccess = int.Parse(rows["allsuccess"].ToString());//成功个数
                    }
                    // interfacename is copied without the empty check, so a null becomes an empty
                    // string; a missing column throws after the counts above are already set.
                    counttasks.interfacename = rows["interfaceName"].ToString();//接口名称
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcounttasks1 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcounttasks1 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcounttasks1 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return counttasks;
        }
        #endregion

        #region 统计任务个数
        /// <summary>
        /// 统计任务个数
        /// </summary>
        /// <returns></returns>
        public static counttask getcounttasks2(DataRow rows)
        {
            // Maps per-user task counts; interfaceid and interfacename are not read here, so a row
            // shaped for getcounttasks1 would throw at userid.
            counttask counttasks = null;
            try
            {
                if (rows != null)
                {
                    counttasks = new counttask();
                    if (rows["userid"].ToString() != "")
                    {
                        counttasks.userid = int.Parse(rows["userid"].ToString());//用户ID
                    }
                    // Each count is optional on its own; an empty one leaves that field at the
                    // model default rather than being set to zero.
                    if (rows["tasknum"].ToString() != "")
                    {
                        counttasks.tasknum = int.Parse(rows["tasknum"].ToString());//任务总个数
                    }
                    if (rows["total"].ToString() != "")
                    {
                        counttasks.total = int.Parse(rows["total"].ToString());//任务号码个数总数
                    }
                    if (rows["allsuccess"].ToString() != "")
                    {
                        counttasks.allsuccess = int.Parse(rows["allsuccess"].ToString());//任务发送成功个数总数
                    }
                    // alltotalsuccess is read before success, so a parse failure here leaves
                    // success and the two text fields unset.
                    if (rows["alltotalsuccess"].ToString() != "")
                    {
                        counttasks.alltotalsuccess = int.Parse(rows["alltotalsuccess"].ToString());//任务发送总个数总数
                    }
                    if (rows["success"].ToString() != "")
                    {
                        counttasks.success = int.Parse(rows["success"].ToString());//任务发送成功个数总数
                    }
                    // realname and company are copied unconditionally, so database nulls become
                    // empty strings.
                    counttasks.realname = rows["realname"].ToString();//用户名
                    counttasks.company = rows["company"].ToString();//公司
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getcounttasks2 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getcounttasks2 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getcounttasks2 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            // Returns null for a null row; otherwise the object, complete or partly filled if an
            // exception was caught.
            return counttasks;
        }
        #endregion
    }
}
