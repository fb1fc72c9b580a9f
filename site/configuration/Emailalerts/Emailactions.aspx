<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_Emailalerts_Emailactions" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<% if (Action == "addmailgroup") { %>
<form id="frmMailgroup" class="frmConfigPopup" autocomplete="off">
    <label style="width: 120px;">Group:</label>
    <input type="text" name="Mailgroup" class="required stylish" style="width: 240px;" maxlength="250" />
    <br class="clear" />
    <label style="width: 120px;">E-mail addresses:</label>
    <input type="text" name="Members" class="stylish" style="width: 240px;" title="Separate the addresses with a semicolon (;)." />
    <br class="clear" />
</form>
<% } else if (Action == "addtimeschedules") { %>
<form id="frmTimeSchedules" class="frmConfigPopup">
    <input type="hidden" id="tempSelectedTimeSchedules" value="<%= HttpUtility.HtmlAttributeEncode(SelectedSchedules) %>" />
    <% if (Schedules.Rows.Count == 0) { %><p>There are no time schedules.</p><% } %>
    <table id="tblTimeSchedules">
    <% foreach (System.Data.DataRow row in Schedules.Rows) { %>
        <tr id="timeschedule_<%= row["ScheduleId"] %>">
            <td><input type="checkbox" class="timeschedule" <%= SelectedSchedules.Contains("\"timeschedule_" + row["ScheduleId"] + "\"") ? "checked=\"checked\"" : "" %> /></td>
            <td><%= HttpUtility.HtmlEncode(row["ScheduleName"]) %></td>
        </tr>
    <% } %>
    </table>
    <script type="text/javascript">
        $('#tblTimeSchedules input.timeschedule').on('change', function () {
            var selected = JSON.parse($('#tempSelectedTimeSchedules').val() || '{}');
            var row = $(this).closest('tr');
            if (this.checked) selected[row.attr('id')] = row.find('td:nth-child(2)').text();
            else delete selected[row.attr('id')];
            $('#tempSelectedTimeSchedules').val(JSON.stringify(selected));
        });
    </script>
</form>
<% } %>
