<%@ Page Language="C#" AutoEventWireup="true" Inherits="_left" %>
<html>
<head><meta charset="utf-8" /><title>menu</title></head>
<body>
<p><%= HttpUtility.HtmlEncode(u.account) %> <%= HttpUtility.HtmlEncode(u.realname) %></p>
<% if (IsSms == "E") { %>
<h4>SMS</h4>
<a href="send.aspx" target="mainFrame">短信发送</a><br/>
<a href="p2psend_2.aspx" target="mainFrame">个性短信</a><br/>
<a href="loopsend.aspx" target="mainFrame">循环短信</a><br/>
<a href="resend.aspx" target="mainFrame">重发任务</a><br/>
<a href="segment.aspx" target="mainFrame">分段发送</a><br/>
<a href="sort.aspx" target="mainFrame">超长短信</a><br/>
<a href="csmssend.aspx" target="mainFrame">快速发送</a><br/>
<a href="parentdftaskmy.aspx" target="mainFrame">我的待发任务</a><br/>
<a href="parentdftaskneedcheck.aspx" target="mainFrame">待审核任务</a><br/>
<a href="parentshtask.aspx" target="mainFrame">任务审核</a><br/>
<a href="parentdstask.aspx" target="mainFrame">定时任务</a><br/>
<a href="parentzztask.aspx" target="mainFrame">正在发送的任务</a><br/>
<a href="looptask.aspx" target="mainFrame">循环任务</a><br/>
<a href="parenttaskEdit.aspx" target="mainFrame">主任务编辑</a><br/>
<a href="statustask.aspx" target="mainFrame">短信状态查询</a><br/>
<a href="substatustask.aspx" target="mainFrame">子账号短信状态</a><br/>
<a href="jstatustask.aspx" target="mainFrame">短信状态(简)</a><br/>
<a href="jsubstatustask.aspx" target="mainFrame">子账号短信状态(简)</a><br/>
<a href="calltask.aspx" target="mainFrame">上行回复</a><br/>
<a href="calltasknew.aspx" target="mainFrame">上行回复(新)</a><br/>
<a href="repeatmobiles.aspx" target="mainFrame">重复号码</a><br/>
<a href="repeatmobilesLarge.aspx" target="mainFrame">重复号码(大批量)</a><br/>
<a href="draft.aspx" target="mainFrame">短信草稿</a><br/>
<a href="common.aspx" target="mainFrame">常用短信</a><br/>
<a href="commonsms.aspx?url=send.aspx" target="mainFrame">选用常用短信</a><br/>
<a href="commonmns.aspx" target="mainFrame">常用手机报</a><br/>
<% } %>
<% if (IsMms == "E") { %>
<h4>MMS</h4>
<a href="mmssend.aspx?act=init" target="mainFrame">彩信发送</a><br/>
<a href="mmsdraft.aspx" target="mainFrame">彩信草稿</a><br/>
<a href="mmsdraftadd.aspx" target="mainFrame">新建彩信草稿</a><br/>
<a href="resource.aspx" target="mainFrame">彩信资源</a><br/>
<a href="resource_add.aspx" target="mainFrame">上传资源</a><br/>
<a href="importimg.aspx" target="mainFrame">图片库</a><br/>
<a href="<%= "impImgInfo.aspx?userid=" + u.userid %>" target="mainFrame">上传用户图片</a><br/>
<a href="mms.aspx" target="mainFrame">常用短信库</a><br/>
<a href="parentdfmmstask.aspx" target="mainFrame">待发彩信任务</a><br/>
<a href="parentzzmmstask.aspx" target="mainFrame">正在发送的彩信任务</a><br/>
<a href="parentmmstask.aspx" target="mainFrame">彩信任务</a><br/>
<a href="previewmms.aspx" target="mainFrame">彩信预览</a><br/>
<a href="mmsstatus.aspx" target="mainFrame">彩信状态</a><br/>
<a href="mmsstatustaskshow.aspx" target="mainFrame">彩信任务状态</a><br/>
<a href="mnsresource.aspx" target="mainFrame">手机报资源</a><br/>
<a href="mnsresourceadd.aspx" target="mainFrame">新建手机报</a><br/>
<a href="mnsparentdftask.aspx" target="mainFrame">待发手机报任务</a><br/>
<a href="mnsparentzztask.aspx" target="mainFrame">正在发送的手机报任务</a><br/>
<a href="mnsparenttask.aspx" target="mainFrame">手机报任务</a><br/>
<% } %>
<% if (IsVms == "E") { %>
<h4>Voice</h4>
<a href="importaud.aspx" target="mainFrame">语音文件</a><br/>
<a href="vmsparentdftask.aspx" target="mainFrame">待发语音任务</a><br/>
<a href="vmsparentzztask.aspx" target="mainFrame">正在发送的语音任务</a><br/>
<a href="vmsparenttask.aspx" target="mainFrame">已完成的语音任务</a><br/>
<a href="vmsstatustask.aspx" target="mainFrame">语音状态查询</a><br/>
<a href="configreportvms.aspx" target="mainFrame">VMS降级处理</a><br/>
<% } %>
<h4>Data</h4>
<a href="customer.aspx" target="mainFrame">通讯录</a><br/>
<a href="group.aspx" target="mainFrame">通讯录组</a><br/>
<a href="usergroups.aspx" target="mainFrame">通讯录群组</a><br/>
<a href="cgroups.aspx" target="mainFrame">联系人列表</a><br/>
<a href="congroups.aspx" target="mainFrame">通讯录组管理</a><br/>
<a href="constacts.aspx" target="mainFrame">社区联系人</a><br/>
<a href="consgroups.aspx" target="mainFrame">社区群组</a><br/>
<a href="birthday.aspx" target="mainFrame">生日祝福</a><br/>
<a href="constactsupload.aspx" target="mainFrame">导入通讯录</a><br/>
<a href="clientdownload.aspx" target="mainFrame">导出通讯录</a><br/>
<a href="customergroup.aspx" target="mainFrame">客户群组</a><br/>
<a href="customergroupadd.aspx" target="mainFrame">添加客户群组</a><br/>
<a href="memberclient.aspx" target="mainFrame">会员客户</a><br/>
<a href="memberclientadd.aspx" target="mainFrame">添加会员客户</a><br/>
<a href="memberclientimpexcel.aspx" target="mainFrame">导入会员客户</a><br/>
<a href="membergroup.aspx" target="mainFrame">会员群组</a><br/>
<a href="membergroupadd.aspx" target="mainFrame">添加会员群组</a><br/>
<a href="zmobiledata.aspx" target="mainFrame">号码数据</a><br/>
<a href="zmobiledataadd.aspx" target="mainFrame">添加号码数据</a><br/>
<a href="zmobiledatagroup.aspx" target="mainFrame">数据分组</a><br/>
<a href="mobilelib.aspx" target="mainFrame">号码库</a><br/>
<a href="fileresource.aspx" target="mainFrame">资源文件</a><br/>
<a href="fileresourceadd.aspx" target="mainFrame">添加资源文件</a><br/>
<a href="black.aspx" target="mainFrame">黑名单</a><br/>
<a href="blackphones.aspx" target="mainFrame">号码黑名单</a><br/>
<a href="blackuser.aspx" target="mainFrame">客户黑名单</a><br/>
<a href="blackSeg.aspx" target="mainFrame">屏蔽号段</a><br/>
<a href="blackFile.aspx" target="mainFrame">黑名单文件</a><br/>
<a href="largeBlack.aspx" target="mainFrame">大黑名单</a><br/>
<a href="blackword.aspx" target="mainFrame">回复关键词加黑</a><br/>
<a href="checkPhone.aspx" target="mainFrame">号码检查</a><br/>
<a href="white.aspx" target="mainFrame">白名单</a><br/>
<a href="largeWhite.aspx" target="mainFrame">大白名单</a><br/>
<a href="whiteContent.aspx" target="mainFrame">免审报备内容</a><br/>
<a href="keyword.aspx" target="mainFrame">屏蔽词</a><br/>
<a href="keywordForSort.aspx" target="mainFrame">分包屏蔽词</a><br/>
<a href="checkkeyword.aspx" target="mainFrame">屏蔽词检查</a><br/>
<h4>Accounts</h4>
<a href="user.aspx" target="mainFrame">客户管理</a><br/>
<a href="useraddFast.aspx" target="mainFrame">快速开户</a><br/>
<a href="subuser.aspx" target="mainFrame">下级客户</a><br/>
<a href="vipuser.aspx" target="mainFrame">VIP客户</a><br/>
<a href="hisuser.aspx" target="mainFrame">已删除客户</a><br/>
<a href="selectuser.aspx" target="mainFrame">选择客户</a><br/>
<a href="userSign.aspx" target="mainFrame">签名设置</a><br/>
<a href="agents.aspx" target="mainFrame">代理商管理</a><br/>
<a href="agentsadd.aspx" target="mainFrame">添加代理商</a><br/>
<a href="manager.aspx" target="mainFrame">员工管理</a><br/>
<a href="manageradd.aspx" target="mainFrame">添加员工</a><br/>
<a href="vouchers.aspx" target="mainFrame">充值消费记录</a><br/>
<a href="voucher.aspx" target="mainFrame">我的消费记录</a><br/>
<a href="voucherscount.aspx" target="mainFrame">消费统计</a><br/>
<a href="uservouchersms.aspx" target="mainFrame">短信充值汇总</a><br/>
<a href="uservoucherday.aspx" target="mainFrame">充值日统计</a><br/>
<a href="uservouchersmsday.aspx" target="mainFrame">短信充值日统计</a><br/>
<a href="uservouchermmsday.aspx" target="mainFrame">彩信充值日统计</a><br/>
<a href="uservouchersmsmonth.aspx" target="mainFrame">短信充值月统计</a><br/>
<a href="zuservoucher.aspx" target="mainFrame">号码下载量充值</a><br/>
<a href="setBalance.aspx" target="mainFrame">设置余额</a><br/>
<a href="getremain.aspx" target="mainFrame">查询余额</a><br/>
<a href="paysstepons.aspx" target="mainFrame">在线充值</a><br/>
<a href="payconfig.aspx" target="mainFrame">支付配置</a><br/>
<a href="payconfiglog.aspx" target="mainFrame">支付记录</a><br/>
<h4>Platform</h4>
<a href="interface.aspx" target="mainFrame">通道管理</a><br/>
<a href="interfaceadd.aspx" target="mainFrame">添加通道</a><br/>
<% if (IsSms == "E") { %><a href="interfacegroup.aspx?IsMms=0" target="mainFrame">短信通道组</a><br/><% } %>
<% if (IsMms == "E") { %><a href="interfacegroup.aspx?IsMms=1" target="mainFrame">彩信通道组</a><br/><% } %>
<% if (IsVms == "E") { %><a href="interfacegroup.aspx?IsMms=2" target="mainFrame">语音通道组</a><br/><% } %>
<a href="userInterfaceGroup.aspx?action=tranto&amp;cylaniastr=" target="mainFrame">客户通道组替换</a><br/>
<a href="userInterfacenum.aspx?action=tranto&amp;cylaniastr=" target="mainFrame">客户短信字数</a><br/>
<a href="program.aspx" target="mainFrame">套餐管理</a><br/>
<a href="programgroup.aspx" target="mainFrame">套餐组管理</a><br/>
<a href="excelInterface.aspx" target="mainFrame">导出通道</a><br/>
<a href="excelInterfaceConfig.aspx" target="mainFrame">导出通道配置</a><br/>
<a href="excelInterfaceGroup.aspx" target="mainFrame">导出通道组</a><br/>
<a href="excelInterfaceGroupRelation.aspx" target="mainFrame">导出通道组关系</a><br/>
<a href="excelUserInterface.aspx" target="mainFrame">导出客户通道</a><br/>
<a href="numbercity.aspx" target="mainFrame">地区管理</a><br/>
<a href="numbercityadd.aspx" target="mainFrame">添加地区</a><br/>
<a href="numberdepository.aspx" target="mainFrame">号码库</a><br/>
<a href="numberfield.aspx" target="mainFrame">号码扩展字段</a><br/>
<a href="configsegsorts.aspx" target="mainFrame">号段强制分流</a><br/>
<a href="mtmoconfig.aspx" target="mainFrame">处理参数设置</a><br/>
<a href="smslogrepushs.aspx" target="mainFrame">手动重推状态</a><br/>
<a href="managerBFcount.aspx" target="mainFrame">账户统计</a><br/>
<a href="managerUsercount.aspx" target="mainFrame">地市开户统计</a><br/>
<a href="subusercount.aspx" target="mainFrame">下级客户统计</a><br/>
<a href="statustaskcount.aspx" target="mainFrame">短信任务统计</a><br/>
<a href="parenttasksendday.aspx" target="mainFrame">客户每日对账单</a><br/>
<% if (IsMms == "E") { %><a href="mmsusercount.aspx" target="mainFrame">彩信客户统计</a><br/>
<a href="parenttaskmmsmonth.aspx" target="mainFrame">彩信月统计</a><br/><% } %>
<% if (IsVms == "E") { %><a href="vmsstatustaskcount.aspx" target="mainFrame">语音任务统计</a><br/>
<a href="vmsinterfacecount.aspx" target="mainFrame">语音通道统计</a><br/><% } %>
<a href="excel/interfacecountexcel.aspx?action=excel" target="mainFrame">导出通道统计(今日)</a><br/>
<a href="excel/taskstatexcel.aspx?action=downsmsall" target="mainFrame">导出客户提交统计(今日)</a><br/>
<a href="excel/statusexcel.aspx?action=excel" target="mainFrame">导出短信状态(今日)</a><br/>
<a href="excel/substatusexcel.aspx?action=excel" target="mainFrame">导出子账号短信状态</a><br/>
<a href="excel/jstatusexcel.aspx?action=excel" target="mainFrame">导出短信状态(简)</a><br/>
<a href="excel/jsubstatusexcel.aspx?action=excel" target="mainFrame">导出子账号短信状态(简)</a><br/>
<a href="excel/callexcel.aspx?action=excel" target="mainFrame">导出上行回复</a><br/>
<a href="excel/callnewexcel.aspx?action=excel" target="mainFrame">导出上行回复(新)</a><br/>
<a href="excel/parenttaskexcel.aspx?action=excel" target="mainFrame">导出短信任务(今日)</a><br/>
<a href="parentdftaskexcel.aspx?action=downall" target="mainFrame">导出待发任务</a><br/>
<% if (IsMms == "E") { %><a href="mmsstatustaskexcel.aspx?action=excel" target="mainFrame">导出彩信状态</a><br/>
<a href="excel/mmsstatuscountexcel.aspx?action=excel" target="mainFrame">导出彩信任务统计</a><br/><% } %>
<a href="execel.aspx" target="mainFrame">导出充值记录</a><br/>
<a href="log.aspx" target="mainFrame">操作日志</a><br/>
<a href="dataBak.aspx" target="mainFrame">数据备份</a><br/>
<a href="dataDel.aspx" target="mainFrame">数据清理</a><br/>
<a href="news.aspx" target="mainFrame">公告管理</a><br/>
<a href="newsadd.aspx" target="mainFrame">添加公告</a><br/>
<a href="newstips.aspx" target="mainFrame">提醒管理</a><br/>
<a href="newstipsadd.aspx" target="mainFrame">添加提醒</a><br/>
<a href="guestbook.aspx" target="mainFrame">留言/建议/意见</a><br/>
<a href="userNoticeSend.aspx" target="mainFrame">通知发送</a><br/>
<a href="exschool/scschoolinfos.aspx" target="mainFrame">校区信息</a><br/>
<a href="exschool/scteacherinfos.aspx" target="mainFrame">教师信息</a><br/>
<a href="exschool/scstudentinfos.aspx" target="mainFrame">学生信息</a><br/>
<a href="exschool/scusmanageinfos.aspx" target="mainFrame">员工信息</a><br/>
<a href="exschool/scsubjectinfos.aspx" target="mainFrame">课程信息</a><br/>
<a href="exschool/scsubjectclass.aspx" target="mainFrame">课消明细</a><br/>
<a href="exschool/scstudentsignadd.aspx" target="mainFrame">添加签单明细</a><br/>
<a href="exschool/scsttechatuseds.aspx" target="mainFrame">上月余量</a><br/>
<a href="excel/scsttechatrates.aspx" target="mainFrame">导出消耗提成报表</a><br/>
<a href="config.aspx" target="mainFrame">系统设置</a><br/>
<a href="alarmConfig.aspx" target="mainFrame">告警设置</a><br/>
<h4>Me</h4>
<a href="Default.aspx" target="mainFrame">首页</a><br/>
<a href="myinfo.aspx" target="mainFrame">我的信息</a><br/>
<a href="pass.aspx" target="mainFrame">修改密码</a><br/>
<a href="regmodel.aspx" target="mainFrame">注册模板</a><br/>
<a href="help.aspx" target="mainFrame">帮助</a><br/>
<a href="logout.aspx" target="_top">退出</a><br/>
</body>
</html>
