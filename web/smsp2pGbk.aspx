<%@ Page Language="C#" AutoEventWireup="true" ResponseEncoding="gb2312" Inherits="smsp2pGbk" %>
