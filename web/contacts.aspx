<%@ Page Language="C#" %>
<%-- contacts.aspx.cs is left out of the build; the address book list that does its job is customer.aspx --%>
<% Response.Redirect("customer.aspx" + Request.Url.Query); %>
