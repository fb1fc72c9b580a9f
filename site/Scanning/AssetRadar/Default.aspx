<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_AssetRadar_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Asset Radar | Scanning</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <% if (string.IsNullOrEmpty(Request["server"]))
           Server.Execute(LS.General.PathPrefix() + "Scanning/AssetRadar/Servers.aspx");
       else
           Server.Execute(LS.General.PathPrefix() + "Scanning/AssetRadar/SingleServer.aspx?server=" + HttpUtility.UrlEncode(ServerName)); %>
</asp:Content>
