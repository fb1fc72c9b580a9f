<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="Configuration_UserPages_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>User Pages | Configuration</title>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <h2>User actions</h2>
    <table class="configtable" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Order</td><td class="tblcell" width="100%">Action</td></tr>
        <% foreach (System.Data.DataRow row in Tsysuseractions.Rows) { %>
        <tr><td class="lef"><%: row["sortorder"] %></td><td class="lef"><%: row["Action"] %></td></tr>
        <% } %>
    </table>
    <h2>Icons</h2>
    <% foreach (var icon in Iconlist) { %>
    <img src="<%= LS.General.PathPrefix() %>actions/<%: icon.Name %>" alt="<%: icon.Name %>" title="<%: icon.Name %>" width="16" height="16" />
    <% } %>
</asp:Content>
