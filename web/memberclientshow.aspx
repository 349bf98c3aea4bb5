<%@ Page Language="C#" %>
<%-- memberclientshow.aspx exists nowhere; the page that shows and edits a member client is memberclientedit.aspx --%>
<% Response.Redirect("memberclientedit.aspx" + Request.Url.Query); %>
