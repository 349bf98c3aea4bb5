-- ============================================================================================
-- The rows a fresh install needs (run after schema.sql).
--
-- First account: the system administrator (operator back office)
--     account:  admin
--     password: admin123
-- Sign in at login.aspx (chklogin.aspx: UserDao.GetModel compares account and password as stored,
-- in plain text, for usertype 0,1,2,3,6). usertype 0 with parentuserid 0 is the 系统管理员 of
-- manager.aspx; userid 10 is the administrator id the code names (SMS_SYS_USER_ADMINS, the
-- "userid != 10" rules). ismms 0 opens both SMS and MMS, Isvms 1 voice. smslong 70: characters of one SMS
-- (the default useraddFast/useredit give new accounts; no page edits the administrator's own). Its rights are every
-- menu id the pages check with checkright(...) (tbl_usermenu, read by Base.checkright).
-- ============================================================================================

SET IDENTITY_INSERT tbl_user ON
GO
INSERT INTO tbl_user (userid, account, password, realname, company, usertype, parentuserid, isdelete, ismms, Isvms,
    payinfo, charge, price, mmsprice, Vmsprice, point, isusedpoint, remainpoint, mmspoint, mmsisusedpoint, mmsremainpoint,
    Vmspoint, Vmsisusedpoint, Vmsremainpoint, iscall, isuse, Createtime, smslong)
VALUES (10, 'admin', 'admin123', '系统管理员', '', 0, 0, 0, 0, 1,
    1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
    0, 0, 0, '0', 1, getdate(), 70)
GO
SET IDENTITY_INSERT tbl_user OFF
GO

-- Platform settings: the one row InterfaceBLL.GetConfigModel reads (select top 1 * from tbl_config)
-- and AppConfigBLL loads at Application_Start. status 1: tasks go out without review
-- (“1为不开启审核功能”); smslongs: longest SMS text in characters; mmsSizes: largest MMS in KB.
INSERT INTO tbl_config (status, auditType, dfAuditType, ismms, smslongs, mmsSizes, useMinMax, minNum, maxNum,
    mobilemaxsend, MustSendNums, stoptaskTypes, autosorts, setuseagents, priorityKeyword, whiteKeyword, blackKeyword,
    alarmMobile, alarmEmail, alarmSign, containstextusedtext, rechargemessagetext, rechargemessagedates, sortfirstuser, timesWhiteStartNum)
VALUES (1, 0, 0, 0, 500, 100, 0, 0, 0,
    0, 0, 0, 0, 0, '', '', '',
    '', '', '', '', '', '', '', 2)
GO

-- The platform's own lists, single rows with id 0: the white list (whitebak.aspx reads and saves tbl_white id 0)
-- and the platform's forbidden words (keyword.aspx and importkeyword.aspx save tbl_keyword keywordid 0).
SET IDENTITY_INSERT tbl_white ON
GO
INSERT INTO tbl_white (id, userid, mobile) VALUES (0, 0, '')
GO
SET IDENTITY_INSERT tbl_white OFF
GO
SET IDENTITY_INSERT tbl_keyword ON
GO
INSERT INTO tbl_keyword (keywordid, keyword, keywordz, InterfaceID) VALUES (0, '', '', 0)
GO
SET IDENTITY_INSERT tbl_keyword OFF
GO

-- The single template rows that their pages read with "select top 1" and update without a where:
-- registration defaults (regmodel.aspx, reg.aspx) and the mail server (alarmConfig.aspx, smtpTest.aspx).
INSERT INTO tbl_reg_model (isopen, point, usertype, ismms, regmsg, regvalicode, sendusedmsg, sendregsmsg, forceSign)
VALUES (0, 0, 4, 0, '', '', '', '', '')
GO
INSERT INTO tbl_smtp_config (formEmail, fromName, smtpName, smtpPwd, smtpHost, smtpPort, useState, sendAsync, useSSL, isUse, errorMsg)
VALUES ('', '', '', '', '', '25', 0, 0, 0, 0, '')
GO

-- Back-office menu rights: every id a page checks with checkright(...); the name is the page(s)
-- that check it, the parent the longest id it starts with (managerpower.aspx shows them by level).
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (101, 'vmsparentdftask/zmobiledata/zmobiledataadd', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (10103, 'largeWhite', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010301, 'largeWhite', 10103, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010302, 'largeWhite', 10103, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010303, 'largeWhite', 10103, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (10105, '_agents', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010501, 'agentsadd', 10105, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010502, '_agents', 10105, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010503, '_agents/agentsedit', 10105, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010504, '_agents', 10105, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (10106, 'repeatmobiles', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (10107, 'repeatmobilesLarge', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (10108, '_mtmoconfig', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (10109, 'payconfig/payconfigRelation', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1010901, 'config', 10109, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1012, '_aspx__vmssubdftask', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1013, '_aspx__vmssubdftask', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1014, '_aspx__vmssubdftask', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1015, '_aspx__vmssubdftask', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1016, '_aspx__vmssubdftask/vmsparentdftask', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1017, 'vmsparentdftask', 101, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (102, 'vmsparentzztask/zmobiledatagroup/zuservoucher', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1024, 'vmsparentzztask', 102, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (103, 'vmsparenttask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1031, 'vmsparenttask', 103, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1032, 'vmsparenttask', 103, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1033, 'vmsparenttask', 103, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (1034, 'vmsparenttask/vmsparentzztask', 103, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (107, 'vmsinterfacecount', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (11, 'showmms', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (13, 'mms', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (132, 'common', 13, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (133, 'common', 13, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (14, '_draftedit/draft/draftadd', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (142, 'draft', 14, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (143, 'draft', 14, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (20, 'add/common/commonedit', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (21, 'parentdstask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (211, 'parentdftaskneedcheck/parentdstask/parentshtask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (2112, 'fileresourceadd/fileresourceedit', 211, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (2113, 'numbercity/numbercityadd/numbercityedit/numberdepository/numberfield/numberfieldedit', 211, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (212, 'parentdftaskneedcheck/parentdstask/parentshtask/subdftask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (213, 'parentdftaskneedcheck/parentdstask/parentshtask/subdftask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (214, 'parentdftaskneedcheck/parentdstask/parentshtask/subdftask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (215, 'parentdftaskneedcheck/parentdstask/parentshtask/subdftask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (216, 'parentdftaskneedcheck/parentdstask/parentshtask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (217, 'parentdftaskneedcheck/parentdstask/parentshtask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (219, '_aspx__vmssubdftask/parentdfmmstask/parentdstask/parentmmstask/parentzzmmstask/parentzztask/payconfiglog/subdfmmstask/vmsparentdftask/vmsparenttask/vmsparentzztask', 21, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (22, 'parentzztask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (220, 'getMobiles/getallmobiles/parentdstask/parentmmstask/subdftask/subtask/vmsgetMobiles/vmsparenttask', 22, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (221, 'curtask', 22, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (222, 'curtask/subdftask', 22, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (224, 'parentzztask', 22, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (23, 'payconfiglog', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (231, 'managerBFcount/parenttaskexcel/parenttaskmmsmonth/payconfiglog', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (232, 'payconfiglog', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (235, 'parentdftaskneedcheck/parentdstask/parentshtask', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (23511, 'payconfiglog', 235, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (236, 'parenttaskEdit', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (237, 'whiteContent/whiteContentedit', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (238, 'parentmmstask/taskstatusuploadesmms', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (239, 'parentmmstask/taskstatusrepeat', 23, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (24, 'looptask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (241, 'looptask', 24, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (25, 'calltask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (26, '_statustask/_substatustask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (27, 'statustaskcount', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (281, 'managercountexcel', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (282, 'managerBFcount', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (284, 'managerUsercount', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (3001, 'programgroup', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (300101, 'programgroupadd', 3001, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (300102, 'programgroupedit', 3001, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (300103, 'programgroupRelation', 3001, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (300105, 'subuseredit/subusershow/usershow', 3001, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (300106, 'programgrouptransrelation', 3001, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (31, 'parenttasksendday', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (311, 'uservouchersmsmonth', 31, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (313, 'voucherscount', 31, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (32, 'vouchers', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (33, 'voucher', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (34, 'program/programadd/programedit', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (35, 'uservouchersms', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (37, '_web_uservoucherday', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (38, 'uservouchersmsday', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (39, 'uservouchermmsday', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41, '_vipuser/useredit', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (410, 'managerUsercount/user/useraddFast', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41001, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41002, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41003, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41004, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41005, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41007, 'subuseredit', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4101, 'subusereditFast', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4112, 'user: 后台登录', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4113, 'user: 编辑极简模式', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4114, 'user: 语音充值', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4115, 'user: 发送余额提醒', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41092, 'user: 同步权限', 4109, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41081, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41082, 'subuseredit/subusershow/usershow', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (41091, 'userclientpower', 410, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (411, 'managerUsercount/user', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4111, 'dataBak/user/userexcel', 411, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4118, 'user/userInterfaceGroup/userInterfacenum', 411, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (412, '_vipuser/user', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (413, '_vipuser', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (414, '_vipuser/_vmsrecharge/manager/mmsrecharge', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (415, '_vipuser/manager/recharge', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (416, 'manageredit/usershow', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (417, 'user', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (418, 'user', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (419, 'user', 41, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (42, 'hisuser', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (4202, 'usertransparentsub/usertranssub', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (421, 'subrecharge', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (422, 'submmsrecharge/vmssubrecharge', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (423, 'subuseredit', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (424, 'subusershow', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (425, 'manager', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (427, 'subuser', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (428, 'subuser', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (429, 'subuser', 42, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (438, 'subuseredit', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (44, 'customergroup', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (444, 'subuseredit', 44, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (50101, 'membergroup/membergroupadd/membergroupedit', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (50102, 'memberclient/memberclientadd/memberclientedit/memberclientimpexcel', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (59, 'pass', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (60, 'manager/setBalance', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (601, 'manageradd', 60, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6011001, 'parentdftaskneedcheck/parentdstask/parentshtask', 601, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (60111, 'blackword', 601, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (60114, 'configreportvms', 601, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (60115, 'smslogrepushs/smslogrepushsadd', 601, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6017, 'blackuser/blackuseredit/blackuserreback', 601, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6018, 'configsegsorts/configsegsortsedit', 601, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (601801, 'configsegsortsadd', 6018, 4)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (602, 'manager', 60, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (603, 'manager/manageredit', 60, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (604, 'manager/managerpower', 60, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (608, 'interfacegroupRightRelation/manager', 60, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (61, 'interface', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6101, 'interface/interfaceedit', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (610101, 'interfaceedit', 6101, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6102, 'interfaceedit', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (611, 'interfaceadd', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6111, 'interface', 611, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6112, 'interfaceedit', 611, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (612, 'interface', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (613, 'interface/interfaceedit', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (614, 'interface', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (615, 'interface', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (616, 'interface', 61, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (62, 'black/largeBlack/subdstask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (621, 'blackSeg', 62, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (622, '_blackFile', 62, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6222, '_blackFile', 622, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6221, 'largeBlack', 622, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6223, 'largeBlack', 622, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (63, 'blackphones/white/whitebak', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (631, 'whiteadd', 63, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (64, 'KeyWordForSort/keywordForSortedit/keywordedit/keywordview', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (65, 'config', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6501, 'config', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6502, 'config', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6503, 'config/subuseredit', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6505, 'config/subuseredit', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (651, 'regmodel', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6521, 'exceluser', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6522, 'excelInterface', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6523, 'excelInterfaceConfig', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6524, 'excelUserInterface', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6525, 'excelInterfaceGroup', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6526, 'excelInterfaceGroupRelation', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (653, 'datadel', 65, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6531, 'dataDel.aspx', 653, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6532, 'dataDel.aspx', 653, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (6533, 'dataDel.aspx', 653, 3)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (66, 'alarmConfig', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (67, 'birthday', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (68, 'customergroupadd/customergroupedit/customergroupshow/customergroupuseredit/customergroupusershow/news/newsadd/newspreview/newstips/newstipsadd/newstipsedit', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (69, 'guestbook', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (70, 'log', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (81, 'parentdfmmstask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (812, 'subdfmmstask', 81, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (813, 'subdfmmstask', 81, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (814, 'subdfmmstask', 81, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (815, 'subdfmmstask', 81, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (816, 'parentdfmmstask', 81, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (82, 'parentzzmmstask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (821, 'curmmstask', 82, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (822, 'curmmstask', 82, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (824, 'parentzzmmstask', 82, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (83, 'parentmmstask', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (831, 'parentmmstask', 83, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (832, 'parentmmstask', 83, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (833, 'parentmmstask', 83, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (834, 'parentdfmmstask/parentmmstask', 83, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (85, 'vmsstatustaskcount', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (86, 'mmsusercount', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (88, 'interfacegroup', 0, 1)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (881, 'interfacegroupadd', 88, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (882, 'interfacegroupedit', 88, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (883, 'interfacegroup', 88, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (884, 'interfacegroupRelation/interfacegroupRelationshow/interfacegrouptransRelation', 88, 2)
INSERT INTO tbl_menu (menuid, menuname, parentmenuid, menulevel) VALUES (96, 'parenttaskmmsmonth', 0, 1)
GO

-- The customer menu rights the pages check with checknewright(...); reg.aspx copies them to each new customer.
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (110103, 'congroups/consgroups', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (110105, 'contacts', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (110106, 'congroups', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (1102, 'congroups', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (110201, 'congroups', 1102, 2)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (110202, 'congroups', 1102, 2)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (110203, 'congroups', 1102, 2)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (1301, 'consgroups', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (130101, 'consgroups', 1301, 2)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (130102, 'consgroups', 1301, 2)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (130103, 'consgroups', 1301, 2)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (130201, 'constacts', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (130202, 'constacts', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (130204, 'constacts', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (40101, 'parentdftaskmy', 0, 1)
INSERT INTO tbl_menu_client (menuid, menuname, parentmenuid, menulevel) VALUES (59, 'pass', 0, 1)
GO

-- The administrator's reply-keyword black list (blackword.aspx reads it by userid and saves with an update
-- where userid=..., adding no row of its own).
INSERT INTO tbl_blackword (isalls, userid, blackkeyword) VALUES (0, 10, '')
GO

-- The administrator holds every back-office right.
INSERT INTO tbl_usermenu (userid, menuid) SELECT 10, menuid FROM tbl_menu
GO

-- The site's init row (TblConfigInitsBLL.GetUModel, select top 1): localip is the server address the pay steps
-- (payssteptwo/payssteptws) send to the payment service as exter_invoke_ip; clienturl/siteurl stay empty, so
-- user.aspx's login link falls back to Web.config's Url.
INSERT INTO tbl_config_inits (localip) VALUES ('127.0.0.1')
GO

-- The status-report/MO handling settings (mtmoconfig.aspx loads select top 1 and saves with update where id=...,
-- adding no row of its own), with the values Model.mtmoconfig starts with.
INSERT INTO tbl_mtmoconfig (IsUsed, dealsttime, dealettime, reportstarttime, reportendestime, Delivered, UNDelivered, SUDelivered,
    NOStatus, DeliveredStr, UNDeliveredStr, SUDeliveredStr, RandomStart, RandomBig, TaskNum, MobileRepeatSleepTime, UserID, TaskID,
    InterfaceID, submitfailed, reportsuccess, reportfailed)
VALUES (0, '60', '4320', '', '', 0, 0, 0, 0, 'DELIVRD', 'UNDELIV', 'REJECT', 60000, 125000, 2000, 0, '', '', '', 85, 30, 70)
GO

-- The number depository's extension columns Ext1..Ext10 (numberfield.aspx lists them and numberfieldedit.aspx
-- names and enables them; no page adds one).
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext1', '扩展1', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext2', '扩展2', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext3', '扩展3', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext4', '扩展4', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext5', '扩展5', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext6', '扩展6', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext7', '扩展7', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext8', '扩展8', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext9', '扩展9', 0)
INSERT INTO ml_fieldmapping (Name, CNName, IsEnable) VALUES ('Ext10', '扩展10', 0)
GO

-- Types of the common phrases (add.aspx, getmodelstemplate.aspx): the four categories (smslevel 1) and their
-- sub-types (smslevel 2, smsptype = the category), as commonedit.aspx lists them.
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('纪念日祝福', NULL, 1)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('生 日', '纪念日祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('母亲节', '纪念日祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('父亲节', '纪念日祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('结 婚', '纪念日祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('光棍节', '纪念日祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('情人节', '纪念日祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('传统节日', NULL, 1)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('春 节', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('清明节', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('端午节', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('元旦', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('中秋节', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('重阳节', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('七夕节', '传统节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('宗教节日', NULL, 1)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('圣诞节', '宗教节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('万圣节', '宗教节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('感恩节', '宗教节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('复活节', '宗教节日', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('节假祝福', NULL, 1)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('妇女节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('植树节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('愚人节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('青年节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('劳动节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('儿童节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('教师节', '节假祝福', 2)
INSERT INTO tbl_sms_type (smstype, smsptype, smslevel) VALUES ('国庆节', '节假祝福', 2)
GO

-- Channel template (interfaceadd.aspx and getinterfacetemplate.aspx need one): basicname is "label,key,default" entries split by '|'
INSERT INTO tbl_template (templatename, basicname, moname, mtname, dllpath, classname, remark)
VALUES ('HTTP通道', '接口地址,URL,http://127.0.0.1/sms|账号,ACCOUNT,|密码,PASSWORD,', '', '', '', '', 'HTTP接口通道')
GO

-- The voice report settings row (configreportvms.aspx loads and updates this single row of tbl_config_report_vms)
INSERT INTO tbl_config_report_vms (userid) VALUES (10)
GO
