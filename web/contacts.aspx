<%@ Page Language="C#" %>
<%-- contacts.aspx (050_part) is left out of the build; the address book list that does its job is customer.aspx --%>
<% Response.Redirect("customer.aspx" + Request.Url.Query); %>
