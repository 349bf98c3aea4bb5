<%@ WebService Language="C#" Class="SmSWebService" %>
