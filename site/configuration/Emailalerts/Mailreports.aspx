<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_Emailalerts_Mailreports" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<form id="frmMailreports" class="frmConfigPopup">
    <% if (Reports.Rows.Count == 0) { %><p>Every report is e-mailed or exported already.</p><% } %>
    <table>
    <% for (int i = 0; i < Reports.Rows.Count; i++) { %>
        <tr>
            <td><input type="checkbox" name="reportquery" id="mailreport<%= i %>" value="<%= HttpUtility.HtmlAttributeEncode(Reports.Rows[i]["Reportquery"].ToString()) %>" /></td>
            <td><label for="mailreport<%= i %>"><%= HttpUtility.HtmlEncode(Reports.Rows[i]["Reporttitle"]) %></label></td>
        </tr>
    <% } %>
    </table>
</form>
