<%@ Page Language="C#" AutoEventWireup="true" Inherits="_excel_mmsstatuscountexcel" %>
