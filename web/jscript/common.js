// Calls of the MMS draft list (mmsdraft.aspx): delete a draft, preview one.
function isdelmms(id) {
    if (confirm("确定删除该彩信草稿?")) location.href = "mmsdraft.aspx?action=del&mmsid=" + id;
}
function showmmsinfos(name, id) {
    location.href = "mmssend.aspx?act=importmms&mmsid=" + id;
}
