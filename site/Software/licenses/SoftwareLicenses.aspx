<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" Inherits="Software_licenses_SoftwareLicenses" EnableEventValidation="false" ResponseEncoding="utf-8" EnableViewState="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Purchased Licenses | Software</title>
    <script type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a.licensetrackSoftware").addClass("active");
        });
    </script>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <table id="softwarelicenses" width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml">
            <% foreach (System.Data.DataColumn column in TblLicenses.Columns) { %>
            <td valign="middle" class="tblcell" style="white-space: nowrap"><%: column.ColumnName %></td>
            <% } %>
        </tr>
        <% foreach (System.Data.DataRow row in TblLicenses.Rows) { %>
        <tr>
            <% foreach (object cell in row.ItemArray) { %>
            <td class="lef"><%: cell %></td>
            <% } %>
        </tr>
        <% } %>
    </table>
</asp:Content>
