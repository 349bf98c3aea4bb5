<%@ Page Language="C#" AutoEventWireup="true" Inherits="_downloaddata" %><% getList(); %>
