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
<% if (Action == "addeventalert" || Action == "getalertdetails") { %>
<form id="frmEventAlert" class="frmConfigPopup" autocomplete="off">
    <label style="width: 120px;">Alert name:</label>
    <input type="text" name="Alertname" class="required stylish" style="width: 240px;" value="<%: EventAlert == null ? "" : EventAlert["alertName"] %>" />
    <br class="clear" />
    <label style="width: 120px;">E-mail group:</label>
    <select name="Mailgroup" class="stylish"><option value=""></option>
    <% foreach (System.Data.DataRow group in Mailgroups.Rows) { %>
        <option value="<%: group["Mailgroup"] %>" <%= EventAlert != null && EventAlert["Mailgroup"].ToString() == group["Mailgroup"].ToString() ? "selected=\"selected\"" : "" %>><%: group["Mailgroup"] %></option>
    <% } %>
    </select>
    <br class="clear" />
    <table id="tblAlertDetails">
        <thead><tr><th>Compare</th><th>Operator</th><th>Value</th></tr></thead>
        <tbody>
    <% for (int i = 0; i < EventFilters.Rows.Count + 3; i++) { System.Data.DataRow filter = i < EventFilters.Rows.Count ? EventFilters.Rows[i] : null; %>
            <tr>
                <td><select name="compare" class="stylish"><% for (int c = 1; c < EventCompares.Length; c++) { %><option value="<%= c %>" <%= filter != null && filter["compare"].ToString() == c.ToString() ? "selected=\"selected\"" : "" %>><%= EventCompares[c] %></option><% } %></select></td>
                <td><select name="operator" class="stylish"><% for (int o = 1; o < EventOperators.Length; o++) { %><option value="<%= o %>" <%= filter != null && filter["operator"].ToString() == o.ToString() ? "selected=\"selected\"" : "" %>><%= EventOperators[o] %></option><% } %></select></td>
                <td><input type="text" name="compareValue" class="stylish specialsigns" style="width: 200px;" value="<%: filter == null ? "" : filter["compareValue"] %>" /></td>
            </tr>
    <% } %>
        </tbody>
    </table>
</form>
<% } %>
