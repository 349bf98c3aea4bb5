// The site's dialog: JqueryDialog.Open shows a page in a framed box over the current one; the page in it
// reaches the page below as parent (parent.locationframehref, parent.JqueryDialog.Close).
var JqueryDialog = {
    Open: function (title, url, width, height) {
        JqueryDialog.Close();
        var box = document.createElement("div");
        box.id = "jqmodalDialog";
        box.style.cssText = "position:absolute;left:20px;top:" + (document.documentElement.scrollTop + document.body.scrollTop + 20)
            + "px;z-index:1000;background:#fff;border:1px solid #666;width:" + width + "px";
        var bar = document.createElement("div");
        bar.style.cssText = "background:#ddd;padding:4px";
        var close = document.createElement("a");
        close.href = "#";
        close.style.cssText = "float:right";
        close.appendChild(document.createTextNode("关闭"));
        close.onclick = function () { JqueryDialog.Close(); return false; };
        bar.appendChild(close);
        bar.appendChild(document.createTextNode(title));
        var frame = document.createElement("iframe");
        frame.name = "jqmodalDialogFrame";
        frame.frameBorder = "0";
        frame.style.cssText = "width:100%;border:0;height:" + height + "px";
        frame.src = url;
        box.appendChild(bar);
        box.appendChild(frame);
        document.body.appendChild(box);
    },
    Close: function () {
        var box = document.getElementById("jqmodalDialog");
        if (box) box.parentNode.removeChild(box);
    }
};
