<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_TicketContent_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Ticket Content | Configuration</title>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <% foreach (var list in new[] {
           new { Title = "Ticket types", Rows = DsTypes, Name = "typename" },
           new { Title = "Ticket states", Rows = DsStates, Name = "statename" },
           new { Title = "Priorities", Rows = DsPriorities, Name = "name" },
           new { Title = "Agents", Rows = DsAgents, Name = "name" },
           new { Title = "Teams", Rows = DsTeams, Name = "teamname" },
           new { Title = "Template categories", Rows = DsTemplateCategories, Name = "name" } }) { %>
    <h2><%: list.Title %></h2>
    <table class="configtable" border="0" cellpadding="2" cellspacing="0">
        <% foreach (System.Data.DataRow row in list.Rows.Rows) { %>
        <tr><td class="lef"><%: row[list.Name] %></td></tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
