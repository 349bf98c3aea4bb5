<%@ Page Language="C#" AutoEventWireup="true" Inherits="parentdftaskexcel" %>
