-- ============================================================================================
-- Database schema of the messaging platform (SQL Server, T-SQL; batches separated by GO).
-- Written from the code: the columns are those its SQL, its Model classes and the
-- Common.DataTablesHelper row mappers read and write, under the names the code uses.
-- Plain working form: primary keys only, IDENTITY where the code lets the database number the
-- rows (insert ...;select SCOPE_IDENTITY() or inserts that leave the key out), DEFAULT 0 on the
-- numeric columns and DEFAULT getdate() on createtime/addtime, which inserts leave out and the
-- pages later read or add to. The data of a fresh install is in data.sql.
-- The database uses a Chinese collation (e.g. Chinese_PRC_CI_AS): the code writes Chinese text
-- into varchar columns through plain '...' literals.
-- ============================================================================================

-- Week partitions of the per-number logs: WeekIndex = DayOfYear / 7 (0..52) in tbl_sms_log,
-- tbl_mms_log, tbl_vms_log, tbl_mo_log and the task archives. Common.MyPage.weekIndexStr filters
-- "[WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(n)" for weeks 1..59: with the boundaries 1..58 of
-- RANGE LEFT, $PARTITION.FUNC_PARTITION_WEEK(n) is n for every n from 1 to 59.
CREATE PARTITION FUNCTION [FUNC_PARTITION_WEEK] (int)
AS RANGE LEFT FOR VALUES (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20,
    21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40,
    41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58)
GO

CREATE TABLE [tbl_user] (
    [userid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [account] varchar(40) NULL,
    [password] varchar(32) NULL,
    [manageruserid] int NULL DEFAULT 0,
    [serviceuserid] int NULL DEFAULT 0,
    [businessuserid] int NULL DEFAULT 0,
    [isdelete] int NULL DEFAULT 0,
    [financialuserid] int NULL DEFAULT 0,
    [parentuserid] int NULL DEFAULT 0,
    [interfaceGroupId] int NULL DEFAULT 0,
    [isusedpoint] int NULL DEFAULT 0,
    [remainpoint] int NULL DEFAULT 0,
    [Vmsremainpoint] int NULL DEFAULT 0,
    [Vmsisusedpoint] int NULL DEFAULT 0,
    [Vmspoint] int NULL DEFAULT 0,
    [Vmsrepoint] int NULL DEFAULT 0,
    [custgroupid] int NULL DEFAULT 0,
    [interfaceMMSGroupId] int NULL DEFAULT 0,
    [interfaceVmsGroupId] int NULL DEFAULT 0,
    [mmsremainpoint] int NULL DEFAULT 0,
    [mmsisusedpoint] int NULL DEFAULT 0,
    [usertype] int NULL DEFAULT 0,
    [mmspoint] int NULL DEFAULT 0,
    [mmsrepoint] int NULL DEFAULT 0,
    [smslong] int NULL DEFAULT 0,
    [packageGroupId] int NULL DEFAULT 0,
    [islongsms] int NULL DEFAULT 0,
    [issub] int NULL DEFAULT 0,
    [isdownload] int NULL DEFAULT 0,
    [isstatus] int NULL DEFAULT 0,
    [deduct] int NULL DEFAULT 0,
    [isaudit] int NULL DEFAULT 0,
    [isalarm] int NULL DEFAULT 0,
    [isshowinterface] int NULL DEFAULT 0,
    [isrestore] int NULL DEFAULT 0,
    [subpackage] int NULL DEFAULT 0,
    [auditnum] int NULL DEFAULT 0,
    [isaccumulate] int NULL DEFAULT 0,
    [accumulate] int NULL DEFAULT 0,
    [previoustime] int NULL DEFAULT 0,
    [isreissue] int NULL DEFAULT 0,
    [isresend] int NULL DEFAULT 0,
    [deductstart] int NULL DEFAULT 0,
    [iscollectwhite] int NULL DEFAULT 0,
    [isusewhite] int NULL DEFAULT 0,
    [useBackSeg] int NULL DEFAULT 0,
    [valiipaddr] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [useBlack] int NULL DEFAULT 0,
    [useForceInterface] int NULL DEFAULT 0,
    [isbtnfilter] int NULL DEFAULT 0,
    [isbtnsecfilter] int NULL DEFAULT 0,
    [isbtnsame] int NULL DEFAULT 0,
    [isqueryphone] int NULL DEFAULT 0,
    [isqueryvoucher] int NULL DEFAULT 0,
    [isresource] int NULL DEFAULT 0,
    [isfileresource] int NULL DEFAULT 0,
    [isordersms] int NULL DEFAULT 0,
    [conntectsign] int NULL DEFAULT 0,
    [isrepeat] int NULL DEFAULT 0,
    [isshouwaccount] int NULL DEFAULT 0,
    [seeVoucherMark] int NULL DEFAULT 0,
    [useMobileArea] int NULL DEFAULT 0,
    [SeeSubmitRe] int NULL DEFAULT 0,
    [SeeSendRe] int NULL DEFAULT 0,
    [mustSign] int NULL DEFAULT 0,
    [minNum] int NULL DEFAULT 0,
    [maxNum] int NULL DEFAULT 0,
    [showPU] int NULL DEFAULT 0,
    [showBU] int NULL DEFAULT 0,
    [Returnvmspoint] int NULL DEFAULT 0,
    [Isvms] int NULL DEFAULT 0,
    [useForceInterface2] int NULL DEFAULT 0,
    [getreportmotype] int NULL DEFAULT 0,
    [sendForceSignLocs] int NULL DEFAULT 0,
    [sendForceSignAuto] int NULL DEFAULT 0,
    [minsendnum] int NULL DEFAULT 0,
    [minsenddedcut] int NULL DEFAULT 0,
    [minsendsorts] int NULL DEFAULT 0,
    [minsendused] int NULL DEFAULT 0,
    [minsendwaits] int NULL DEFAULT 0,
    [showdedcutes] int NULL DEFAULT 0,
    [dedcutescont] int NULL DEFAULT 0,
    [point] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [sendForceSign] int NULL DEFAULT 0,
    [smsrepoint] int NULL DEFAULT 0,
    [seeOperater] int NULL DEFAULT 0,
    [seeRealname] int NULL DEFAULT 0,
    [mobilemaxsend] int NULL DEFAULT 0,
    [interfaceSmsWhiteGroupId] int NULL DEFAULT 0,
    [interfaceMmsWhiteGroupId] int NULL DEFAULT 0,
    [interfaceVmsWhiteGroupId] int NULL DEFAULT 0,
    [setfocussignsort] int NULL DEFAULT 0,
    [rechargemessage] int NULL DEFAULT 0,
    [rechargemessageused] int NULL DEFAULT 0,
    [containstextused] int NULL DEFAULT 0,
    [userdefinetype] int NULL DEFAULT 0,
    [isauto] int NULL DEFAULT 0,
    [isreguser] int NULL DEFAULT 0,
    [isuse] int NULL DEFAULT 0,
    [rechargemessagecount] int NULL DEFAULT 0,
    [UsePersonSign] int NULL DEFAULT 0,
    [company] varchar(50) NULL,
    [email] varchar(50) NULL,
    [manager] varchar(50) NULL,
    [extno] varchar(32) NULL,
    [realname] varchar(60) NULL,
    [telephone] varchar(30) NULL,
    [mobile] varchar(30) NULL,
    [qq] varchar(15) NULL,
    [payinfo] int NULL DEFAULT 0,
    [charge] int NULL DEFAULT 0,
    [iscall] varchar(10) NULL,
    [price] decimal(18,4) NULL DEFAULT 0,
    [mmsprice] decimal(18,4) NULL DEFAULT 0,
    [Vmsprice] decimal(18,4) NULL DEFAULT 0,
    [showupTime] varchar(32) NULL,
    [valiipaddruse] varchar(32) NULL,
    [birthtime] varchar(32) NULL,
    [companyAddr] varchar(512) NULL,
    [reporturls] varchar(512) NULL,
    [mourls] varchar(512) NULL,
    [remark] varchar(1000) NULL,
    [forceSign] varchar(255) NULL,
    [userSign] varchar(255) NULL,
    [activetime] varchar(50) NULL,
    [rechargemessagetime] varchar(50) NULL,
    [Createtime] datetime NULL DEFAULT getdate(),
    [address] varchar(255) NULL,
    [birthcontent] varchar(140) NULL,
    [imgInfo] varchar(max) NULL
)
GO

CREATE TABLE [tbl_menu] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [menuid] int NULL DEFAULT 0,
    [menuname] varchar(255) NULL,
    [parentmenuid] int NULL DEFAULT 0,
    [menulevel] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_usermenu] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [menuid] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_menu_client] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [menuid] int NULL DEFAULT 0,
    [menuname] varchar(255) NULL,
    [parentmenuid] int NULL DEFAULT 0,
    [menulevel] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_usermenu_client] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [menuid] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_config] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [status] int NULL DEFAULT 0,
    [amtime] datetime NULL,
    [pmtime] datetime NULL,
    [auditType] int NULL DEFAULT 0,
    [dfAuditType] int NULL DEFAULT 0,
    [iscollectwhite] int NULL DEFAULT 0,
    [isusewhite] int NULL DEFAULT 0,
    [isAlarmSmsSendOnce] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [smslongs] int NULL DEFAULT 0,
    [maxWhiteNum] int NULL DEFAULT 0,
    [isCollectTimesWhite] int NULL DEFAULT 0,
    [timesWhiteStartNum] int NULL DEFAULT 0,
    [forceLong] int NULL DEFAULT 0,
    [forceInterfaceYD] int NULL DEFAULT 0,
    [forceInterfaceLT] int NULL DEFAULT 0,
    [forceInterfaceDX] int NULL DEFAULT 0,
    [useForceInterface] int NULL DEFAULT 0,
    [priorityKeyword] varchar(1000) NULL,
    [alarmDX] int NULL DEFAULT 0,
    [alarmYD] int NULL DEFAULT 0,
    [alarmLT] int NULL DEFAULT 0,
    [useAlarmRing] int NULL DEFAULT 0,
    [useSplit] int NULL DEFAULT 0,
    [alarmSign] varchar(255) NULL,
    [mmsSizes] int NULL DEFAULT 0,
    [alarmMobile] varchar(max) NULL,
    [alarmEmail] varchar(255) NULL,
    [useMobileArea] int NULL DEFAULT 0,
    [mustSign] int NULL DEFAULT 0,
    [useMinMax] int NULL DEFAULT 0,
    [minNum] int NULL DEFAULT 0,
    [maxNum] int NULL DEFAULT 0,
    [whiteKeyword] varchar(1000) NULL,
    [blackKeyword] varchar(1000) NULL,
    [showPU] int NULL DEFAULT 0,
    [showBU] int NULL DEFAULT 0,
    [useForceInterface2] int NULL DEFAULT 0,
    [forceLong2] int NULL DEFAULT 0,
    [forceInterfaceYD2] int NULL DEFAULT 0,
    [forceInterfaceLT2] int NULL DEFAULT 0,
    [forceInterfaceDX2] int NULL DEFAULT 0,
    [sendForceSignLocs] int NULL DEFAULT 0,
    [sendForceSignAuto] int NULL DEFAULT 0,
    [deletedright] int NULL DEFAULT 0,
    [useAlarmTips] int NULL DEFAULT 0,
    [mobilemaxsend] int NULL DEFAULT 0,
    [MustSendNums] int NULL DEFAULT 0,
    [paysconfig] int NULL DEFAULT 0,
    [setstopreportflags] int NULL DEFAULT 0,
    [setfocussignno] int NULL DEFAULT 0,
    [deletedrightnums] int NULL DEFAULT 0,
    [setwhiteused] int NULL DEFAULT 0,
    [setfocussignsort] int NULL DEFAULT 0,
    [setuseagents] int NULL DEFAULT 0,
    [rechargemessageused] int NULL DEFAULT 0,
    [rechargemessagetime] int NULL DEFAULT 0,
    [rechargemessagetext] varchar(255) NULL,
    [containstextused] int NULL DEFAULT 0,
    [containstextsends] int NULL DEFAULT 0,
    [containstextusedtext] varchar(255) NULL,
    [rechargemessageigroup] int NULL DEFAULT 0,
    [rechargemessagedates] varchar(255) NULL,
    [autosorts] int NULL DEFAULT 0,
    [sortfirstuser] varchar(255) NULL,
    [stoptaskTypes] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_notify] (
    [notify_type] int NOT NULL PRIMARY KEY,
    [notify_time] datetime NULL
)
GO

CREATE TABLE [tbl_interface] (
    [interfaceid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [InterfaceName] varchar(255) NULL,
    [ApproveUrl] varchar(255) NULL,
    [ApproveRespone] varchar(255) NULL,
    [ApproveResponeUrl] varchar(255) NULL,
    [ApproveResponeUrlRespone] varchar(255) NULL,
    [setfocussigninfos] varchar(255) NULL,
    [errCode] varchar(255) NULL,
    [fj1] varchar(255) NULL,
    [interval] varchar(255) NULL,
    [pmtime] varchar(50) NULL,
    [amtime] varchar(50) NULL,
    [fj2] varchar(255) NULL,
    [classname] varchar(255) NULL,
    [remark] varchar(1000) NULL,
    [dllpath] varchar(255) NULL,
    [AccessCode] varchar(255) NULL,
    [mobileareas] varchar(255) NULL,
    [setfocussignno] varchar(255) NULL,
    [setfocussignnos] varchar(255) NULL,
    [blackseqnos] varchar(255) NULL,
    [errstatus] int NULL DEFAULT 0,
    [interfacetype] int NULL DEFAULT 0,
    [status] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [Transparentflag] int NULL DEFAULT 0,
    [manageuserid] int NULL DEFAULT 0,
    [sendForceSignLocs] int NULL DEFAULT 0,
    [sendForceSignAuto] int NULL DEFAULT 0,
    [sendForceSignMove] int NULL DEFAULT 0,
    [minsendsorts] int NULL DEFAULT 0,
    [minsenddedcut] int NULL DEFAULT 0,
    [minsendnum] int NULL DEFAULT 0,
    [ExtNoFlag] int NULL DEFAULT 0,
    [DailyThreshold] int NULL DEFAULT 0,
    [Threshold] int NULL DEFAULT 0,
    [Losm] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [iscall] int NULL DEFAULT 0,
    [template] int NULL DEFAULT 0,
    [islong] int NULL DEFAULT 0,
    [payinfo] int NULL DEFAULT 0,
    [remainpoint] int NULL DEFAULT 0,
    [point] int NULL DEFAULT 0,
    [isusedpoint] int NULL DEFAULT 0,
    [maximum] int NULL DEFAULT 0,
    [isusemobileno] int NULL DEFAULT 0,
    [isauditinf] int NULL DEFAULT 0,
    [setfocussignnolocs] int NULL DEFAULT 0,
    [isuseblackseq] int NULL DEFAULT 0,
    [updatetime] datetime NULL,
    [price] decimal(18,4) NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_interface_config] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [InterfaceID] int NULL DEFAULT 0,
    [ConfigType] int NULL DEFAULT 0,
    [key] varchar(255) NULL,
    [Value] varchar(255) NULL,
    [remark] varchar(1000) NULL
)
GO

CREATE TABLE [tbl_interfacegroup] (
    [interfaceGroupID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceGroupName] varchar(50) NULL,
    [remark] varchar(200) NULL,
    [IsMms] int NULL DEFAULT 0,
    [smsLength] int NULL DEFAULT 0,
    [userTips] varchar(1024) NULL
)
GO

CREATE TABLE [tbl_interfacerelation] (
    [infoid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceGroupId] int NULL DEFAULT 0,
    [interfaceId] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_right] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [interfacegroupid] int NULL DEFAULT 0,
    [type] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_userinterface] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [interfaceId] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [isused] int NULL DEFAULT 0,
    [daylycount] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_userpackage] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [packageid] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_package] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [point] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [package] varchar(50) NULL,
    [packagetype] int NULL DEFAULT 0,
    [money] decimal(18,4) NULL DEFAULT 0,
    [packagedesc] varchar(max) NULL,
    [packageinfo] varchar(255) NULL
)
GO

CREATE TABLE [tbl_packagegroup] (
    [packageGroupId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [packageGroupName] varchar(1024) NULL,
    [remark] varchar(1024) NULL,
    [userTips] varchar(1024) NULL,
    [IsMms] int NULL DEFAULT 0,
    [smsLength] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_packagerelation] (
    [infoid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [packageGroupId] int NULL DEFAULT 0,
    [packageId] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_keyword] (
    [keywordid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [keyword] varchar(1000) NULL,
    [keywordz] varchar(max) NULL,
    [InterfaceID] int NULL DEFAULT 0,
    [keywordinfo] varchar(max) NULL
)
GO

CREATE TABLE [tbl_keywordForSort] (
    [keywordid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [keyword] varchar(1000) NULL,
    [keywordz] varchar(max) NULL,
    [InterfaceID] int NULL DEFAULT 0,
    [keywordinfo] varchar(max) NULL
)
GO

CREATE TABLE [tbl_reg_model] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [isopen] int NULL DEFAULT 0,
    [point] int NULL DEFAULT 0,
    [parentuserid] int NULL DEFAULT 0,
    [iscall] int NULL DEFAULT 0,
    [islongsms] int NULL DEFAULT 0,
    [issub] int NULL DEFAULT 0,
    [isstatus] int NULL DEFAULT 0,
    [isdownload] int NULL DEFAULT 0,
    [isauto] int NULL DEFAULT 0,
    [deduct] int NULL DEFAULT 0,
    [smslong] int NULL DEFAULT 0,
    [mmspoint] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [businessuserid] int NULL DEFAULT 0,
    [financialuserid] int NULL DEFAULT 0,
    [serviceuserid] int NULL DEFAULT 0,
    [isaudit] int NULL DEFAULT 0,
    [isalarm] int NULL DEFAULT 0,
    [isshowinterface] int NULL DEFAULT 0,
    [isrestore] int NULL DEFAULT 0,
    [subpackage] int NULL DEFAULT 0,
    [isuse] int NULL DEFAULT 0,
    [isaccumulate] int NULL DEFAULT 0,
    [accumulate] int NULL DEFAULT 0,
    [previoustime] int NULL DEFAULT 0,
    [auditnum] int NULL DEFAULT 0,
    [isreissue] int NULL DEFAULT 0,
    [manageruserid] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [isresend] int NULL DEFAULT 0,
    [deductstart] int NULL DEFAULT 0,
    [interfaceGroupId] int NULL DEFAULT 0,
    [interfaceMMSGroupId] int NULL DEFAULT 0,
    [iscollectwhite] int NULL DEFAULT 0,
    [isusewhite] int NULL DEFAULT 0,
    [price] int NULL DEFAULT 0,
    [isbtnfilter] int NULL DEFAULT 0,
    [isbtnsecfilter] int NULL DEFAULT 0,
    [isbtnsame] int NULL DEFAULT 0,
    [isqueryphone] int NULL DEFAULT 0,
    [isqueryvoucher] int NULL DEFAULT 0,
    [isfileresource] int NULL DEFAULT 0,
    [isresource] int NULL DEFAULT 0,
    [isordersms] int NULL DEFAULT 0,
    [isrepeat] int NULL DEFAULT 0,
    [mobilemaxsend] int NULL DEFAULT 0,
    [conntectsign] int NULL DEFAULT 0,
    [useip] int NULL DEFAULT 0,
    [usephone] int NULL DEFAULT 0,
    [payinfo] int NULL DEFAULT 0,
    [charge] int NULL DEFAULT 0,
    [usertype] int NULL DEFAULT 0,
    [sendForceSign] int NULL DEFAULT 0,
    [forceSign] varchar(70) NULL,
    [regmsg] varchar(140) NULL,
    [regvalicode] varchar(256) NULL,
    [sendusedmsg] varchar(512) NULL,
    [sendregsmsg] varchar(512) NULL,
    [mmsprice] decimal(18,4) NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_smtp_config] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [formEmail] varchar(128) NULL,
    [fromName] varchar(128) NULL,
    [smtpName] varchar(128) NULL,
    [smtpPwd] varchar(128) NULL,
    [smtpHost] varchar(128) NULL,
    [smtpPort] varchar(128) NULL,
    [useState] int NULL DEFAULT 0,
    [sendAsync] int NULL DEFAULT 0,
    [useSSL] int NULL DEFAULT 0,
    [isUse] int NULL DEFAULT 0,
    [errorMsg] varchar(512) NULL
)
GO

CREATE TABLE [tbl_voucher] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [voucher] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [optuserid] int NULL DEFAULT 0,
    [actoptuserid] int NULL DEFAULT 0,
    [company] varchar(80) NULL,
    [vouchertype] varchar(50) NULL,
    [ismms] int NULL DEFAULT 0,
    [money] decimal(18,4) NULL DEFAULT 0,
    [price] decimal(18,4) NULL DEFAULT 0,
    [remark] varchar(1000) NULL,
    [remainpoint] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

-- Sending charges first ("首先扣费"): the send pages only write a tbl_voucher row (voucher = -units,
-- vouchertype '消费', '彩信消费' or '语音消费'); this takes the units from the owner's balance of that kind
-- (isusedpoint up, remainpoint down). Recharges, deductions and refunds ('短信充值', '任务终止返还', ...)
-- update tbl_user themselves and are left alone here.
CREATE TRIGGER [tr_tbl_voucher_consume] ON [tbl_voucher] AFTER INSERT AS
BEGIN
    SET NOCOUNT ON
    UPDATE tbl_user SET
        isusedpoint = isusedpoint - (SELECT SUM(voucher) FROM inserted i WHERE i.userid = tbl_user.userid AND i.vouchertype = '消费'),
        remainpoint = remainpoint + (SELECT SUM(voucher) FROM inserted i WHERE i.userid = tbl_user.userid AND i.vouchertype = '消费')
    WHERE userid IN (SELECT userid FROM inserted WHERE vouchertype = '消费')
    UPDATE tbl_user SET
        mmsisusedpoint = mmsisusedpoint - (SELECT SUM(voucher) FROM inserted i WHERE i.userid = tbl_user.userid AND i.vouchertype = '彩信消费'),
        mmsremainpoint = mmsremainpoint + (SELECT SUM(voucher) FROM inserted i WHERE i.userid = tbl_user.userid AND i.vouchertype = '彩信消费')
    WHERE userid IN (SELECT userid FROM inserted WHERE vouchertype = '彩信消费')
    UPDATE tbl_user SET
        Vmsisusedpoint = Vmsisusedpoint - (SELECT SUM(voucher) FROM inserted i WHERE i.userid = tbl_user.userid AND i.vouchertype = '语音消费'),
        Vmsremainpoint = Vmsremainpoint + (SELECT SUM(voucher) FROM inserted i WHERE i.userid = tbl_user.userid AND i.vouchertype = '语音消费')
    WHERE userid IN (SELECT userid FROM inserted WHERE vouchertype = '语音消费')
END
GO

CREATE TABLE [tbl_zvoucher] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [voucher] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [optuserid] int NULL DEFAULT 0,
    [actoptuserid] int NULL DEFAULT 0,
    [company] varchar(80) NULL,
    [vouchertype] varchar(50) NULL,
    [types] varchar(50) NULL,
    [money] decimal(18,4) NULL DEFAULT 0,
    [price] decimal(18,4) NULL DEFAULT 0,
    [remark] varchar(1000) NULL,
    [remainpoint] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_sms_task] (
    [taskid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [taskName] varchar(400) NULL,
    [msgcontent] varchar(1000) NULL,
    [msgcount] int NULL DEFAULT 0,
    [remark] varchar(50) NULL,
    [isread] int NULL DEFAULT 0,
    [issend] int NULL DEFAULT 0,
    [klnum] int NULL DEFAULT 0,
    [success] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0,
    [iscall] int NULL DEFAULT 0,
    [isaudit] int NULL DEFAULT 0,
    [errnum] int NULL DEFAULT 0,
    [blackNum] int NULL DEFAULT 0,
    [ltnum] int NULL DEFAULT 0,
    [ydnum] int NULL DEFAULT 0,
    [dxnum] int NULL DEFAULT 0,
    [interfaceID] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [returnsuccess] int NULL DEFAULT 0,
    [returnfail] int NULL DEFAULT 0,
    [noreturn] int NULL DEFAULT 0,
    [readnum] int NULL DEFAULT 0,
    [isrestore] int NULL DEFAULT 0,
    [isP2p] int NULL DEFAULT 0,
    [WeekIndex] int NULL,
    [dealflags] int NULL DEFAULT 0,
    [BMDNum] int NULL DEFAULT 0,
    [isdeal] int NULL DEFAULT 0,
    [DesignIsused] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [readerror] varchar(255) NULL,
    [errormobile] varchar(max) NULL,
    [blackMobile] varchar(max) NULL,
    [ltmobile] varchar(max) NULL,
    [ydmobile] varchar(max) NULL,
    [dxmobile] varchar(max) NULL,
    [klmobile] varchar(max) NULL,
    [absolutepath] varchar(255) NULL,
    [statusfilepath] varchar(255) NULL,
    [errorMsg] varchar(1000) NULL,
    [Extno] varchar(255) NULL,
    [BMDMobile] varchar(max) NULL,
    [DesignMsgId] varchar(1000) NULL,
    [filepath] varchar(128) NULL,
    [fileurl] varchar(128) NULL,
    [starttime] varchar(30) NULL,
    [mobiles] varchar(max) NULL,
    [status] int NULL DEFAULT 0,
    [islocked] int NULL DEFAULT 0,
    [istongji] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_sms_task_log] (
    [taskid] int NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [taskName] varchar(400) NULL,
    [msgcontent] varchar(1000) NULL,
    [msgcount] int NULL DEFAULT 0,
    [remark] varchar(50) NULL,
    [isread] int NULL DEFAULT 0,
    [issend] int NULL DEFAULT 0,
    [klnum] int NULL DEFAULT 0,
    [success] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0,
    [iscall] int NULL DEFAULT 0,
    [isaudit] int NULL DEFAULT 0,
    [errnum] int NULL DEFAULT 0,
    [blackNum] int NULL DEFAULT 0,
    [ltnum] int NULL DEFAULT 0,
    [ydnum] int NULL DEFAULT 0,
    [dxnum] int NULL DEFAULT 0,
    [interfaceID] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [returnsuccess] int NULL DEFAULT 0,
    [returnfail] int NULL DEFAULT 0,
    [noreturn] int NULL DEFAULT 0,
    [readnum] int NULL DEFAULT 0,
    [isrestore] int NULL DEFAULT 0,
    [isP2p] int NULL DEFAULT 0,
    [WeekIndex] int NULL,
    [dealflags] int NULL DEFAULT 0,
    [BMDNum] int NULL DEFAULT 0,
    [isdeal] int NULL DEFAULT 0,
    [DesignIsused] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [readerror] varchar(255) NULL,
    [errormobile] varchar(max) NULL,
    [blackMobile] varchar(max) NULL,
    [ltmobile] varchar(max) NULL,
    [ydmobile] varchar(max) NULL,
    [dxmobile] varchar(max) NULL,
    [klmobile] varchar(max) NULL,
    [absolutepath] varchar(255) NULL,
    [statusfilepath] varchar(255) NULL,
    [errorMsg] varchar(1000) NULL,
    [Extno] varchar(255) NULL,
    [BMDMobile] varchar(max) NULL,
    [DesignMsgId] varchar(1000) NULL,
    [filepath] varchar(128) NULL,
    [fileurl] varchar(128) NULL,
    [starttime] varchar(30) NULL,
    [mobiles] varchar(max) NULL,
    [status] int NULL DEFAULT 0,
    [islocked] int NULL DEFAULT 0,
    [istongji] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_sms_sub_task] (
    [taskid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [taskName] varchar(400) NULL,
    [msgContent] varchar(1000) NULL,
    [msgcount] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [remark] varchar(50) NULL,
    [status] int NULL DEFAULT 0,
    [CurrentIndex] int NULL DEFAULT 0,
    [parenttaskid] int NULL DEFAULT 0,
    [startTime] varchar(30) NULL,
    [errorMsg] varchar(100) NULL,
    [success] int NULL DEFAULT 0,
    [createTime] datetime NULL DEFAULT getdate(),
    [absolutepath] varchar(128) NULL,
    [filepath] varchar(128) NULL,
    [phoneType] int NULL DEFAULT 0,
    [iscall] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0,
    [islocked] int NULL DEFAULT 0,
    [dealflags] int NULL DEFAULT 0,
    [ismakestatus] int NULL DEFAULT 0,
    [mobiles] varchar(max) NULL,
    [ExtNo] varchar(20) NULL
)
GO

CREATE TABLE [tbl_sms_sub_task_log] (
    [taskid] int NOT NULL PRIMARY KEY,
    [interfaceid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [taskName] varchar(400) NULL,
    [msgContent] varchar(1000) NULL,
    [msgcount] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [remark] varchar(50) NULL,
    [status] int NULL DEFAULT 0,
    [CurrentIndex] int NULL DEFAULT 0,
    [parenttaskid] int NULL DEFAULT 0,
    [startTime] varchar(30) NULL,
    [errorMsg] varchar(100) NULL,
    [success] int NULL DEFAULT 0,
    [createTime] datetime NULL DEFAULT getdate(),
    [absolutepath] varchar(128) NULL,
    [filepath] varchar(128) NULL,
    [phoneType] int NULL DEFAULT 0,
    [iscall] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0,
    [islocked] int NULL DEFAULT 0,
    [dealflags] int NULL DEFAULT 0,
    [ismakestatus] int NULL DEFAULT 0,
    [mobiles] varchar(max) NULL,
    [ExtNo] varchar(20) NULL,
    [WeekIndex] int NULL
)
GO

CREATE TABLE [tbl_sms_log] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MID] varchar(64) NULL,
    [WeekIndex] int NULL,
    [Mobile] varchar(30) NULL,
    [TaskID] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [Content] varchar(1000) NULL,
    [Userid] int NULL DEFAULT 0,
    [UpdateTime] datetime NULL,
    [AddTime] datetime NULL DEFAULT getdate(),
    [Status] int NULL DEFAULT 0,
    [SubmitErrorCode] varchar(64) NULL,
    [ReportErrorCode] varchar(64) NULL,
    [mobilearea] varchar(64) NULL,
    [ActualCount] int NULL DEFAULT 0,
    [ExtNo] varchar(32) NULL,
    [AccessCode] varchar(32) NULL,
    [dealStatus] int NULL DEFAULT 0,
    [oldinterface] int NULL DEFAULT 0,
    [isdeal] int NULL DEFAULT 0,
    [dealflags] int NULL DEFAULT 0,
    [receivetime] datetime NULL
)
GO

CREATE TABLE [tbl_mo_log] (
    [LOGID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LOG_ID] int NULL,
    [id] varchar(64) NULL,
    [WeekIndex] int NULL,
    [InterfaceID] int NULL DEFAULT 0,
    [mobile] varchar(30) NULL,
    [userid] int NULL DEFAULT 0,
    [taskid] int NULL DEFAULT 0,
    [mid] varchar(64) NULL,
    [content] varchar(1000) NULL,
    [MtContent] varchar(1000) NULL,
    [AccessCode] varchar(32) NULL,
    [ExtNo] varchar(32) NULL,
    [DeliverTime] datetime NULL,
    [updatetime] datetime NULL,
    [dealStatus] int NULL DEFAULT 0,
    [dealflags] int NULL DEFAULT 0,
    [isdel] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_sms_task_stat] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [Count0] int NULL DEFAULT 0,
    [Count1] int NULL DEFAULT 0,
    [Count2] int NULL DEFAULT 0,
    [Count10] int NULL DEFAULT 0,
    [Count20] int NULL DEFAULT 0,
    [CountTotal] int NULL DEFAULT 0,
    [deductnum] int NULL DEFAULT 0,
    [SubmitTotal] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0,
    [phonenum] int NULL DEFAULT 0,
    [StatTime] datetime NULL,
    [taststattime] varchar(50) NULL
)
GO

CREATE TABLE [tbl_mms_task_stat] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [Count0] int NULL DEFAULT 0,
    [Count1] int NULL DEFAULT 0,
    [Count2] int NULL DEFAULT 0,
    [Count10] int NULL DEFAULT 0,
    [Count20] int NULL DEFAULT 0,
    [CountTotal] int NULL DEFAULT 0,
    [deductnum] int NULL DEFAULT 0,
    [StatTime] datetime NULL
)
GO

CREATE TABLE [tbl_sms_task_damo_stat] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [Count0] int NULL DEFAULT 0,
    [Count1] int NULL DEFAULT 0,
    [Count2] int NULL DEFAULT 0,
    [Count10] int NULL DEFAULT 0,
    [Count20] int NULL DEFAULT 0,
    [CountTotal] int NULL DEFAULT 0,
    [deductnum] int NULL DEFAULT 0,
    [phoneNum] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0,
    [StatTime] datetime NULL
)
GO

CREATE TABLE [tbl_sms_status_temp] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceid] int NULL DEFAULT 0,
    [ErrorCode] varchar(64) NULL,
    [mobile] varchar(30) NULL,
    [userid] int NULL DEFAULT 0,
    [taskid] int NULL DEFAULT 0,
    [ReportTime] datetime NULL,
    [status] int NULL DEFAULT 0,
    [Extno] varchar(32) NULL
)
GO

CREATE TABLE [tbl_mms_statues_temp] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceid] int NULL DEFAULT 0,
    [ErrorCode] varchar(64) NULL,
    [mobile] varchar(30) NULL,
    [userid] int NULL DEFAULT 0,
    [taskid] int NULL DEFAULT 0,
    [ReportTime] datetime NULL,
    [status] int NULL DEFAULT 0,
    [Extno] varchar(32) NULL
)
GO

CREATE TABLE [tbl_sms_call_temp] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interfaceid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [taskid] int NULL DEFAULT 0,
    [isread] int NULL DEFAULT 0,
    [status] int NULL DEFAULT 0,
    [Extno] varchar(255) NULL,
    [mid] varchar(255) NULL,
    [mobile] varchar(255) NULL,
    [content] varchar(max) NULL,
    [updatetime] datetime NULL,
    [addtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_sms_log_repush] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [InterfaceID] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [TaskID] int NULL DEFAULT 0,
    [CreateUserID] int NULL DEFAULT 0,
    [isdeals] int NULL DEFAULT 0,
    [AddTimeSt] varchar(32) NULL,
    [AddTimeEt] varchar(32) NULL,
    [status10] varchar(max) NULL,
    [status20] varchar(max) NULL,
    [status2] varchar(max) NULL,
    [status0] varchar(max) NULL,
    [updatetime] datetime NULL,
    [CreateTime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_mms] (
    [MmsID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MMSSize] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [MmsName] nvarchar(50) NULL,
    [MMFilePath] varchar(200) NULL,
    [MMFileRelativePath] varchar(200) NULL,
    [MmsFrame] int NULL DEFAULT 0,
    [NoFilePath] varchar(255) NULL,
    [NoFileRelativePath] varchar(255) NULL,
    [CreateTime] datetime NULL DEFAULT getdate(),
    [ismms] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_mms_task] (
    [taskid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskName] nvarchar(50) NULL,
    [status] int NULL DEFAULT 0,
    [success] int NULL DEFAULT 0,
    [TotalCount] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [isread] int NULL DEFAULT 0,
    [issend] int NULL DEFAULT 0,
    [MMSSize] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [DeductNum] int NULL DEFAULT 0,
    [Ctnum] int NULL DEFAULT 0,
    [Cunum] int NULL DEFAULT 0,
    [Cmnum] int NULL DEFAULT 0,
    [Errnum] int NULL DEFAULT 0,
    [isaudit] int NULL DEFAULT 0,
    [Remark] varchar(1000) NULL,
    [statusfilepath] varchar(255) NULL,
    [CtMobiles] varchar(max) NULL,
    [DeductMobiles] varchar(max) NULL,
    [ErrMobiles] varchar(max) NULL,
    [Mobiles] varchar(max) NULL,
    [CmMobiles] varchar(max) NULL,
    [CuMobiles] varchar(max) NULL,
    [blackNum] varchar(50) NULL,
    [blackMobile] varchar(max) NULL,
    [NoFilePath] varchar(200) NULL,
    [MMFilePath] varchar(200) NULL,
    [MMFileRelativePath] varchar(200) NULL,
    [NoFileRelativePath] varchar(200) NULL,
    [AtTime] datetime NULL,
    [CreateTime] datetime NULL DEFAULT getdate(),
    [ReturnSuccess] int NULL DEFAULT 0,
    [ReturnFail] int NULL DEFAULT 0,
    [NoReturn] int NULL DEFAULT 0,
    [IsStats] int NULL DEFAULT 0,
    [IsMakeStatus] int NULL DEFAULT 0,
    [WeekIndex] int NULL,
    [isP2p] int NULL DEFAULT 0,
    [Extno] varchar(32) NULL,
    [dealflags] int NULL DEFAULT 0,
    [isdeal] int NULL DEFAULT 0,
    [BMDNum] int NULL DEFAULT 0,
    [BMDMobile] varchar(max) NULL,
    [DesignIsused] int NULL DEFAULT 0,
    [DesignMsgId] varchar(64) NULL,
    [ismms] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_mms_sub_task] (
    [SubTaskID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [taskid] int NULL DEFAULT 0,
    [status] int NULL DEFAULT 0,
    [success] int NULL DEFAULT 0,
    [TotalCount] int NULL DEFAULT 0,
    [interfaceid] int NULL DEFAULT 0,
    [UserId] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [islocked] int NULL DEFAULT 0,
    [MMFilePath] varchar(200) NULL,
    [NoFilePath] varchar(200) NULL,
    [MMFileRelativePath] varchar(200) NULL,
    [NoFileRelativePath] varchar(200) NULL,
    [TaskName] nvarchar(50) NULL,
    [AtTime] datetime NULL,
    [Mobiles] varchar(max) NULL,
    [CurrentIndex] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [dealflags] int NULL DEFAULT 0,
    [Remark] varchar(1000) NULL
)
GO

CREATE TABLE [tbl_mms_log] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MMsID] varchar(100) NULL,
    [WeekIndex] int NULL,
    [Mobile] varchar(30) NULL,
    [TaskID] int NULL DEFAULT 0,
    [TaskName] nvarchar(50) NULL,
    [UserID] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [Status] int NULL DEFAULT 0,
    [SendTime] datetime NULL,
    [DeliverTime] datetime NULL,
    [SubmitErrorCode] varchar(64) NULL,
    [ReportErrorCode] varchar(64) NULL,
    [extno] varchar(32) NULL,
    [mobilearea] varchar(64) NULL,
    [dealStatus] int NULL DEFAULT 0,
    [dealflags] int NULL DEFAULT 0,
    [isdeal] int NULL DEFAULT 0,
    [ActualCount] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_mms_res] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [resurl] varchar(255) NULL,
    [title] varchar(255) NULL,
    [ressize] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [restype] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_vms] (
    [VmsID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [VmsSize] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [IsUse] int NULL DEFAULT 0,
    [VmsName] varchar(255) NULL,
    [FilePath] varchar(255) NULL,
    [FileRelativePath] varchar(255) NULL,
    [CreateTime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_vms_task] (
    [taskid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [isread] int NULL DEFAULT 0,
    [issend] int NULL DEFAULT 0,
    [errnum] int NULL DEFAULT 0,
    [blackNum] int NULL DEFAULT 0,
    [DeductNum] int NULL DEFAULT 0,
    [isaudit] int NULL DEFAULT 0,
    [success] int NULL DEFAULT 0,
    [readerror] varchar(255) NULL,
    [ErrMobiles] varchar(max) NULL,
    [blackMobiles] varchar(max) NULL,
    [DeductMobiles] varchar(max) NULL,
    [status] int NULL DEFAULT 0,
    [TotalCount] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [interfaceid] int NULL DEFAULT 0,
    [SubTaskID] int NULL DEFAULT 0,
    [CurrentIndex] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [IsLocked] int NULL DEFAULT 0,
    [PhoneType] int NULL DEFAULT 0,
    [FilePath] varchar(255) NULL,
    [FileRelativePath] varchar(255) NULL,
    [TaskName] varchar(255) NULL,
    [Remark] varchar(1000) NULL,
    [Mobiles] varchar(max) NULL,
    [DeputyCall] varchar(255) NULL,
    [CallingMobile] varchar(max) NULL,
    [SendTime] datetime NULL,
    [CreateTime] datetime NULL DEFAULT getdate(),
    [VmsSize] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_vms_sub_task] (
    [SubTaskID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [taskid] int NULL DEFAULT 0,
    [status] int NULL DEFAULT 0,
    [TotalCount] int NULL DEFAULT 0,
    [priority] int NULL DEFAULT 0,
    [interfaceid] int NULL DEFAULT 0,
    [CurrentIndex] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [success] int NULL DEFAULT 0,
    [FilePath] varchar(255) NULL,
    [FileRelativePath] varchar(255) NULL,
    [TaskName] varchar(255) NULL,
    [IsLocked] int NULL DEFAULT 0,
    [Remark] varchar(1000) NULL,
    [Mobiles] varchar(max) NULL,
    [DeputyCall] varchar(255) NULL,
    [CallingMobile] varchar(max) NULL,
    [SendTime] datetime NULL,
    [CreateTime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_vms_log] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [WeekIndex] int NULL,
    [Userid] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [TaskName] varchar(400) NULL,
    [Mobile] varchar(30) NULL,
    [CallingMobile] varchar(30) NULL,
    [TaskID] int NULL DEFAULT 0,
    [Status] int NULL DEFAULT 0,
    [StartTime] datetime NULL,
    [EndTime] datetime NULL,
    [Calltime] int NULL DEFAULT 0,
    [FeeTime] int NULL DEFAULT 0,
    [Deductflag] int NULL DEFAULT 0,
    [SubmitTime] datetime NULL,
    [SubmitErrorCode] varchar(64) NULL,
    [ReportTime] datetime NULL,
    [ReportErrorCode] varchar(64) NULL
)
GO

CREATE TABLE [tbl_vms_task_stat] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NULL DEFAULT 0,
    [InterfaceID] int NULL DEFAULT 0,
    [TaskID] int NULL DEFAULT 0,
    [CallTime] int NULL DEFAULT 0,
    [FeeTime] int NULL DEFAULT 0,
    [Success] int NULL DEFAULT 0,
    [Fails] int NULL DEFAULT 0,
    [Totalcount] int NULL DEFAULT 0,
    [Deductcount] int NULL DEFAULT 0,
    [Deducttime] int NULL DEFAULT 0,
    [CallingMobile] varchar(max) NULL,
    [StatTime] datetime NULL
)
GO

CREATE TABLE [tbl_vms_callingmobile] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [status] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [interfaceid] int NULL DEFAULT 0,
    [CallingMobile] varchar(50) NULL,
    [CreateTime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_black] (
    [mobile] varchar(max) NULL,
    [userid] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_black_user] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [mobile] varchar(max) NULL,
    [UpdateTime] datetime NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_blackphone] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [mobile] varchar(50) NULL
)
GO

CREATE TABLE [tbl_blackword] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [isalls] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [blackkeyword] varchar(1000) NULL,
    [addtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_largeBlack] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PHONE] varchar(20) NULL,
    [CREATETIME] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_largeWhite] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PHONE] varchar(20) NULL,
    [CREATETIME] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_white] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [mobile] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_white_content] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [ForceInterfaceYD] int NULL DEFAULT 0,
    [ForceInterfaceLT] int NULL DEFAULT 0,
    [ForceInterfaceDX] int NULL DEFAULT 0,
    [WhiteContent] varchar(1000) NULL,
    [UpdateTime] datetime NULL
)
GO

CREATE TABLE [tbl_agents] (
    [clientid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [groupid] int NULL DEFAULT 0,
    [isdelete] int NULL DEFAULT 0,
    [agentsmscretes] int NULL DEFAULT 0,
    [mobile] varchar(30) NULL,
    [clientname] varchar(30) NULL,
    [qq] varchar(50) NULL,
    [birthday] varchar(50) NULL,
    [post] varchar(50) NULL,
    [compaymobile] varchar(50) NULL,
    [call] varchar(50) NULL,
    [company] varchar(80) NULL,
    [address] varchar(200) NULL,
    [email] varchar(60) NULL,
    [remark] varchar(400) NULL,
    [AgentUserInfo] varchar(400) NULL,
    [AgentDicPath] varchar(400) NULL,
    [AgentDicCLIENTSITEPath] varchar(400) NULL,
    [AgentDicDBPath] varchar(400) NULL,
    [AgentDicNSPath] varchar(400) NULL,
    [AgentDicSITEPath] varchar(400) NULL,
    [AgentDicSORTPath] varchar(400) NULL,
    [dbName] varchar(400) NULL,
    [dbAccount] varchar(400) NULL,
    [dbPassword] varchar(400) NULL,
    [dbServer] varchar(400) NULL,
    [taskDidPath] varchar(400) NULL,
    [birthdaytime] datetime NULL,
    [clientip] varchar(64) NULL,
    [clientaccount] varchar(128) NULL,
    [clientpwd] varchar(128) NULL,
    [agentsmsname] varchar(128) NULL,
    [agentsmsctrl] varchar(128) NULL,
    [agentsmsclient] varchar(128) NULL,
    [agentsmsdbver] varchar(128) NULL,
    [agentsmsdbserv] varchar(128) NULL,
    [agentsmsdbname] varchar(128) NULL,
    [agentsmsdbpass] varchar(128) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_group] (
    [groupid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [groupname] varchar(255) NULL,
    [userid] int NULL DEFAULT 0,
    [groupgreet] varchar(255) NULL,
    [codees] varchar(255) NULL,
    [parentscodees] varchar(255) NULL,
    [levels] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_client] (
    [clientid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [clientname] varchar(30) NULL,
    [mobile] varchar(30) NULL,
    [userid] int NULL DEFAULT 0,
    [groupid] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [qq] varchar(50) NULL,
    [company] varchar(80) NULL,
    [birthday] varchar(50) NULL,
    [birthdaytime] datetime NULL,
    [address] varchar(200) NULL,
    [email] varchar(60) NULL,
    [post] varchar(50) NULL,
    [compaymobile] varchar(50) NULL,
    [remark] varchar(400) NULL,
    [call] varchar(400) NULL,
    [identitysno] varchar(512) NULL,
    [usertypes] varchar(512) NULL,
    [userloadsname] varchar(512) NULL,
    [userloadsno] varchar(512) NULL,
    [usercommunity] varchar(512) NULL,
    [userbuildings] varchar(512) NULL,
    [userunits] varchar(512) NULL,
    [userhousenos] varchar(512) NULL,
    [usermachinenos] varchar(512) NULL,
    [gongnuanstatus] varchar(512) NULL
)
GO

CREATE TABLE [tbl_groupstreet] (
    [groupid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [groupname] varchar(50) NULL,
    [userid] int NULL DEFAULT 0,
    [levels] int NULL DEFAULT 0,
    [parentscodees] int NULL DEFAULT 0,
    [codees] int NULL DEFAULT 0,
    [groupgreet] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_clientstreet] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [groupid] int NULL DEFAULT 0,
    [familyid] varchar(512) NULL,
    [familyaddr] varchar(512) NULL,
    [familycalls] varchar(512) NULL,
    [familylives] varchar(512) NULL,
    [familymoney] varchar(512) NULL,
    [familyspecial] varchar(512) NULL,
    [familycitizens] varchar(512) NULL,
    [familychildbearing] varchar(512) NULL,
    [familyalone] varchar(512) NULL,
    [familyfront] varchar(512) NULL,
    [familyhostname] varchar(512) NULL,
    [familyhostnos] varchar(512) NULL,
    [familymobiles] varchar(512) NULL,
    [familynames] varchar(512) NULL,
    [familyanothernames] varchar(512) NULL,
    [familysexs] varchar(512) NULL,
    [familyhousehold] varchar(512) NULL,
    [familycardnos] varchar(512) NULL,
    [familymobiles1] varchar(512) NULL,
    [familymobiles2] varchar(512) NULL,
    [familypolitics] varchar(512) NULL,
    [familyretire] varchar(512) NULL,
    [familyhealth] varchar(512) NULL,
    [familyemployment] varchar(512) NULL,
    [familycontacts] varchar(512) NULL,
    [familyremark1] varchar(512) NULL,
    [familyremark2] varchar(512) NULL,
    [familyremark3] varchar(512) NULL,
    [familyremark4] varchar(512) NULL,
    [familyremark5] varchar(512) NULL,
    [familyremark6] varchar(512) NULL,
    [familyremark7] varchar(512) NULL,
    [familyremark8] varchar(512) NULL,
    [qq] varchar(512) NULL,
    [birthday] varchar(512) NULL,
    [email] varchar(512) NULL,
    [post] varchar(512) NULL,
    [remark] varchar(512) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_member_group] (
    [groupid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [parentscodees] int NULL DEFAULT 0,
    [levels] int NULL DEFAULT 0,
    [codees] int NULL DEFAULT 0,
    [groupname] varchar(50) NULL,
    [groupgreet] varchar(1024) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_member_client] (
    [clientid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [mobile] varchar(20) NULL,
    [groupid] int NULL DEFAULT 0,
    [clientname] varchar(30) NULL,
    [qq] varchar(50) NULL,
    [birthday] varchar(50) NULL,
    [post] varchar(50) NULL,
    [compaymobile] varchar(50) NULL,
    [company] varchar(80) NULL,
    [address] varchar(200) NULL,
    [email] varchar(60) NULL,
    [remark] varchar(400) NULL,
    [call] varchar(400) NULL,
    [birthdaytime] datetime NULL,
    [identitysno] varchar(512) NULL,
    [usertypes] varchar(512) NULL,
    [userloadsname] varchar(512) NULL,
    [userloadsno] varchar(512) NULL,
    [usercommunity] varchar(512) NULL,
    [userbuildings] varchar(512) NULL,
    [userunits] varchar(512) NULL,
    [userhousenos] varchar(512) NULL,
    [usermachinenos] varchar(512) NULL,
    [gongnuanstatus] varchar(512) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_news] (
    [newid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [issees] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [optuserid] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [title] varchar(255) NULL,
    [content] varchar(max) NULL
)
GO

CREATE TABLE [tbl_news_relation] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [newid] int NULL DEFAULT 0,
    [optuserid] int NULL DEFAULT 0,
    [isact] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_news_tips] (
    [newid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [issees] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [optuserid] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [title] varchar(255) NULL,
    [content] varchar(max) NULL
)
GO

CREATE TABLE [tbl_send] (
    [teleid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [taskid] int NULL DEFAULT 0,
    [status] int NULL DEFAULT 0,
    [telephone] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_sms] (
    [smsid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [isrecommend] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [smstype] varchar(255) NULL,
    [subsmstype] varchar(255) NULL,
    [sms] varchar(255) NULL
)
GO

CREATE TABLE [tbl_sms_type] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [smstype] varchar(100) NULL,
    [smsptype] varchar(100) NULL,
    [smslevel] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_draft] (
    [draftid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [islong] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [content] varchar(max) NULL
)
GO

CREATE TABLE [tbl_cyc] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [starttime] datetime NULL,
    [endtime] datetime NULL,
    [createtime] datetime NULL DEFAULT getdate(),
    [userid] int NULL DEFAULT 0,
    [cyctype] varchar(255) NULL,
    [sendtime] varchar(50) NULL,
    [content] varchar(max) NULL,
    [mobile] varchar(255) NULL
)
GO

CREATE TABLE [tbl_guestbook] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [addtime] datetime NULL DEFAULT getdate(),
    [userid] int NULL DEFAULT 0,
    [answer] varchar(255) NULL,
    [problem] varchar(255) NULL,
    [realname] varchar(60) NULL
)
GO

CREATE TABLE [tbl_fileresource] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [filename] varchar(255) NULL,
    [phones] varchar(255) NULL
)
GO

CREATE TABLE [tbl_repeatmobiles] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [phonenumber] int NULL DEFAULT 0,
    [sums] int NULL DEFAULT 0,
    [Count] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [mobiles] varchar(max) NULL,
    [StatTime] datetime NULL
)
GO

CREATE TABLE [tbl_payalipay_config] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [isused] int NULL DEFAULT 0,
    [payname] varchar(255) NULL,
    [paydesc] varchar(1000) NULL,
    [partner] varchar(255) NULL,
    [keys] varchar(255) NULL,
    [inputcharset] varchar(255) NULL,
    [signtype] varchar(255) NULL,
    [paymenttype] varchar(255) NULL,
    [notifyurl] varchar(255) NULL,
    [returnurl] varchar(255) NULL,
    [selleremail] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_payalipay_logs] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [partner] varchar(255) NULL,
    [keys] varchar(255) NULL,
    [inputcharset] varchar(255) NULL,
    [signtype] varchar(255) NULL,
    [paymenttype] varchar(255) NULL,
    [notifyurl] varchar(255) NULL,
    [returnurl] varchar(255) NULL,
    [selleremail] varchar(255) NULL,
    [outtradeno] varchar(255) NULL,
    [subject] varchar(255) NULL,
    [totalfee] varchar(255) NULL,
    [body] varchar(255) NULL,
    [showurl] varchar(255) NULL,
    [antiphishingkey] varchar(255) NULL,
    [exterinvokeip] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate(),
    [paystatus] int NULL DEFAULT 0,
    [updatetime] datetime NULL,
    [submitmsg] varchar(1000) NULL,
    [reportmsg] varchar(1000) NULL,
    [userid] int NULL DEFAULT 0,
    [pid] int NULL DEFAULT 0,
    [point] int NULL DEFAULT 0,
    [package] varchar(255) NULL,
    [packagetype] int NULL DEFAULT 0,
    [money] varchar(255) NULL,
    [ismms] int NULL DEFAULT 0,
    [services] varchar(255) NULL,
    [alipayips] varchar(255) NULL,
    [tradeno] varchar(255) NULL,
    [tradestatus] varchar(255) NULL,
    [signs] varchar(255) NULL,
    [notifyid] varchar(255) NULL,
    [extparams] varchar(255) NULL,
    [buyeremail] varchar(100) NULL,
    [buyerid] varchar(100) NULL,
    [exterface] varchar(100) NULL,
    [issuccess] varchar(10) NULL,
    [notifytime] varchar(50) NULL,
    [notifytype] varchar(50) NULL,
    [sellerid] varchar(100) NULL
)
GO

CREATE TABLE [tbl_sms_users] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [createtime] datetime NULL DEFAULT getdate(),
    [clientip] varchar(255) NULL,
    [Url] varchar(255) NULL,
    [AdminUrl] varchar(255) NULL,
    [userid] varchar(255) NULL,
    [account] varchar(255) NULL,
    [password] varchar(255) NULL,
    [Path] varchar(255) NULL,
    [MachineID] varchar(255) NULL,
    [CopyID] varchar(255) NULL,
    [Validation] varchar(255) NULL,
    [OpenFlag] varchar(255) NULL,
    [WindowsUser] varchar(255) NULL,
    [WindowsGroup] varchar(255) NULL,
    [WindowsPassword] varchar(255) NULL,
    [SendType] varchar(255) NULL
)
GO

CREATE TABLE [tbl_config_inits] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [taskid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [isdeals] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [updatetime] datetime NULL,
    [status10] varchar(max) NULL,
    [status20] varchar(max) NULL,
    [status2] varchar(max) NULL,
    [status0] varchar(max) NULL,
    [clienturl] varchar(255) NULL,
    [siteurl] varchar(255) NULL,
    [localip] varchar(255) NULL
)
GO

CREATE TABLE [tbl_demo] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [taskid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [isdeals] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [updatetime] datetime NULL,
    [status10] varchar(max) NULL,
    [status20] varchar(max) NULL,
    [status2] varchar(max) NULL,
    [status0] varchar(max) NULL
)
GO

CREATE TABLE [tbl_exconfig_params] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ctype] int NULL DEFAULT 0,
    [ydmobile] varchar(max) NULL,
    [ltmobile] varchar(max) NULL,
    [dxmobile] varchar(max) NULL,
    [dxltmobile] varchar(max) NULL,
    [mobiles] varchar(max) NULL,
    [telephones] varchar(max) NULL,
    [userid] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_config_segsorts] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [forceInterfaceYD] int NULL DEFAULT 0,
    [forceInterfaceLT] int NULL DEFAULT 0,
    [forceInterfaceDX] int NULL DEFAULT 0,
    [createuserid] int NULL DEFAULT 0,
    [whiteContent] varchar(1000) NULL,
    [UpdateTime] datetime NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_config_report_vms] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [updatetime] datetime NULL,
    [StopIsUsed] int NULL DEFAULT 0,
    [Stopdealsttime] int NULL DEFAULT 0,
    [Stopdealettime] int NULL DEFAULT 0,
    [Stopreportstarttime] varchar(50) NULL,
    [Stopreportendestime] varchar(50) NULL,
    [StopDelivered] int NULL DEFAULT 0,
    [StopUNDelivered] int NULL DEFAULT 0,
    [StopSUDelivered] int NULL DEFAULT 0,
    [StopNOStatus] int NULL DEFAULT 0,
    [StopDeliveredStr] varchar(1000) NULL,
    [StopSUDeliveredStr] varchar(1000) NULL,
    [StopUNDeliveredStr] varchar(1000) NULL,
    [StopRandomStart] int NULL DEFAULT 0,
    [StopRandomBig] int NULL DEFAULT 0,
    [StopTaskNum] int NULL DEFAULT 0,
    [StopUserID] varchar(255) NULL,
    [StopTaskID] varchar(255) NULL,
    [StopInterfaceID] varchar(255) NULL,
    [StopMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Stopsubmitfailed] int NULL DEFAULT 0,
    [Stopreportsuccess] int NULL DEFAULT 0,
    [Stopreportfailed] int NULL DEFAULT 0,
    [StopTimeType] int NULL DEFAULT 0,
    [StopTimeBones] int NULL DEFAULT 0,
    [StopFlags] int NULL DEFAULT 0,
    [StopIsBlackUsed] int NULL DEFAULT 0,
    [StopIsBlackSegUsed] int NULL DEFAULT 0,
    [StopDeliveredStrYD] varchar(1000) NULL,
    [StopDeliveredStrLT] varchar(1000) NULL,
    [StopDeliveredStrDX] varchar(1000) NULL,
    [StopUNDeliveredStrYD] varchar(1000) NULL,
    [StopUNDeliveredStrLT] varchar(1000) NULL,
    [StopUNDeliveredStrDX] varchar(1000) NULL,
    [StopSUDeliveredStrYD] varchar(1000) NULL,
    [StopSUDeliveredStrLT] varchar(1000) NULL,
    [StopSUDeliveredStrDX] varchar(1000) NULL,
    [FinishIsUsed] int NULL DEFAULT 0,
    [Finishdealsttime] int NULL DEFAULT 0,
    [Finishdealettime] int NULL DEFAULT 0,
    [Finishreportstarttime] varchar(50) NULL,
    [Finishreportendestime] varchar(50) NULL,
    [FinishDelivered] int NULL DEFAULT 0,
    [FinishUNDelivered] int NULL DEFAULT 0,
    [FinishSUDelivered] int NULL DEFAULT 0,
    [FinishNOStatus] int NULL DEFAULT 0,
    [FinishDeliveredStr] varchar(1000) NULL,
    [FinishSUDeliveredStr] varchar(1000) NULL,
    [FinishUNDeliveredStr] varchar(1000) NULL,
    [FinishRandomStart] int NULL DEFAULT 0,
    [FinishRandomBig] int NULL DEFAULT 0,
    [FinishTaskNum] int NULL DEFAULT 0,
    [FinishUserID] varchar(255) NULL,
    [FinishTaskID] varchar(255) NULL,
    [FinishInterfaceID] varchar(255) NULL,
    [FinishMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Finishsubmitfailed] int NULL DEFAULT 0,
    [Finishreportsuccess] int NULL DEFAULT 0,
    [Finishreportfailed] int NULL DEFAULT 0,
    [FinishTimeType] int NULL DEFAULT 0,
    [FinishTimeBones] int NULL DEFAULT 0,
    [FinishFlags] int NULL DEFAULT 0,
    [FinishIsBlackUsed] int NULL DEFAULT 0,
    [FinishIsBlackSegUsed] int NULL DEFAULT 0,
    [FinishDeliveredStrYD] varchar(1000) NULL,
    [FinishDeliveredStrLT] varchar(1000) NULL,
    [FinishDeliveredStrDX] varchar(1000) NULL,
    [FinishUNDeliveredStrYD] varchar(1000) NULL,
    [FinishUNDeliveredStrLT] varchar(1000) NULL,
    [FinishUNDeliveredStrDX] varchar(1000) NULL,
    [FinishSUDeliveredStrYD] varchar(1000) NULL,
    [FinishSUDeliveredStrLT] varchar(1000) NULL,
    [FinishSUDeliveredStrDX] varchar(1000) NULL,
    [OthersIsUsed] int NULL DEFAULT 0,
    [Othersdealsttime] int NULL DEFAULT 0,
    [Othersdealettime] int NULL DEFAULT 0,
    [Othersreportstarttime] varchar(50) NULL,
    [Othersreportendestime] varchar(50) NULL,
    [OthersDelivered] int NULL DEFAULT 0,
    [OthersUNDelivered] int NULL DEFAULT 0,
    [OthersSUDelivered] int NULL DEFAULT 0,
    [OthersNOStatus] int NULL DEFAULT 0,
    [OthersDeliveredStr] varchar(1000) NULL,
    [OthersSUDeliveredStr] varchar(1000) NULL,
    [OthersUNDeliveredStr] varchar(1000) NULL,
    [OthersRandomStart] int NULL DEFAULT 0,
    [OthersRandomBig] int NULL DEFAULT 0,
    [OthersTaskNum] int NULL DEFAULT 0,
    [OthersUserID] varchar(255) NULL,
    [OthersTaskID] varchar(255) NULL,
    [OthersInterfaceID] varchar(255) NULL,
    [OthersMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Otherssubmitfailed] int NULL DEFAULT 0,
    [Othersreportsuccess] int NULL DEFAULT 0,
    [Othersreportfailed] int NULL DEFAULT 0,
    [OthersTimeType] int NULL DEFAULT 0,
    [OthersTimeBones] int NULL DEFAULT 0,
    [OthersFlags] int NULL DEFAULT 0,
    [OthersIsBlackUsed] int NULL DEFAULT 0,
    [OthersIsBlackSegUsed] int NULL DEFAULT 0,
    [OthersDeliveredStrYD] varchar(1000) NULL,
    [OthersDeliveredStrLT] varchar(1000) NULL,
    [OthersDeliveredStrDX] varchar(1000) NULL,
    [OthersUNDeliveredStrYD] varchar(1000) NULL,
    [OthersUNDeliveredStrLT] varchar(1000) NULL,
    [OthersUNDeliveredStrDX] varchar(1000) NULL,
    [OthersSUDeliveredStrYD] varchar(1000) NULL,
    [OthersSUDeliveredStrLT] varchar(1000) NULL,
    [OthersSUDeliveredStrDX] varchar(1000) NULL,
    [KoulIsUsed] int NULL DEFAULT 0,
    [Kouldealsttime] int NULL DEFAULT 0,
    [Kouldealettime] int NULL DEFAULT 0,
    [Koulreportstarttime] varchar(50) NULL,
    [Koulreportendestime] varchar(50) NULL,
    [KoulDelivered] int NULL DEFAULT 0,
    [KoulUNDelivered] int NULL DEFAULT 0,
    [KoulSUDelivered] int NULL DEFAULT 0,
    [KoulNOStatus] int NULL DEFAULT 0,
    [KoulDeliveredStr] varchar(1000) NULL,
    [KoulSUDeliveredStr] varchar(1000) NULL,
    [KoulUNDeliveredStr] varchar(1000) NULL,
    [KoulRandomStart] int NULL DEFAULT 0,
    [KoulRandomBig] int NULL DEFAULT 0,
    [KoulTaskNum] int NULL DEFAULT 0,
    [KoulUserID] varchar(255) NULL,
    [KoulTaskID] varchar(255) NULL,
    [KoulInterfaceID] varchar(255) NULL,
    [KoulMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Koulsubmitfailed] int NULL DEFAULT 0,
    [Koulreportsuccess] int NULL DEFAULT 0,
    [Koulreportfailed] int NULL DEFAULT 0,
    [KoulTimeType] int NULL DEFAULT 0,
    [KoulTimeBones] int NULL DEFAULT 0,
    [KoulFlags] int NULL DEFAULT 0,
    [KoulIsBlackUsed] int NULL DEFAULT 0,
    [KoulIsBlackSegUsed] int NULL DEFAULT 0,
    [KoulDeliveredStrYD] varchar(1000) NULL,
    [KoulDeliveredStrLT] varchar(1000) NULL,
    [KoulDeliveredStrDX] varchar(1000) NULL,
    [KoulUNDeliveredStrYD] varchar(1000) NULL,
    [KoulUNDeliveredStrLT] varchar(1000) NULL,
    [KoulUNDeliveredStrDX] varchar(1000) NULL,
    [KoulSUDeliveredStrYD] varchar(1000) NULL,
    [KoulSUDeliveredStrLT] varchar(1000) NULL,
    [KoulSUDeliveredStrDX] varchar(1000) NULL,
    [StopMinNums] int NULL DEFAULT 0,
    [FinishMinNums] int NULL DEFAULT 0,
    [KoulMinNums] int NULL DEFAULT 0,
    [OthersMinNums] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_config_report] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StopIsUsed] int NULL DEFAULT 0,
    [Stopdealsttime] int NULL DEFAULT 0,
    [Stopdealettime] int NULL DEFAULT 0,
    [Stopreportstarttime] varchar(50) NULL,
    [Stopreportendestime] varchar(50) NULL,
    [StopDelivered] int NULL DEFAULT 0,
    [StopUNDelivered] int NULL DEFAULT 0,
    [StopSUDelivered] int NULL DEFAULT 0,
    [StopNOStatus] int NULL DEFAULT 0,
    [StopDeliveredStr] varchar(1000) NULL,
    [StopSUDeliveredStr] varchar(1000) NULL,
    [StopUNDeliveredStr] varchar(1000) NULL,
    [StopRandomStart] int NULL DEFAULT 0,
    [StopRandomBig] int NULL DEFAULT 0,
    [StopTaskNum] int NULL DEFAULT 0,
    [StopUserID] varchar(255) NULL,
    [StopTaskID] varchar(255) NULL,
    [StopInterfaceID] varchar(255) NULL,
    [StopMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Stopsubmitfailed] int NULL DEFAULT 0,
    [Stopreportsuccess] int NULL DEFAULT 0,
    [Stopreportfailed] int NULL DEFAULT 0,
    [StopTimeType] int NULL DEFAULT 0,
    [StopTimeBones] int NULL DEFAULT 0,
    [StopFlags] int NULL DEFAULT 0,
    [StopIsBlackUsed] int NULL DEFAULT 0,
    [StopIsBlackSegUsed] int NULL DEFAULT 0,
    [StopDeliveredStrYD] varchar(1000) NULL,
    [StopDeliveredStrLT] varchar(1000) NULL,
    [StopDeliveredStrDX] varchar(1000) NULL,
    [StopUNDeliveredStrYD] varchar(1000) NULL,
    [StopUNDeliveredStrLT] varchar(1000) NULL,
    [StopUNDeliveredStrDX] varchar(1000) NULL,
    [StopSUDeliveredStrYD] varchar(1000) NULL,
    [StopSUDeliveredStrLT] varchar(1000) NULL,
    [StopSUDeliveredStrDX] varchar(1000) NULL,
    [FinishIsUsed] int NULL DEFAULT 0,
    [Finishdealsttime] int NULL DEFAULT 0,
    [Finishdealettime] int NULL DEFAULT 0,
    [Finishreportstarttime] varchar(50) NULL,
    [Finishreportendestime] varchar(50) NULL,
    [FinishDelivered] int NULL DEFAULT 0,
    [FinishUNDelivered] int NULL DEFAULT 0,
    [FinishSUDelivered] int NULL DEFAULT 0,
    [FinishNOStatus] int NULL DEFAULT 0,
    [FinishDeliveredStr] varchar(1000) NULL,
    [FinishSUDeliveredStr] varchar(1000) NULL,
    [FinishUNDeliveredStr] varchar(1000) NULL,
    [FinishRandomStart] int NULL DEFAULT 0,
    [FinishRandomBig] int NULL DEFAULT 0,
    [FinishTaskNum] int NULL DEFAULT 0,
    [FinishUserID] varchar(255) NULL,
    [FinishTaskID] varchar(255) NULL,
    [FinishInterfaceID] varchar(255) NULL,
    [FinishMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Finishsubmitfailed] int NULL DEFAULT 0,
    [Finishreportsuccess] int NULL DEFAULT 0,
    [Finishreportfailed] int NULL DEFAULT 0,
    [FinishTimeType] int NULL DEFAULT 0,
    [FinishTimeBones] int NULL DEFAULT 0,
    [FinishFlags] int NULL DEFAULT 0,
    [FinishIsBlackUsed] int NULL DEFAULT 0,
    [FinishIsBlackSegUsed] int NULL DEFAULT 0,
    [FinishDeliveredStrYD] varchar(1000) NULL,
    [FinishDeliveredStrLT] varchar(1000) NULL,
    [FinishDeliveredStrDX] varchar(1000) NULL,
    [FinishUNDeliveredStrYD] varchar(1000) NULL,
    [FinishUNDeliveredStrLT] varchar(1000) NULL,
    [FinishUNDeliveredStrDX] varchar(1000) NULL,
    [FinishSUDeliveredStrYD] varchar(1000) NULL,
    [FinishSUDeliveredStrLT] varchar(1000) NULL,
    [FinishSUDeliveredStrDX] varchar(1000) NULL,
    [OthersIsUsed] int NULL DEFAULT 0,
    [Othersdealsttime] int NULL DEFAULT 0,
    [Othersdealettime] int NULL DEFAULT 0,
    [Othersreportstarttime] varchar(50) NULL,
    [Othersreportendestime] varchar(50) NULL,
    [OthersDelivered] int NULL DEFAULT 0,
    [OthersUNDelivered] int NULL DEFAULT 0,
    [OthersSUDelivered] int NULL DEFAULT 0,
    [OthersNOStatus] int NULL DEFAULT 0,
    [OthersDeliveredStr] varchar(1000) NULL,
    [OthersSUDeliveredStr] varchar(1000) NULL,
    [OthersUNDeliveredStr] varchar(1000) NULL,
    [OthersRandomStart] int NULL DEFAULT 0,
    [OthersRandomBig] int NULL DEFAULT 0,
    [OthersTaskNum] int NULL DEFAULT 0,
    [OthersUserID] varchar(255) NULL,
    [OthersTaskID] varchar(255) NULL,
    [OthersInterfaceID] varchar(255) NULL,
    [OthersMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Otherssubmitfailed] int NULL DEFAULT 0,
    [Othersreportsuccess] int NULL DEFAULT 0,
    [Othersreportfailed] int NULL DEFAULT 0,
    [OthersTimeType] int NULL DEFAULT 0,
    [OthersTimeBones] int NULL DEFAULT 0,
    [OthersFlags] int NULL DEFAULT 0,
    [OthersIsBlackUsed] int NULL DEFAULT 0,
    [OthersIsBlackSegUsed] int NULL DEFAULT 0,
    [OthersDeliveredStrYD] varchar(1000) NULL,
    [OthersDeliveredStrLT] varchar(1000) NULL,
    [OthersDeliveredStrDX] varchar(1000) NULL,
    [OthersUNDeliveredStrYD] varchar(1000) NULL,
    [OthersUNDeliveredStrLT] varchar(1000) NULL,
    [OthersUNDeliveredStrDX] varchar(1000) NULL,
    [OthersSUDeliveredStrYD] varchar(1000) NULL,
    [OthersSUDeliveredStrLT] varchar(1000) NULL,
    [OthersSUDeliveredStrDX] varchar(1000) NULL,
    [KoulIsUsed] int NULL DEFAULT 0,
    [Kouldealsttime] int NULL DEFAULT 0,
    [Kouldealettime] int NULL DEFAULT 0,
    [Koulreportstarttime] varchar(50) NULL,
    [Koulreportendestime] varchar(50) NULL,
    [KoulDelivered] int NULL DEFAULT 0,
    [KoulUNDelivered] int NULL DEFAULT 0,
    [KoulSUDelivered] int NULL DEFAULT 0,
    [KoulNOStatus] int NULL DEFAULT 0,
    [KoulDeliveredStr] varchar(1000) NULL,
    [KoulSUDeliveredStr] varchar(1000) NULL,
    [KoulUNDeliveredStr] varchar(1000) NULL,
    [KoulRandomStart] int NULL DEFAULT 0,
    [KoulRandomBig] int NULL DEFAULT 0,
    [KoulTaskNum] int NULL DEFAULT 0,
    [KoulUserID] varchar(255) NULL,
    [KoulTaskID] varchar(255) NULL,
    [KoulInterfaceID] varchar(255) NULL,
    [KoulMobileRepeatSleepTime] int NULL DEFAULT 0,
    [Koulsubmitfailed] int NULL DEFAULT 0,
    [Koulreportsuccess] int NULL DEFAULT 0,
    [Koulreportfailed] int NULL DEFAULT 0,
    [KoulTimeType] int NULL DEFAULT 0,
    [KoulTimeBones] int NULL DEFAULT 0,
    [KoulFlags] int NULL DEFAULT 0,
    [KoulIsBlackUsed] int NULL DEFAULT 0,
    [KoulIsBlackSegUsed] int NULL DEFAULT 0,
    [KoulDeliveredStrYD] varchar(1000) NULL,
    [KoulDeliveredStrLT] varchar(1000) NULL,
    [KoulDeliveredStrDX] varchar(1000) NULL,
    [KoulUNDeliveredStrYD] varchar(1000) NULL,
    [KoulUNDeliveredStrLT] varchar(1000) NULL,
    [KoulUNDeliveredStrDX] varchar(1000) NULL,
    [KoulSUDeliveredStrYD] varchar(1000) NULL,
    [KoulSUDeliveredStrLT] varchar(1000) NULL,
    [KoulSUDeliveredStrDX] varchar(1000) NULL,
    [StopMinNums] int NULL DEFAULT 0,
    [FinishMinNums] int NULL DEFAULT 0,
    [KoulMinNums] int NULL DEFAULT 0,
    [OthersMinNums] int NULL DEFAULT 0,
    [updatetime] datetime NULL,
    [userid] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_ex_smstaskdeals] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [tasktype] int NULL DEFAULT 0,
    [dealflags] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [taskid] varchar(255) NULL,
    [descs] varchar(1000) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scschoolinfos] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [stschools] varchar(255) NULL,
    [stsigntime] varchar(50) NULL,
    [scname] varchar(255) NULL,
    [scnos] varchar(255) NULL,
    [scdesc] varchar(1000) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scsttechatuseds] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [sttype] varchar(1024) NULL,
    [stname] varchar(1024) NULL,
    [styears] varchar(1024) NULL,
    [stnos] varchar(1024) NULL,
    [stteacher] varchar(1024) NULL,
    [stchats] varchar(1024) NULL,
    [stallmoneys] varchar(1024) NULL,
    [stunits] varchar(1024) NULL,
    [stclass] varchar(1024) NULL,
    [stremains] varchar(1024) NULL,
    [stusedclass] varchar(1024) NULL,
    [stleftclass] varchar(1024) NULL,
    [stsendclass] varchar(1024) NULL,
    [stleftmoneys] varchar(1024) NULL,
    [stallusedclass] varchar(1024) NULL,
    [stterates] varchar(1024) NULL,
    [sttemoneys] varchar(1024) NULL,
    [stchatsrates] varchar(1024) NULL,
    [stchatsmoneys] varchar(1024) NULL,
    [stschools] varchar(1024) NULL,
    [stsigntime] varchar(1024) NULL,
    [descs] varchar(1024) NULL,
    [islast] varchar(255) NULL,
    [stallusedmoneys] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scstudentinfos] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [stname] varchar(1024) NULL,
    [styears] varchar(1024) NULL,
    [stnos] varchar(1024) NULL,
    [stremains] varchar(1024) NULL,
    [descs] varchar(1024) NULL,
    [stschools] varchar(255) NULL,
    [stsigntime] varchar(50) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scstudentsign] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [sttype] varchar(255) NULL,
    [stname] varchar(255) NULL,
    [styears] varchar(255) NULL,
    [stnos] varchar(255) NULL,
    [stteacher] varchar(255) NULL,
    [stchats] varchar(255) NULL,
    [stallmoneys] varchar(255) NULL,
    [stunits] varchar(255) NULL,
    [stclass] varchar(255) NULL,
    [stremains] varchar(1000) NULL,
    [streclass] varchar(1000) NULL,
    [stschools] varchar(255) NULL,
    [descs] varchar(1000) NULL,
    [stsigntime] varchar(50) NULL,
    [stnremains] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scsubjectclass] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [stname] varchar(1024) NULL,
    [styears] varchar(1024) NULL,
    [stsubject] varchar(1024) NULL,
    [stteacher] varchar(1024) NULL,
    [stweeks] varchar(1024) NULL,
    [stdays] varchar(1024) NULL,
    [stdaystime] varchar(1024) NULL,
    [stdayslong] varchar(1024) NULL,
    [stheadmaster] varchar(1024) NULL,
    [descs] varchar(1024) NULL,
    [stnos] varchar(1024) NULL,
    [stnremains] varchar(1024) NULL,
    [stschools] varchar(1024) NULL,
    [stsigntime] varchar(1024) NULL,
    [endtime] varchar(50) NULL,
    [starttime] varchar(50) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scsubjectinfos] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [stschools] varchar(255) NULL,
    [stsigntime] varchar(50) NULL,
    [stsubjno] varchar(255) NULL,
    [stsubject] varchar(255) NULL,
    [descs] varchar(1000) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scteacherinfos] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [stsigntime] varchar(50) NULL,
    [tename] varchar(255) NULL,
    [tenos] varchar(255) NULL,
    [tesubjects] varchar(255) NULL,
    [stschools] varchar(255) NULL,
    [descs] varchar(1000) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scusmanageinfos] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [stschools] varchar(255) NULL,
    [stsigntime] varchar(50) NULL,
    [usnos] varchar(255) NULL,
    [usname] varchar(255) NULL,
    [descs] varchar(1000) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_ex_scsttechatrates] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY
)
GO

CREATE TABLE [tbl_zmobiledata_group] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [zgname] varchar(255) NULL,
    [zgdocs] varchar(255) NULL,
    [createtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_zmobiledata_relation] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [downmark] varchar(255) NULL,
    [userid] int NULL DEFAULT 0,
    [groupid] int NULL DEFAULT 0,
    [isuse] int NULL DEFAULT 0
)
GO

CREATE TABLE [ml_fieldmapping] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] varchar(255) NULL,
    [CNName] varchar(255) NULL,
    [IsEnable] bit NULL
)
GO

CREATE TABLE [ml_numbercity] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ParentId] int NULL DEFAULT 0,
    [Name] varchar(255) NULL
)
GO

CREATE TABLE [ml_numberdepository] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [city] int NULL DEFAULT 0,
    [area] int NULL DEFAULT 0,
    [park] int NULL DEFAULT 0,
    [amount] int NULL DEFAULT 0,
    [isp] int NULL DEFAULT 0,
    [sex] int NULL DEFAULT 0,
    [age] int NULL DEFAULT 0,
    [address] varchar(255) NULL,
    [prefix] varchar(255) NULL,
    [Postfix] varchar(255) NULL,
    [Ext1] varchar(255) NULL,
    [Ext2] varchar(255) NULL,
    [Ext3] varchar(255) NULL,
    [Ext4] varchar(255) NULL,
    [Ext5] varchar(255) NULL,
    [Ext6] varchar(255) NULL,
    [Ext7] varchar(255) NULL,
    [Ext8] varchar(255) NULL,
    [Ext9] varchar(255) NULL,
    [Ext10] varchar(255) NULL,
    [mobile] varchar(255) NULL
)
GO

CREATE TABLE [tbl_custgroup] (
    [custgroupid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [custgroupname] varchar(100) NULL,
    [custgroupdesc] varchar(500) NULL,
    [userid] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_log] (
    [logid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [ip] varchar(64) NULL,
    [logtype] int NULL DEFAULT 0,
    [content] varchar(1000) NULL,
    [addtime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_zmobiledata] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [zmname] varchar(200) NULL,
    [filepath] varchar(500) NULL,
    [urlpath] varchar(500) NULL,
    [mobile] varchar(max) NULL,
    [userid] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [zmdocs] varchar(1000) NULL,
    [voucher] int NULL DEFAULT 0,
    [pid] int NULL DEFAULT 0,
    [num] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_zuser_voucher] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NULL DEFAULT 0,
    [zmobile_price] int NULL DEFAULT 0,
    [zmobile_point] int NULL DEFAULT 0,
    [zmobile_usedpoint] int NULL DEFAULT 0,
    [zmobile_payinfo] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_mobilearea] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [NumberSegment] varchar(20) NULL,
    [Area] varchar(50) NULL,
    [AreaName] varchar(50) NULL,
    [CardType] varchar(50) NULL
)
GO

CREATE TABLE [ml_numberhistory] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [History] varchar(max) NULL,
    [Userid] int NULL DEFAULT 0,
    [AddDate] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_template] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [moname] varchar(200) NULL,
    [basicname] varchar(200) NULL,
    [templatename] varchar(200) NULL,
    [mtname] varchar(200) NULL,
    [dllpath] varchar(500) NULL,
    [classname] varchar(200) NULL,
    [remark] varchar(1000) NULL
)
GO

CREATE TABLE [tbl_mtmoconfig] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [reportfailed] int NULL DEFAULT 0,
    [reportsuccess] int NULL DEFAULT 0,
    [reportstarttime] varchar(50) NULL,
    [reportendestime] varchar(50) NULL,
    [MobileRepeatSleepTime] int NULL DEFAULT 0,
    [IsUsed] int NULL DEFAULT 0,
    [dealsttime] varchar(50) NULL,
    [dealettime] varchar(50) NULL,
    [Delivered] int NULL DEFAULT 0,
    [UNDelivered] int NULL DEFAULT 0,
    [SUDelivered] int NULL DEFAULT 0,
    [NOStatus] int NULL DEFAULT 0,
    [RandomStart] int NULL DEFAULT 0,
    [RandomBig] int NULL DEFAULT 0,
    [TaskNum] int NULL DEFAULT 0,
    [UserID] varchar(255) NULL,
    [TaskID] varchar(255) NULL,
    [InterfaceID] varchar(255) NULL,
    [DeliveredStr] varchar(1000) NULL,
    [UNDeliveredStr] varchar(1000) NULL,
    [SUDeliveredStr] varchar(1000) NULL,
    [submitfailed] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_sms_task_repeat] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [reportendestime] varchar(50) NULL,
    [Delivered] int NULL DEFAULT 0,
    [UNDelivered] int NULL DEFAULT 0,
    [SUDelivered] int NULL DEFAULT 0,
    [NOStatus] int NULL DEFAULT 0,
    [UserID] varchar(255) NULL,
    [TaskID] int NULL DEFAULT 0,
    [iscuts] int NULL DEFAULT 0,
    [isdeals] int NULL DEFAULT 0,
    [InterfaceID] varchar(255) NULL,
    [DeliveredStr] varchar(1000) NULL,
    [UNDeliveredStr] varchar(1000) NULL,
    [SUDeliveredStr] varchar(1000) NULL,
    [TaskIDArr] varchar(255) NULL,
    [timetypes] int NULL DEFAULT 0,
    [timelongs] int NULL DEFAULT 0,
    [ismms] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [updatetime] datetime NULL
)
GO

CREATE TABLE [tbl_taskstatusrepeat] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [taskid] int NULL DEFAULT 0,
    [userid] int NULL DEFAULT 0,
    [isdeals] int NULL DEFAULT 0,
    [createtime] datetime NULL DEFAULT getdate(),
    [updatetime] datetime NULL,
    [status10] varchar(max) NULL,
    [status20] varchar(max) NULL,
    [status2] varchar(max) NULL,
    [status0] varchar(max) NULL,
    [ismms] int NULL DEFAULT 0
)
GO

CREATE TABLE [tbl_sms_task_resend] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TaskID] int NULL DEFAULT 0,
    [UserID] int NULL DEFAULT 0,
    [Mobiles] varchar(max) NULL,
    [status] int NULL DEFAULT 0,
    [isdeals] int NULL DEFAULT 0,
    [CreateTime] datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE [tbl_clientright] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [contactsuserid] int NULL DEFAULT 0,
    [contactsusephone] int NULL DEFAULT 0,
    [contactsalluse] int NULL DEFAULT 0,
    [contactstype] int NULL DEFAULT 0,
    [contactsused] int NULL DEFAULT 0
)
GO

-- ============================================================================================
-- Monthly status tables. The gateway program (not in this repository) moves the status reports of
-- each month out of tbl_sms_log into tbl_returnstatusYYYYMM and the replies out of tbl_mo_log into
-- tbl_callYYYYMM, creating each month's table with the layout of its source table. The status pages
-- (sort.aspx, segment.aspx, _substatustask) read the table of the month asked for and datadel.aspx
-- deletes them by month. Here the gateway stand-in (stubs/gateway) makes them, for the months the
-- pages reach: the last twelve, this one and the next.
-- ============================================================================================

-- ============================================================================================
-- Views. Each one is a table of the site plus the columns of the joined rows that its readers
-- map by name (account/realname/company of the owner, interfaceName of the channel, totals).
-- ============================================================================================

-- Parent SMS tasks with their owner (TaskBLL.GetPageParentTaskList, TaskDao.isExistTask).
CREATE VIEW [v2_sms_task_u_view] AS
SELECT t.*, u.parentuserid, u.account, u.realname, u.company
FROM tbl_sms_task t LEFT JOIN tbl_user u ON t.userid = u.userid
GO

-- Archived parent SMS tasks with their owner (TaskBLL.GetPageParentTaskLogList, TaskDao.FinishStatusTasks).
CREATE VIEW [v2_sms_task_log_u_view] AS
SELECT t.*, u.parentuserid, u.account, u.realname, u.company
FROM tbl_sms_task_log t LEFT JOIN tbl_user u ON t.userid = u.userid
GO

-- SMS sub tasks (one per channel) with owner and channel name (DataTablesHelper.gettaskuserinterfaces1).
CREATE VIEW [v2_sms_sub_task_u_i_view] AS
SELECT s.*, u.realname, u.company, i.InterfaceName
FROM tbl_sms_sub_task s LEFT JOIN tbl_user u ON s.userid = u.userid
LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Archived SMS sub tasks with owner and channel name (gettaskuserinterfaces2, getsubtasklogalls).
CREATE VIEW [v2_sms_sub_task_log_u_i_view] AS
SELECT s.*, u.realname, u.company, i.InterfaceName
FROM tbl_sms_sub_task_log s LEFT JOIN tbl_user u ON s.userid = u.userid
LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Parent MMS tasks with their owner (DataTablesHelper.getParentmmstasks reads RealName, account and the task's ismms: 1 MMS, 2 mobile paper;
-- the mobile-paper task lists of a staff account filter on the owner's parentuserid).
CREATE VIEW [user_mms_view] AS
SELECT t.*, u.parentuserid, u.RealName, u.account, u.Company
FROM tbl_mms_task t LEFT JOIN tbl_user u ON t.UserID = u.userid
GO

-- MMS sub tasks with owner and channel name (Model.mmstask).
CREATE VIEW [mmstask_user_interface_view] AS
SELECT s.*, u.account, u.realname, u.company, i.InterfaceName
FROM tbl_mms_sub_task s LEFT JOIN tbl_user u ON s.UserId = u.userid
LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Voice sub tasks with owner and channel name (VMSTaskBLL.GetPageList).
CREATE VIEW [vmstask_user_interface_view] AS
SELECT s.*, u.account, u.realname, u.company, i.InterfaceName
FROM tbl_vms_sub_task s LEFT JOIN tbl_user u ON s.UserID = u.userid
LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Voice tasks with their owner (VmsParentTaskBLL.GetPageParentList, keyed taskid).
CREATE VIEW [user_vms_view] AS
SELECT t.*, u.account, u.realname, u.company
FROM tbl_vms_task t LEFT JOIN tbl_user u ON t.UserID = u.userid
GO

-- Per voice sub task rows summed per channel by VMSTaskDao.GetInterfaceCountList.
CREATE VIEW [interface_vmstask_count_view] AS
SELECT s.SubTaskID, s.taskid AS taskID, s.status, s.TotalCount, s.success, s.UserID AS userid, s.CreateTime AS createtime,
  s.interfaceid AS interfaceID, i.InterfaceName AS interfaceName
FROM tbl_vms_sub_task s LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Status counts of each MMS task from its per-number log: 10 delivered, 2 submit failed,
-- 20 not delivered, anything else unknown (the codes taskstatus.aspx shows).
CREATE VIEW [mms_status_view] AS
SELECT t.TaskID, t.TaskName, t.Status, t.UserID, t.TotalCount, t.CreateTime,
  CAST((SELECT COUNT(*) FROM tbl_mms_log l WHERE l.taskid = t.TaskID AND l.status = 10) AS int) AS success,
  CAST((SELECT COUNT(*) FROM tbl_mms_log l WHERE l.taskid = t.TaskID AND l.status = 2) AS int) AS sendfail,
  CAST((SELECT COUNT(*) FROM tbl_mms_log l WHERE l.taskid = t.TaskID AND l.status = 20) AS int) AS acceptfail,
  CAST((SELECT COUNT(*) FROM tbl_mms_log l WHERE l.taskid = t.TaskID AND (l.status IS NULL OR l.status NOT IN (2, 10, 20))) AS int) AS noknow,
  u.account, u.company, u.realname
FROM tbl_mms_task t LEFT JOIN tbl_user u ON t.UserID = u.userid
GO

-- The same counts for voice tasks from tbl_vms_log (VMSTaskBLL.GetPageStatusList).
CREATE VIEW [vms_status_view] AS
SELECT t.taskid AS TaskID, t.TaskName, t.status AS Status, t.UserID, t.TotalCount, t.CreateTime,
  CAST((SELECT COUNT(*) FROM tbl_vms_log l WHERE l.TaskID = t.taskid AND l.Status = 10) AS int) AS success,
  CAST((SELECT COUNT(*) FROM tbl_vms_log l WHERE l.TaskID = t.taskid AND l.Status = 2) AS int) AS sendfail,
  CAST((SELECT COUNT(*) FROM tbl_vms_log l WHERE l.TaskID = t.taskid AND l.Status = 20) AS int) AS acceptfail,
  CAST((SELECT COUNT(*) FROM tbl_vms_log l WHERE l.TaskID = t.taskid AND (l.Status IS NULL OR l.Status NOT IN (2, 10, 20))) AS int) AS noknow,
  u.account, u.company, u.realname
FROM tbl_vms_task t LEFT JOIN tbl_user u ON t.UserID = u.userid
GO

-- Per SMS task rows, current and archived (tbl_sms_task_log), summed per user by TaskDao.GetCountList.
CREATE VIEW [count_task_view] AS
SELECT t.taskid AS taskID, t.msgcount AS msgCount, t.success, t.num, t.userid, t.createtime, t.starttime,
  u.realname, u.company, u.account
FROM tbl_sms_task t LEFT JOIN tbl_user u ON t.userid = u.userid
UNION ALL
SELECT t.taskid, t.msgcount, t.success, t.num, t.userid, t.createtime, t.starttime, u.realname, u.company, u.account
FROM tbl_sms_task_log t LEFT JOIN tbl_user u ON t.userid = u.userid
GO

-- Per MMS task rows summed per user by MMSTaskDao.
CREATE VIEW [count_mmstask_view] AS
SELECT t.TaskID AS taskID, t.TotalCount, t.Success AS success, t.UserID AS userid, t.CreateTime AS createtime,
  u.realname, u.company, u.account
FROM tbl_mms_task t LEFT JOIN tbl_user u ON t.UserID = u.userid
GO

-- Per SMS sub task rows summed per channel by TaskDao.GetInterfaceCountList.
CREATE VIEW [interface_task_count_view] AS
SELECT s.taskid AS taskID, s.msgcount AS msgCount, s.success, s.num, s.userid, s.createTime AS createtime,
  s.interfaceid AS interfaceID, i.InterfaceName AS interfaceName
FROM tbl_sms_sub_task s LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Per MMS sub task rows summed per channel by MMSTaskDao.
CREATE VIEW [interface_mmstask_count_view] AS
SELECT s.SubTaskID, s.taskid AS taskID, s.TotalCount, s.success, s.UserId AS userid, s.createtime,
  s.interfaceid AS interfaceID, i.InterfaceName AS interfaceName
FROM tbl_mms_sub_task s LEFT JOIN tbl_interface i ON s.interfaceid = i.interfaceid
GO

-- Recharges (vouchertype ends in 充值) per customer, with the accounts of the customer's
-- service, finance and business staff (TaskDao voucher statistics, by day/month through
-- smscreatetime/mmscreatetime). ismms: 0 SMS, 1 MMS, 2 voice.
CREATE VIEW [user_sms_voucher] AS
SELECT v.id, u.userid, u.account, u.company, u.realname, s.account AS serviceaccount, f.account AS financialaccount,
  b.account AS businessaccount, v.voucher AS smsvoucher, v.money AS smsmoney, v.createtime AS smscreatetime, v.optuserid AS smsoptuserid,
  u.businessuserid, u.financialuserid, u.serviceuserid, u.manageruserid, u.usertype
FROM tbl_voucher v INNER JOIN tbl_user u ON v.userid = u.userid
LEFT JOIN tbl_user s ON u.serviceuserid = s.userid
LEFT JOIN tbl_user f ON u.financialuserid = f.userid
LEFT JOIN tbl_user b ON u.businessuserid = b.userid
WHERE v.ismms = 0 AND v.vouchertype LIKE '%充值'
GO

CREATE VIEW [user_mms_voucher] AS
SELECT v.id, u.userid, u.account, u.company, u.realname, s.account AS serviceaccount, f.account AS financialaccount,
  b.account AS businessaccount, v.voucher AS mmsvoucher, v.money AS mmsmoney, v.createtime AS mmscreatetime, v.optuserid AS mmsoptuserid,
  u.businessuserid, u.financialuserid, u.serviceuserid, u.manageruserid, u.usertype
FROM tbl_voucher v INNER JOIN tbl_user u ON v.userid = u.userid
LEFT JOIN tbl_user s ON u.serviceuserid = s.userid
LEFT JOIN tbl_user f ON u.financialuserid = f.userid
LEFT JOIN tbl_user b ON u.businessuserid = b.userid
WHERE v.ismms = 1 AND v.vouchertype LIKE '%充值'
GO

-- Voice recharges; TaskDao.GetVmsVoucherCountList reads them under the mms* names.
CREATE VIEW [user_vms_voucher] AS
SELECT v.id, u.userid, u.account, u.company, u.realname, s.account AS serviceaccount, f.account AS financialaccount,
  b.account AS businessaccount, v.voucher AS mmsvoucher, v.money AS mmsmoney, v.createtime AS mmscreatetime, v.optuserid AS mmsoptuserid,
  u.businessuserid, u.financialuserid, u.serviceuserid, u.manageruserid, u.usertype
FROM tbl_voucher v INNER JOIN tbl_user u ON v.userid = u.userid
LEFT JOIN tbl_user s ON u.serviceuserid = s.userid
LEFT JOIN tbl_user f ON u.financialuserid = f.userid
LEFT JOIN tbl_user b ON u.businessuserid = b.userid
WHERE v.ismms = 2 AND v.vouchertype LIKE '%充值'
GO

-- One row per recharge with SMS and MMS amounts side by side, summed per customer by
-- TaskDao.GetVoucherCountList.
CREATE VIEW [sms_mms_statis_tbl_voucher] AS
SELECT v.id, u.userid, u.account, u.company, u.realname, s.account AS serviceaccount, f.account AS financialaccount,
  b.account AS businessaccount,
  CAST(CASE WHEN v.ismms = 1 THEN v.voucher ELSE 0 END AS int) AS mmsallvoucher,
  CAST(CASE WHEN v.ismms = 0 THEN v.voucher ELSE 0 END AS int) AS smsallvoucher,
  CAST(CASE WHEN v.ismms = 1 THEN v.money ELSE 0 END AS decimal(18,4)) AS mmsallmoney,
  CAST(CASE WHEN v.ismms = 0 THEN v.money ELSE 0 END AS decimal(18,4)) AS smsallmoney,
  v.createtime, v.optuserid, u.businessuserid, u.financialuserid, u.serviceuserid, u.manageruserid, u.usertype
FROM tbl_voucher v INNER JOIN tbl_user u ON v.userid = u.userid
LEFT JOIN tbl_user s ON u.serviceuserid = s.userid
LEFT JOIN tbl_user f ON u.financialuserid = f.userid
LEFT JOIN tbl_user b ON u.businessuserid = b.userid
WHERE v.vouchertype LIKE '%充值'
GO

-- Recharge totals per customer (TaskBLL.GetPageVoucherList, keyed userid).
CREATE VIEW [user_voucher_view] AS
SELECT u.userid, u.account, u.company, u.realname, s.account AS serviceaccount, f.account AS financialaccount,
  b.account AS businessaccount, u.businessuserid, u.financialuserid, u.serviceuserid, u.manageruserid, u.usertype,
  CAST((SELECT ISNULL(SUM(v.voucher), 0) FROM tbl_voucher v WHERE v.userid = u.userid AND v.ismms = 1 AND v.vouchertype LIKE '%充值') AS int) AS mmsallvoucher,
  CAST((SELECT ISNULL(SUM(v.voucher), 0) FROM tbl_voucher v WHERE v.userid = u.userid AND v.ismms = 0 AND v.vouchertype LIKE '%充值') AS int) AS smsallvoucher,
  CAST((SELECT ISNULL(SUM(v.money), 0) FROM tbl_voucher v WHERE v.userid = u.userid AND v.ismms = 1 AND v.vouchertype LIKE '%充值') AS decimal(18,4)) AS mmsallmoney,
  CAST((SELECT ISNULL(SUM(v.money), 0) FROM tbl_voucher v WHERE v.userid = u.userid AND v.ismms = 0 AND v.vouchertype LIKE '%充值') AS decimal(18,4)) AS smsallmoney
FROM tbl_user u
LEFT JOIN tbl_user s ON u.serviceuserid = s.userid
LEFT JOIN tbl_user f ON u.financialuserid = f.userid
LEFT JOIN tbl_user b ON u.businessuserid = b.userid
GO

-- Address book: contacts with their group name (ClientBLL, Model.Client).
CREATE VIEW [group_client_view] AS
SELECT c.*, g.groupname
FROM tbl_client c LEFT JOIN tbl_group g ON c.groupid = g.groupid
GO

-- Street households with their group name (TblClientstreetBLL, Model.TblClientstreet).
CREATE VIEW [group_client_street_view] AS
SELECT c.*, g.groupname,
  CAST((SELECT COUNT(*) FROM tbl_clientstreet n WHERE n.groupid = c.groupid) AS int) AS clientnums
FROM tbl_clientstreet c LEFT JOIN tbl_groupstreet g ON c.groupid = g.groupid
GO

-- Member contacts with their group name (TblMemberClientDao, getTblMemberClientall).
CREATE VIEW [member_group_client_view] AS
SELECT c.*, g.groupname
FROM tbl_member_client c LEFT JOIN tbl_member_group g ON c.groupid = g.groupid
GO

-- Customer black list numbers with the customer (BlackuserBLL, Model.Blackuser).
CREATE VIEW [black_user_view] AS
SELECT b.*, u.account, u.realname, u.company
FROM tbl_black_user b LEFT JOIN tbl_user u ON b.userid = u.userid
GO

-- Customer white list numbers with the customer (paged by WhiteBLL and the BLLs copied from it).
CREATE VIEW [white_user_view] AS
SELECT w.*, u.account, u.realname, u.company
FROM tbl_white w LEFT JOIN tbl_user u ON w.userid = u.userid
GO

-- Alipay payment log with the paying customer (getTblPayalipayLogAlls2).
CREATE VIEW [payalipay_logs_user_view] AS
SELECT p.*, u.account, u.realname, u.telephone, u.mobile, u.company
FROM tbl_payalipay_logs p LEFT JOIN tbl_user u ON p.userid = u.userid
GO

-- Operation log with the user (LogBLL.GetPageList, keyed logid).
CREATE VIEW [log_user_view] AS
SELECT l.*, u.account, u.realname
FROM tbl_log l LEFT JOIN tbl_user u ON l.userid = u.userid
GO

-- Channels a user may send through (UserDao.GetInterfaceList: " userid=.. [and ismms=1]").
CREATE VIEW [view_user_interface] AS
SELECT ui.id, ui.userid, ui.interfaceId, ui.ismms, ui.isused, ui.daylycount,
  i.InterfaceName, i.status, i.interfacetype, i.priority
FROM tbl_userinterface ui LEFT JOIN tbl_interface i ON ui.interfaceId = i.interfaceid
GO

-- InterfaceConfigBLL pages "tbl_InterfaceConfig" (key interfaceid); the pages write the
-- same rows into tbl_interface_config.
CREATE VIEW [tbl_InterfaceConfig] AS
SELECT * FROM tbl_interface_config
GO
-- ============================================================================================
-- Stored procedures. Written from what their callers pass and read back (DbHelperSQL.RunProcedure*):
-- getdataset fills the pages; the Stop* procedures return 1 when a task was stopped (0 when
-- there was nothing to stop) and give the channel of the task in @interface.
-- ============================================================================================

-- The generic pager behind every GetList(PageSize, PageIndex, where, fields, table, key, order, out count).
-- @SelectWhere comes without WHERE; @SelectOrder comes with or without the words "order by" (or empty:
-- then the key descending). @RecordCount is the number of rows that match. The page is taken by
-- ROW_NUMBER() over the order on the key column, and the rows come back in that order with exactly
-- the columns of @TableList.
CREATE PROCEDURE [getdataset]
    @TableList varchar(500),
    @TableName varchar(50),
    @SelectWhere varchar(4000),
    @SelectOrderId varchar(20),
    @SelectOrder varchar(200),
    @intPageNo int,
    @intPageSize int,
    @RecordCount int OUTPUT
AS
BEGIN
    DECLARE @where varchar(4010), @and varchar(4010), @order varchar(220), @sql nvarchar(max), @first int, @last int
    IF @TableList IS NULL OR LTRIM(RTRIM(@TableList)) = ''
        SET @TableList = '*'
    SET @where = ''
    SET @and = ''
    IF @SelectWhere IS NOT NULL AND LTRIM(RTRIM(@SelectWhere)) <> ''
    BEGIN
        SET @where = ' WHERE ' + @SelectWhere
        SET @and = ' AND (' + @SelectWhere + ')'
    END
    SET @order = LTRIM(RTRIM(ISNULL(@SelectOrder, '')))
    IF @order = ''
        SET @order = 'ORDER BY ' + @SelectOrderId + ' DESC'
    ELSE IF LEFT(@order, 6) <> 'order '
        SET @order = 'ORDER BY ' + @order
    IF @intPageNo IS NULL OR @intPageNo < 1
        SET @intPageNo = 1
    IF @intPageSize IS NULL OR @intPageSize < 1
        SET @intPageSize = 10
    SET @first = (@intPageNo - 1) * @intPageSize + 1
    SET @last = @intPageNo * @intPageSize

    SET @sql = N'SELECT @cnt = COUNT(*) FROM ' + @TableName + @where
    EXEC sp_executesql @sql, N'@cnt int OUTPUT', @cnt = @RecordCount OUTPUT

    SET @sql = N'SELECT ' + @TableList + N' FROM ' + @TableName
        + N' WHERE ' + @SelectOrderId + N' IN (SELECT pg.' + @SelectOrderId + N' FROM (SELECT ' + @SelectOrderId
        + N', ROW_NUMBER() OVER (' + @order + N') AS rn FROM ' + @TableName + @where + N') AS pg WHERE pg.rn BETWEEN '
        + CAST(@first AS nvarchar(20)) + N' AND ' + CAST(@last AS nvarchar(20)) + N')' + @and + N' ' + @order
    EXEC (@sql)
END
GO

-- Stop a parent SMS task (the Stop buttons of parentzztask/parentdftaskmy/parentdstask/setstopall):
-- its sub tasks that have not finished (status -1 waiting for a channel, 0 waiting, 1 sending) are set
-- to 4 (stopped), the task to issend=3 (终止发送); the units not sent (@num, the task's units, for the share of
-- its numbers not reached) go back to the owner's balance with a tbl_voucher row '任务终止返还', and the
-- task is marked isrestore=1 (returned). @interface: the channel of the sub task that was sending.
CREATE PROCEDURE [StopZZTask]
    @taskid int,
    @userid int,
    @num int,
    @interface int OUTPUT
AS
BEGIN
    DECLARE @found int, @issend int, @msgcount int, @subs int, @unsent int, @point int, @remain int, @company varchar(80)
    SET @interface = 0
    SELECT @found = COUNT(*) FROM tbl_sms_task WHERE taskid = @taskid AND userid = @userid
    IF @found = 0
        RETURN 0
    SELECT @issend = ISNULL(issend, 0), @msgcount = ISNULL(msgcount, 0) FROM tbl_sms_task WHERE taskid = @taskid
    IF @issend IN (2, 3, 4)
        RETURN 0
    SELECT @subs = COUNT(*) FROM tbl_sms_sub_task WHERE parenttaskid = @taskid
    IF @subs = 0
        SET @unsent = @msgcount
    ELSE
        SELECT @unsent = ISNULL(SUM(ISNULL(msgcount, 0) - ISNULL(CurrentIndex, 0)), 0) FROM tbl_sms_sub_task
        WHERE parenttaskid = @taskid AND status IN (-1, 0, 1)
    IF @unsent < 0
        SET @unsent = 0
    SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_sms_sub_task WHERE parenttaskid = @taskid AND status = 1
    IF @interface = 0
        SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_sms_sub_task WHERE parenttaskid = @taskid AND status IN (-1, 0)
    IF @num IS NULL OR @num < 1
        SET @num = 1
    IF @msgcount > 0
        SET @point = @unsent * @num / @msgcount
    ELSE
        SET @point = @unsent

    BEGIN TRAN
    UPDATE tbl_sms_sub_task SET status = 4 WHERE parenttaskid = @taskid AND status IN (-1, 0, 1)
    UPDATE tbl_sms_task SET issend = 3, isread = 1, success = msgcount - @unsent WHERE taskid = @taskid
    IF @point > 0
    BEGIN
        UPDATE tbl_user SET isusedpoint = isusedpoint - @point, remainpoint = remainpoint + @point WHERE userid = @userid
        SELECT @remain = point - isusedpoint, @company = company FROM tbl_user WHERE userid = @userid
        INSERT INTO tbl_voucher (voucher, userid, optuserid, company, vouchertype, ismms, remainpoint, actoptuserid)
        VALUES (@point, @userid, @userid, @company, '任务终止返还', 0, @remain, @userid)
        UPDATE tbl_sms_task SET isrestore = 1 WHERE taskid = @taskid
    END
    COMMIT
    RETURN 1
END
GO

-- The MMS counterpart (parentzzmmstask, parentdfmmstask, mnsparentzztask): one unit per number,
-- refunded to mmsisusedpoint/mmsremainpoint with a tbl_voucher row of ismms=1; the task gets
-- Status=3 (终止发送 in parentmmstask; 4 is 手动完成) and issend=3.
CREATE PROCEDURE [StopZZMMSTask]
    @taskid int,
    @userid int,
    @interface int OUTPUT
AS
BEGIN
    DECLARE @found int, @status int, @total int, @subs int, @unsent int, @remain int, @company varchar(80)
    SET @interface = 0
    SELECT @found = COUNT(*) FROM tbl_mms_task WHERE TaskID = @taskid AND UserID = @userid
    IF @found = 0
        RETURN 0
    SELECT @status = ISNULL(Status, 0), @total = ISNULL(TotalCount, 0) FROM tbl_mms_task WHERE TaskID = @taskid
    IF @status IN (2, 3, 4)
        RETURN 0
    SELECT @subs = COUNT(*) FROM tbl_mms_sub_task WHERE taskid = @taskid
    IF @subs = 0
        SET @unsent = @total
    ELSE
        SELECT @unsent = ISNULL(SUM(ISNULL(TotalCount, 0) - ISNULL(CurrentIndex, 0)), 0) FROM tbl_mms_sub_task
        WHERE taskid = @taskid AND status IN (-1, 0, 1)
    IF @unsent < 0
        SET @unsent = 0
    SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_mms_sub_task WHERE taskid = @taskid AND status = 1
    IF @interface = 0
        SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_mms_sub_task WHERE taskid = @taskid AND status IN (-1, 0)

    BEGIN TRAN
    UPDATE tbl_mms_sub_task SET status = 4 WHERE taskid = @taskid AND status IN (-1, 0, 1)
    UPDATE tbl_mms_task SET Status = 3, issend = 3, isread = 1, Success = TotalCount - @unsent WHERE TaskID = @taskid
    IF @unsent > 0
    BEGIN
        UPDATE tbl_user SET mmsisusedpoint = mmsisusedpoint - @unsent, mmsremainpoint = mmsremainpoint + @unsent WHERE userid = @userid
        SELECT @remain = mmspoint - mmsisusedpoint, @company = company FROM tbl_user WHERE userid = @userid
        INSERT INTO tbl_voucher (voucher, userid, optuserid, company, vouchertype, ismms, remainpoint, actoptuserid)
        VALUES (@unsent, @userid, @userid, @company, '任务终止返还', 1, @remain, @userid)
    END
    COMMIT
    RETURN 1
END
GO

-- The voice counterpart (vmsparentdftask through VmsParentTaskDao): refunded to
-- Vmsisusedpoint/Vmsremainpoint with a tbl_voucher row of ismms=2.
CREATE PROCEDURE [StopZZVMSTask]
    @taskid int,
    @userid int,
    @interface int OUTPUT
AS
BEGIN
    DECLARE @found int, @status int, @total int, @subs int, @unsent int, @remain int, @company varchar(80)
    SET @interface = 0
    SELECT @found = COUNT(*) FROM tbl_vms_task WHERE taskid = @taskid AND UserID = @userid
    IF @found = 0
        RETURN 0
    SELECT @status = ISNULL(status, 0), @total = ISNULL(TotalCount, 0) FROM tbl_vms_task WHERE taskid = @taskid
    IF @status IN (2, 3, 4)
        RETURN 0
    SELECT @subs = COUNT(*) FROM tbl_vms_sub_task WHERE taskid = @taskid
    IF @subs = 0
        SET @unsent = @total
    ELSE
        SELECT @unsent = ISNULL(SUM(ISNULL(TotalCount, 0) - ISNULL(CurrentIndex, 0)), 0) FROM tbl_vms_sub_task
        WHERE taskid = @taskid AND status IN (-1, 0, 1)
    IF @unsent < 0
        SET @unsent = 0
    SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_vms_sub_task WHERE taskid = @taskid AND status = 1
    IF @interface = 0
        SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_vms_sub_task WHERE taskid = @taskid AND status IN (-1, 0)

    BEGIN TRAN
    UPDATE tbl_vms_sub_task SET status = 4 WHERE taskid = @taskid AND status IN (-1, 0, 1)
    UPDATE tbl_vms_task SET status = 3, issend = 3, isread = 1, success = TotalCount - @unsent WHERE taskid = @taskid
    IF @unsent > 0
    BEGIN
        UPDATE tbl_user SET Vmsisusedpoint = Vmsisusedpoint - @unsent, Vmsremainpoint = Vmsremainpoint + @unsent WHERE userid = @userid
        SELECT @remain = Vmspoint - Vmsisusedpoint, @company = company FROM tbl_user WHERE userid = @userid
        INSERT INTO tbl_voucher (voucher, userid, optuserid, company, vouchertype, ismms, remainpoint, actoptuserid)
        VALUES (@unsent, @userid, @userid, @company, '任务终止返还', 2, @remain, @userid)
    END
    COMMIT
    RETURN 1
END
GO

-- Close the statistics of an archived SMS task (TaskBLL.FinishStatus over TaskDao.FinishStatusTasks:
-- tasks two days old with istongji=0). @table is the status table of the task's numbers
-- (tbl_sms_log or a monthly tbl_returnstatusYYYYMM): the reports found there are counted into
-- returnsuccess (10), returnfail (2, 20) and noreturn (the rest), and istongji=1 marks it done.
CREATE PROCEDURE [FinishStatusTask]
    @taskid int,
    @table varchar(30),
    @interface int OUTPUT
AS
BEGIN
    DECLARE @found int, @ok int, @fail int, @none int, @sql nvarchar(1000)
    SET @interface = 0
    SELECT @found = COUNT(*) FROM tbl_sms_task_log WHERE taskid = @taskid
    IF @found = 0
        RETURN 0
    SELECT @interface = ISNULL(MAX(interfaceid), 0) FROM tbl_sms_sub_task_log WHERE parenttaskid = @taskid
    SET @sql = N'SELECT @n = COUNT(*) FROM ' + @table + N' WHERE taskid = ' + CAST(@taskid AS nvarchar(20)) + N' AND status = 10'
    EXEC sp_executesql @sql, N'@n int OUTPUT', @n = @ok OUTPUT
    SET @sql = N'SELECT @n = COUNT(*) FROM ' + @table + N' WHERE taskid = ' + CAST(@taskid AS nvarchar(20)) + N' AND status IN (2, 20)'
    EXEC sp_executesql @sql, N'@n int OUTPUT', @n = @fail OUTPUT
    SET @sql = N'SELECT @n = COUNT(*) FROM ' + @table + N' WHERE taskid = ' + CAST(@taskid AS nvarchar(20)) + N' AND (status IS NULL OR status NOT IN (2, 10, 20))'
    EXEC sp_executesql @sql, N'@n int OUTPUT', @n = @none OUTPUT
    UPDATE tbl_sms_task_log SET returnsuccess = @ok, returnfail = @fail, noreturn = @none, istongji = 1 WHERE taskid = @taskid
    RETURN 1
END
GO

-- Re-push the status reports of tbl_sms_log (smslogrepushsadd files the request in tbl_sms_log_repush):
-- the reports (status 2, 10, 20) of the numbers submitted between @AddTimeSt and @AddTimeEt, for the
-- channel/customer/task given (-1 = any), go again into tbl_sms_status_temp, the queue the customers'
-- status API hands out. Returns (and gives in @maximum) the number of reports queued.
CREATE PROCEDURE [SP_TBL_SMS_LOG_REPUSH]
    @InterfaceID int,
    @UserID int,
    @TaskID int,
    @AddTimeSt varchar(32),
    @AddTimeEt varchar(32),
    @maximum int OUTPUT
AS
BEGIN
    SELECT @maximum = COUNT(*) FROM tbl_sms_log
    WHERE AddTime >= @AddTimeSt AND AddTime <= @AddTimeEt AND Status IN (2, 10, 20)
      AND (@InterfaceID = -1 OR InterfaceID = @InterfaceID) AND (@UserID = -1 OR Userid = @UserID) AND (@TaskID = -1 OR TaskID = @TaskID)
    INSERT INTO tbl_sms_status_temp (interfaceid, ErrorCode, mobile, userid, taskid, ReportTime, status, Extno)
    SELECT InterfaceID, ReportErrorCode, Mobile, Userid, TaskID, ISNULL(UpdateTime, AddTime), Status, ExtNo FROM tbl_sms_log
    WHERE AddTime >= @AddTimeSt AND AddTime <= @AddTimeEt AND Status IN (2, 10, 20)
      AND (@InterfaceID = -1 OR InterfaceID = @InterfaceID) AND (@UserID = -1 OR Userid = @UserID) AND (@TaskID = -1 OR TaskID = @TaskID)
    UPDATE tbl_sms_log_repush SET isdeals = 1, updatetime = getdate()
    WHERE InterfaceID = @InterfaceID AND userid = @UserID AND TaskID = @TaskID AND AddTimeSt = @AddTimeSt AND AddTimeEt = @AddTimeEt AND isdeals = 0
    RETURN @maximum
END
GO
