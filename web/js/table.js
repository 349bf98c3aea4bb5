// Calls of the long-SMS page (sort.aspx): the length count, the send modes, typed dates, and the
// test, check and task submits, which post to submitsms.aspx and show its answer (the balance left, or why not).
var sendType = 1;
function countstr() {
    var len = $("#msgContent").val().length;
    $("#sNum").text(len == 0 ? 0 : len <= 70 ? 1 : Math.ceil(len / 67));
}
function go() {
    countstr();
}
function chgSelType(type) {
    $("#section_temp_dom").css("display", type == 2 ? "block" : "none");
}
function chkTelNum(type) {
    sendType = type;
}
function Calendar(id) {
    var v = prompt("时间(yyyy-MM-dd HH:mm:ss)", $("#" + id).val());
    if (v != null) $("#" + id).val(v);
    return false;
}
function bmsg(on) {
    $("input[name='ifw']").closest("td").find("span").toggle(on == "true");
}
function fiwPreview() {
    window.open().document.write($("<div/>").text($("#msgContent").val()).html());
}
function submitsms(mobile, checkcontent) {
    if ($.trim($("#msgContent").val()) == "") { alert("请填写短信内容"); return; }
    if ($.trim(mobile) == "") { alert("请填写号码"); return; }
    $.post("submitsms.aspx", {
        taskName: $("#taskName").val(),
        startTime: sendType == 2 ? $("#taskdate").val() : $("#Text2").val(),
        msgcontent: $("#msgContent").val(),
        mobile: mobile,
        checkcontent: checkcontent
    }, function (r) {
        alert(/^-?\d+$/.test(r) ? "提交成功，短信余额：" + r + "条" : r);
    }, "text");
}
function addtask() {
    submitsms($("#telNumber").val(), "0");
}
function seed() {
    submitsms($("#sms").val(), "0");
}
function checktaskContent() {
    $("#checkcontent").val("1");
    submitsms($("#sms").val(), "1");
}
function doReset() {
    $("#taskName,#Text2,#msgContent,#telNumber,#sms,#taskdate,#taskdate2,#endhour,#endhour2").val("");
    $("#checkcontent").val("");
    countstr();
}
