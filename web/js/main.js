// Calls of the contact list (cgroups.aspx): contact dialogs, import and export, the group forms, and the
// parent.locationhref that the contact dialogs call when they are done.
function addclient(groupid) {
    JqueryDialog.Open("添加联系人", "customeradd.aspx?groupid=" + groupid, 600, 500);
}
function editclient(clientid) {
    JqueryDialog.Open("编辑联系人", "customeredit.aspx?clientid=" + clientid, 600, 500);
}
function clientupload(groupid) {
    location.href = "constactsupload.aspx?groupid=" + groupid;
}
var clientuploadsss = clientupload;
function excelclient(groupid) {
    location.href = "clientdownload.aspx?groupid=" + groupid;
}
function locationhref(url) {
    location.href = url;
}
function setCheckbox(box) {
    $("input[name='mobile']:checkbox").prop("checked", box.checked);
}
function changegroupnum() {
    var src = document.getElementById("srcgroupid").value, res = document.getElementById("resgroupid").value;
    if (src == res) { alert("请选择另一个组"); return; }
    if (confirm("确定把整组号码转到所选的组?"))
        location.href = "cgroups.aspx?action=changegroupnum&srcgroupid=" + src + "&resgroupid=" + res + "&groupid=" + document.getElementById("groupid").value;
}
function checkedclients() {
    var ids = [];
    $("input[name='mobile']:checked").each(function () { if (this.value) ids.push(this.value.split("|")[0]); });
    if (ids.length == 0) alert("请选择联系人");
    return ids.join(",");
}
function chgclientstogroup() {
    var ids = checkedclients();
    if (ids == "") return;
    if ($("#ShowSelect").val() == "") { alert("请选择组"); return; }
    location.href = "cgroups.aspx?action=chgclientstogroup&srcnumgroupid=" + $("#choosegroup").val() + "&myarray=" + ids + "&groupid=" + $("#groupid").val();
}
function delsclients() {
    var ids = checkedclients();
    if (ids != "" && confirm("确定删除所选联系人?"))
        location.href = "cgroups.aspx?action=delsclients&myarray=" + ids + "&groupid=" + $("#groupid").val();
}
function subCheck() {
    if (document.getElementById("groupname").value.replace(/\s/g, "") == "") { alert("请填写组名"); return false; }
    return true;
}
// The page hides its scroll bars: it takes the height of its content when it sits in a frame of a page,
// and scrolls in a frame of the frameset.
function resize() {
    if (window.frameElement && window.frameElement.tagName == "IFRAME") window.frameElement.style.height = document.body.scrollHeight + "px";
    else document.body.style.overflow = "auto";
}
// Opens the next step of an upload that came back to the list (uploaddata holds its file); no page of
// the site hands one back here, so there is none to open.
function opennextupload() {
}
