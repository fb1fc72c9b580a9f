<%@ Page Language="C#" AutoEventWireup="true" Inherits="uptime" %>
<table width="100%" border="0" cellpadding="2" cellspacing="0">
    <% foreach (System.Data.DataRow row in DsAsset.Rows) { %>
    <tr>
        <td class="lef" style="white-space: nowrap">Last seen</td>
        <td class="lef" width="100%"><%: row["Lastseen"] %></td>
    </tr>
    <% } %>
</table>
