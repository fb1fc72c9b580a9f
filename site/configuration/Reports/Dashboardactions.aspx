<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_Reports_Dashboardactions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<% if (Action == "addpage") { %>
<form id="frmDashboardPage" class="frmConfigPopup" autocomplete="off">
    <label style="width: 110px;">Page name:</label>
    <input type="text" name="Pagename" class="required stylish" style="width: 240px;" />
    <br class="clear" />
    <label style="width: 110px;">Image:</label>
    <input type="text" name="image" class="stylish" style="width: 240px;" title="An image file of the images folder" />
    <br class="clear" />
</form>
<% } else if (Action == "addreport") { %>
<form id="frmDashboardReports" class="frmConfigPopup">
    <% if (Reports.Rows.Count == 0) { %><p>There are no reports.</p><% } %>
    <select name="reports" multiple="multiple" size="15" class="stylish" style="width: 400px;">
    <% foreach (System.Data.DataRow row in Reports.Rows) { %>
        <option value="<%: row["Reportquery"] %>"><%: row["Reporttitle"] %></option>
    <% } %>
    </select>
</form>
<% } %>
