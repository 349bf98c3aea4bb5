<%@ WebService Language="C#" Class="SmSWmgwWebService" %>
