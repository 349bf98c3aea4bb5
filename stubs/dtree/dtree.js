// Stand-in for dTree, the JavaScript tree library (js/dtree.js) that the contact list (cgroups.aspx) draws its
// group tree with; no registry serves it. start.sh serves this file at js/dtree.js.
// It keeps the calls the page makes: new dTree(name); add(id, pid, groupid, name, url, delurl, sendurl, title);
// document.write(tree), which draws each node under its parent as a nested list: the name linking to url,
// then a 删除 link (asking first) where delurl is given and a 发送 link to sendurl.
function dTree(name) {
    this.name = name;
    this.nodes = [];
}
dTree.prototype.add = function (id, pid, groupid, name, url, delurl, sendurl, title) {
    this.nodes.push({ id: id, pid: pid, name: name, url: url, delurl: delurl, sendurl: sendurl, title: title || name });
};
dTree.prototype.esc = function (s) {
    return String(s).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/"/g, "&quot;");
};
dTree.prototype.draw = function (pid) {
    var s = "";
    for (var i = 0; i < this.nodes.length; i++) {
        var n = this.nodes[i];
        if (n.pid != pid) continue;
        s += "<li><a href=\"" + this.esc(n.url) + "\" title=\"" + this.esc(n.title) + "\">" + this.esc(n.name) + "</a>";
        if (n.delurl) s += " <a href=\"" + this.esc(n.delurl) + "\" onclick=\"return confirm('确定删除该组及组内的联系人?')\">删除</a>";
        if (n.sendurl) s += " <a href=\"" + this.esc(n.sendurl) + "\">发送</a>";
        s += this.draw(n.id) + "</li>";
    }
    return s == "" ? "" : "<ul>" + s + "</ul>";
};
dTree.prototype.toString = function () {
    return this.draw(-1);
};
