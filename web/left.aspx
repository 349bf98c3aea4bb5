<%@ Page Language="C#" AutoEventWireup="true" Inherits="_left" %>
<html>
<head><meta charset="utf-8" /><title>menu</title></head>
<body>
<p><%= HttpUtility.HtmlEncode(u.account) %> <%= HttpUtility.HtmlEncode(u.realname) %></p>
<!-- Each area keeps its links between its own markers; links open in the main frame. -->
<% if (IsSms == "E") { %>
<h4>SMS</h4>
<!-- area: sms-send -->
<a href="send.aspx" target="main">短信发送</a><br/>
<a href="p2psend_2.aspx" target="main">个性短信</a><br/>
<a href="loopsend.aspx" target="main">循环短信</a><br/>
<a href="resend.aspx" target="main">重发任务</a><br/>
<a href="segment.aspx" target="main">分段发送</a><br/>
<a href="sort.aspx" target="main">超长短信</a><br/>
<a href="csmssend.aspx" target="main">快速发送</a><br/>
<!-- /area -->
<!-- area: tasks-status -->
<a href="parentdftaskmy.aspx" target="main">我的待发任务</a><br/>
<a href="parentdftaskneedcheck.aspx" target="main">待审核任务</a><br/>
<a href="parentshtask.aspx" target="main">任务审核</a><br/>
<a href="parentdstask.aspx" target="main">定时任务</a><br/>
<a href="parentzztask.aspx" target="main">正在发送的任务</a><br/>
<a href="looptask.aspx" target="main">循环任务</a><br/>
<a href="parenttaskEdit.aspx" target="main">主任务编辑</a><br/>
<a href="statustask.aspx" target="main">短信状态查询</a><br/>
<a href="substatustask.aspx" target="main">子账号短信状态</a><br/>
<a href="jstatustask.aspx" target="main">短信状态(简)</a><br/>
<a href="jsubstatustask.aspx" target="main">子账号短信状态(简)</a><br/>
<a href="calltask.aspx" target="main">上行回复</a><br/>
<a href="calltasknew.aspx" target="main">上行回复(新)</a><br/>
<a href="repeatmobiles.aspx" target="main">重复号码</a><br/>
<a href="repeatmobilesLarge.aspx" target="main">重复号码(大批量)</a><br/>
<!-- /area -->
<!-- area: drafts -->
<a href="draft.aspx" target="main">短信草稿</a><br/>
<a href="common.aspx" target="main">常用短信</a><br/>
<a href="commonsms.aspx?url=send.aspx" target="main">选用常用短信</a><br/>
<a href="commonmns.aspx" target="main">常用手机报</a><br/>
<!-- /area -->
<% } %>
<% if (IsMms == "E") { %>
<h4>MMS</h4>
<!-- area: mms -->
<a href="mmssend.aspx?act=init" target="main">彩信发送</a><br/>
<a href="mmsdraft.aspx" target="main">彩信草稿</a><br/>
<a href="mmsdraftadd.aspx" target="main">新建彩信草稿</a><br/>
<a href="resource.aspx" target="main">彩信资源</a><br/>
<a href="resource_add.aspx" target="main">上传资源</a><br/>
<a href="importimg.aspx" target="main">图片库</a><br/>
<a href="<%= "impImgInfo.aspx?userid=" + u.userid %>" target="main">上传用户图片</a><br/>
<a href="mms.aspx" target="main">常用短信库</a><br/>
<a href="parentdfmmstask.aspx" target="main">待发彩信任务</a><br/>
<a href="parentzzmmstask.aspx" target="main">正在发送的彩信任务</a><br/>
<a href="parentmmstask.aspx" target="main">彩信任务</a><br/>
<a href="previewmms.aspx" target="main">彩信预览</a><br/>
<a href="showmms.aspx" target="main">打开任务彩信</a><br/>
<a href="mmsstatus.aspx" target="main">彩信状态</a><br/>
<a href="mmsstatustaskshow.aspx" target="main">彩信任务状态</a><br/>
<a href="mnsresource.aspx" target="main">手机报资源</a><br/>
<a href="mnsresourceadd.aspx" target="main">新建手机报</a><br/>
<a href="mnsparentdftask.aspx" target="main">待发手机报任务</a><br/>
<a href="mnsparentzztask.aspx" target="main">正在发送的手机报任务</a><br/>
<a href="mnsparenttask.aspx" target="main">手机报任务</a><br/>
<!-- /area -->
<% } %>
<% if (IsVms == "E") { %>
<h4>Voice</h4>
<!-- area: vms -->
<a href="importaud.aspx" target="main">语音文件</a><br/>
<a href="vmsparentdftask.aspx" target="main">待发语音任务</a><br/>
<a href="vmsparentzztask.aspx" target="main">正在发送的语音任务</a><br/>
<a href="vmsparenttask.aspx" target="main">已完成的语音任务</a><br/>
<a href="vmsstatustask.aspx" target="main">语音状态查询</a><br/>
<a href="configreportvms.aspx" target="main">VMS降级处理</a><br/>
<!-- /area -->
<% } %>
<h4>Data</h4>
<!-- area: contacts -->
<a href="customer.aspx" target="main">通讯录</a><br/>
<a href="group.aspx" target="main">通讯录组</a><br/>
<a href="usergroups.aspx" target="main">通讯录群组</a><br/>
<a href="cgroups.aspx" target="main">联系人列表</a><br/>
<a href="congroups.aspx" target="main">通讯录组管理</a><br/>
<a href="constacts.aspx" target="main">社区联系人</a><br/>
<a href="consgroups.aspx" target="main">社区群组</a><br/>
<a href="birthday.aspx" target="main">生日祝福</a><br/>
<a href="constactsupload.aspx" target="main">导入通讯录</a><br/>
<a href="clientdownload.aspx" target="main">导出通讯录</a><br/>
<a href="customergroup.aspx" target="main">客户群组</a><br/>
<a href="customergroupadd.aspx" target="main">添加客户群组</a><br/>
<a href="memberclient.aspx" target="main">会员客户</a><br/>
<a href="memberclientadd.aspx" target="main">添加会员客户</a><br/>
<a href="memberclientimpexcel.aspx" target="main">导入会员客户</a><br/>
<a href="membergroup.aspx" target="main">会员群组</a><br/>
<a href="membergroupadd.aspx" target="main">添加会员群组</a><br/>
<a href="zmobiledata.aspx" target="main">号码数据</a><br/>
<a href="zmobiledataadd.aspx" target="main">添加号码数据</a><br/>
<a href="zmobiledatagroup.aspx" target="main">数据分组</a><br/>
<a href="mobilelib.aspx" target="main">号码库</a><br/>
<a href="fileresource.aspx" target="main">资源文件</a><br/>
<a href="fileresourceadd.aspx" target="main">添加资源文件</a><br/>
<!-- /area -->
<!-- area: black-white -->
<a href="black.aspx" target="main">黑名单</a><br/>
<a href="blackphones.aspx" target="main">号码黑名单</a><br/>
<a href="blackuser.aspx" target="main">客户黑名单</a><br/>
<a href="blackSeg.aspx" target="main">屏蔽号段</a><br/>
<a href="blackFile.aspx" target="main">黑名单文件</a><br/>
<a href="largeBlack.aspx" target="main">大黑名单</a><br/>
<a href="blackword.aspx" target="main">回复关键词加黑</a><br/>
<a href="checkPhone.aspx" target="main">号码检查</a><br/>
<a href="white.aspx" target="main">白名单</a><br/>
<a href="largeWhite.aspx" target="main">大白名单</a><br/>
<a href="whiteContent.aspx" target="main">免审报备内容</a><br/>
<a href="keyword.aspx" target="main">屏蔽词</a><br/>
<a href="keywordForSort.aspx" target="main">分包屏蔽词</a><br/>
<a href="checkkeyword.aspx" target="main">屏蔽词检查</a><br/>
<!-- /area -->
<h4>Accounts</h4>
<!-- area: accounts -->
<a href="user.aspx" target="main">客户管理</a><br/>
<a href="useraddFast.aspx" target="main">快速开户</a><br/>
<a href="subuser.aspx" target="main">下级客户</a><br/>
<a href="vipuser.aspx" target="main">VIP客户</a><br/>
<a href="hisuser.aspx" target="main">已删除客户</a><br/>
<a href="selectuser.aspx" target="main">选择客户</a><br/>
<a href="userSign.aspx" target="main">签名设置</a><br/>
<a href="agents.aspx" target="main">代理商管理</a><br/>
<a href="agentsadd.aspx" target="main">添加代理商</a><br/>
<a href="manager.aspx" target="main">员工管理</a><br/>
<a href="manageradd.aspx" target="main">添加员工</a><br/>
<!-- /area -->
<!-- area: recharge -->
<a href="vouchers.aspx" target="main">充值消费记录</a><br/>
<a href="voucher.aspx" target="main">我的消费记录</a><br/>
<a href="voucherscount.aspx" target="main">消费统计</a><br/>
<a href="uservouchersms.aspx" target="main">短信充值汇总</a><br/>
<a href="uservoucherday.aspx" target="main">充值日统计</a><br/>
<a href="uservouchersmsday.aspx" target="main">短信充值日统计</a><br/>
<a href="uservouchermmsday.aspx" target="main">彩信充值日统计</a><br/>
<a href="uservouchersmsmonth.aspx" target="main">短信充值月统计</a><br/>
<a href="zuservoucher.aspx" target="main">号码下载量充值</a><br/>
<a href="setBalance.aspx" target="main">设置余额</a><br/>
<a href="getremain.aspx" target="main">查询余额</a><br/>
<a href="paysstepons.aspx" target="main">在线充值</a><br/>
<a href="payconfig.aspx" target="main">支付配置</a><br/>
<a href="payconfiglog.aspx" target="main">支付记录</a><br/>
<!-- /area -->
<h4>Platform</h4>
<!-- area: interfaces -->
<a href="interface.aspx" target="main">通道管理</a><br/>
<a href="interfaceadd.aspx" target="main">添加通道</a><br/>
<% if (IsSms == "E") { %><a href="interfacegroup.aspx?IsMms=0" target="main">短信通道组</a><br/><% } %>
<% if (IsMms == "E") { %><a href="interfacegroup.aspx?IsMms=1" target="main">彩信通道组</a><br/><% } %>
<% if (IsVms == "E") { %><a href="interfacegroup.aspx?IsMms=2" target="main">语音通道组</a><br/><% } %>
<a href="userInterfaceGroup.aspx?action=tranto&amp;cylaniastr=" target="main">客户通道组替换</a><br/>
<a href="userInterfacenum.aspx?action=tranto&amp;cylaniastr=" target="main">客户短信字数</a><br/>
<a href="program.aspx" target="main">套餐管理</a><br/>
<a href="programgroup.aspx" target="main">套餐组管理</a><br/>
<a href="excelInterface.aspx" target="main">导出通道</a><br/>
<a href="excelInterfaceConfig.aspx" target="main">导出通道配置</a><br/>
<a href="excelInterfaceGroup.aspx" target="main">导出通道组</a><br/>
<a href="excelInterfaceGroupRelation.aspx" target="main">导出通道组关系</a><br/>
<a href="excelUserInterface.aspx" target="main">导出客户通道</a><br/>
<!-- /area -->
<!-- area: numbers -->
<a href="numbercity.aspx" target="main">地区管理</a><br/>
<a href="numbercityadd.aspx" target="main">添加地区</a><br/>
<a href="numberdepository.aspx" target="main">号码库</a><br/>
<a href="numberfield.aspx" target="main">号码扩展字段</a><br/>
<a href="configsegsorts.aspx" target="main">号段强制分流</a><br/>
<a href="mtmoconfig.aspx" target="main">处理参数设置</a><br/>
<a href="smslogrepushs.aspx" target="main">手动重推状态</a><br/>
<!-- /area -->
<!-- area: statistics -->
<a href="managerBFcount.aspx" target="main">账户统计</a><br/>
<a href="managerUsercount.aspx" target="main">地市开户统计</a><br/>
<a href="subusercount.aspx" target="main">下级客户统计</a><br/>
<a href="statustaskcount.aspx" target="main">短信任务统计</a><br/>
<a href="parenttasksendday.aspx" target="main">客户每日对账单</a><br/>
<% if (IsMms == "E") { %><a href="mmsusercount.aspx" target="main">彩信客户统计</a><br/>
<a href="parenttaskmmsmonth.aspx" target="main">彩信月统计</a><br/><% } %>
<% if (IsVms == "E") { %><a href="vmsstatustaskcount.aspx" target="main">语音任务统计</a><br/>
<a href="vmsinterfacecount.aspx" target="main">语音通道统计</a><br/><% } %>
<a href="excel/interfacecountexcel.aspx?action=excel" target="main">导出通道统计(今日)</a><br/>
<a href="excel/taskstatexcel.aspx?action=downsmsall" target="main">导出客户提交统计(今日)</a><br/>
<a href="excel/statusexcel.aspx?action=excel" target="main">导出短信状态(今日)</a><br/>
<a href="excel/substatusexcel.aspx?action=excel" target="main">导出子账号短信状态</a><br/>
<a href="excel/jstatusexcel.aspx?action=excel" target="main">导出短信状态(简)</a><br/>
<a href="excel/jsubstatusexcel.aspx?action=excel" target="main">导出子账号短信状态(简)</a><br/>
<a href="excel/callexcel.aspx?action=excel" target="main">导出上行回复</a><br/>
<a href="excel/callnewexcel.aspx?action=excel" target="main">导出上行回复(新)</a><br/>
<a href="excel/parenttaskexcel.aspx?action=excel" target="main">导出短信任务(今日)</a><br/>
<a href="parentdftaskexcel.aspx?action=downall" target="main">导出待发任务</a><br/>
<% if (IsMms == "E") { %><a href="mmsstatustaskexcel.aspx?action=excel" target="main">导出彩信状态</a><br/>
<a href="excel/mmsstatuscountexcel.aspx?action=excel" target="main">导出彩信任务统计</a><br/><% } %>
<a href="execel.aspx" target="main">导出充值记录</a><br/>
<a href="log.aspx" target="main">操作日志</a><br/>
<a href="dataBak.aspx" target="main">数据备份</a><br/>
<a href="dataDel.aspx" target="main">数据清理</a><br/>
<!-- /area -->
<!-- area: news -->
<a href="news.aspx" target="main">公告管理</a><br/>
<a href="newsadd.aspx" target="main">添加公告</a><br/>
<a href="newstips.aspx" target="main">提醒管理</a><br/>
<a href="newstipsadd.aspx" target="main">添加提醒</a><br/>
<a href="guestbook.aspx" target="main">留言/建议/意见</a><br/>
<a href="userNoticeSend.aspx" target="main">通知发送</a><br/>
<!-- /area -->
<!-- area: school -->
<a href="exschool/scschoolinfos.aspx" target="main">校区信息</a><br/>
<a href="exschool/scteacherinfos.aspx" target="main">教师信息</a><br/>
<a href="exschool/scstudentinfos.aspx" target="main">学生信息</a><br/>
<a href="exschool/scusmanageinfos.aspx" target="main">员工信息</a><br/>
<a href="exschool/scsubjectinfos.aspx" target="main">课程信息</a><br/>
<a href="exschool/scsubjectclass.aspx" target="main">课消明细</a><br/>
<a href="exschool/scstudentsignadd.aspx" target="main">添加签单明细</a><br/>
<a href="exschool/scsttechatuseds.aspx" target="main">上月余量</a><br/>
<a href="excel/scsttechatrates.aspx" target="main">导出消耗提成报表</a><br/>
<!-- /area -->
<!-- area: settings -->
<a href="config.aspx" target="main">系统设置</a><br/>
<a href="alarmConfig.aspx" target="main">告警设置</a><br/>
<!-- /area -->
<h4>Me</h4>
<!-- area: me -->
<a href="Default.aspx" target="main">首页</a><br/>
<a href="myinfo.aspx" target="main">我的信息</a><br/>
<a href="pass.aspx" target="main">修改密码</a><br/>
<a href="regmodel.aspx" target="main">注册模板</a><br/>
<a href="help.aspx" target="main">帮助</a><br/>
<a href="logout.aspx" target="_top">退出</a><br/>
<!-- /area -->
</body>
</html>
