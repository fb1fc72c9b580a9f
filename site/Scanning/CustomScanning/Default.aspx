<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_CustomScanning_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Custom Scanning | Scanning</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Files</h2>
    <table id="filetable" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Enabled</td><td class="tblcell">File</td></tr>
        <% foreach (System.Data.DataRow row in TsysFiles.Rows) { %>
        <tr><td class="lef"><input type="checkbox" disabled="disabled" <%= ConvertChecked(row["Enabled"].ToString()) %> /></td><td class="lef"><%: row["decodedname"] %></td></tr>
        <% } %>
    </table>
    <h2>Registry</h2>
    <table id="registrytable" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Enabled</td><td class="tblcell">Root key</td><td class="tblcell">Path</td><td class="tblcell">Value</td></tr>
        <% foreach (System.Data.DataRow row in TsysRegistry.Rows) { %>
        <tr><td class="lef"><input type="checkbox" disabled="disabled" <%= ConvertChecked(row["Enabled"].ToString()) %> /></td><td class="lef"><%: row["Rootkey"] %></td><td class="lef"><%: row["Regpath"] %></td><td class="lef"><%: row["Regvalue"] %></td></tr>
        <% } %>
    </table>
    <h2>Ignored events</h2>
    <table id="eventignoretable" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Source</td><td class="tblcell">Event code</td></tr>
        <% foreach (System.Data.DataRow row in Tsyseventignore.Rows) { %>
        <tr><td class="lef"><%: row["sourceName"] %></td><td class="lef"><%: row["eventCode"] %></td></tr>
        <% } %>
    </table>
    <p><a class="btn" href="<%= LS.General.PathPrefix() %>Scanning/CustomScanning/CustomScanningActions.aspx">Add file or registry value</a></p>
</asp:Content>
