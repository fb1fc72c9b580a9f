<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_FollowUp" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<script type="text/javascript">
    $(document).ready(function () {
        $('#WTitle<%= TabControlID %>', window.top.document).html("<%= title %> (<%= tickets.Rows.Count %>)");
    });
</script>
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content">
        <div class="editpanel" style="display: none">
            <table border="0" cellspacing="2" cellpadding="2">
                <tr>
                    <td><%= LS.Tr.Do("Report", LS.Tr.TranslationEncoding.Html) %>:</td>
                    <td><select name="report"><%= options %></select></td>
                </tr>
                <tr>
                    <td><%= LS.Tr.Do("Height", LS.Tr.TranslationEncoding.Html) %>:</td>
                    <td><input type="text" name="height" value="<%= height %>" class="number" style="width: 50px;" />&nbsp;px</td>
                </tr>
                <tr>
                    <td>&nbsp;</td>
                    <td><asp:Button ID="save" runat="server" CssClass="widgetssavebutton" /></td>
                </tr>
            </table>
        </div>
        <div style="overflow-y: auto; overflow-x: hidden; height: <%= height %>px; width: 100%;">
            <table id="followuptbl<%= TabControlID %>" width="100%" border="0" cellpadding="2" cellspacing="0">
                <% foreach (DataRow row in tickets.Rows) { %>
                    <tr class="popup" rel="hdi||<%= row["ticketid"] %>" data-tid="<%= row["ticketid"] %>">
                        <td><a href="<%= LS.General.PathPrefix() %>helpdesk/ticket.aspx?tid=<%= row["ticketid"] %>">#<%= row["ticketid"] %>: <%= HttpUtility.HtmlEncode(row["subject"]) %></a></td>
                        <td><%= HttpUtility.HtmlEncode(row["statename"]) %></td>
                        <td align="right"><%= HttpUtility.HtmlEncode(row["date"]) %></td>
                    </tr>
                <% } %>
            </table>
        </div>
    </div>
</form>
