// Calls of the MMS draft list (mmsdraft.aspx): delete a draft, preview one. post: a form post in the background.
// submitSms: the SMS send forms (send.aspx, segment.aspx, resend.aspx, p2psend_2.aspx) post in the background and show
// the answer: a number once sent (submitsms.aspx: the SMS left; p2psubmit2sms.aspx: the SMS sent), else why not.
function isdelmms(id) {
    if (confirm("确定删除该彩信草稿?")) location.href = "mmsdraft.aspx?action=del&mmsid=" + id;
}
function showmmsinfos(name, id) {
    location.href = "mmssend.aspx?act=importmms&mmsid=" + id;
}
function post(url, data, done) {
    var x = new XMLHttpRequest();
    x.open('POST', url, true);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { done(x.responseText); };
    x.send(data);
}
function submitSms(f, sent) {
    post(f.action, new URLSearchParams(new FormData(f)).toString(), function (t) { t = t.trim(); alert(/^-?\d+$/.test(t) ? (sent || '提交成功，剩余短信条数：') + t : t); });
    return false;
}
