<%@ Page Language="C#" AutoEventWireup="true" Inherits="p2p" %>
