<%@ Page Language="C#" AutoEventWireup="true" Inherits="_blackSeg" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>屏蔽号段设置</title>
</head>
<body>
    <form method="post" action="blackSeg.aspx?action=config">
        屏蔽号段:<textarea name="mobile" id="mobile" class="e_sort" rows="10" cols="60"><%: mobile %></textarea>
        <input type="submit" value="保存" />
    </form>
</body>
</html>
