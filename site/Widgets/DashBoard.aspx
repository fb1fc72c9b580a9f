<%@ Page Language="C#" AutoEventWireup="true" Inherits="DashBoard" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content">
        <div class="editpanel" style="display: none">
            <table border="0" cellspacing="2" cellpadding="2">
                <tr>
                    <td><%= LS.Tr.Do("Page", LS.Tr.TranslationEncoding.Html) %>:</td>
                    <td><asp:DropDownList ID="SelectPage" runat="server" /></td>
                </tr>
                <tr>
                    <td>&nbsp;</td>
                    <td><asp:Button ID="save" runat="server" CssClass="widgetssavebutton" /></td>
                </tr>
            </table>
        </div>
        <% if (dsreports.Rows.Count == 0) { %>
            <span style="color: red;"><%= LS.Tr.Do("No data to display", LS.Tr.TranslationEncoding.Html) %>.</span>
        <% } else { %>
            <table class="widget2table" width="100%" border="0" cellpadding="0" cellspacing="0">
                <% foreach (DataRow row in dsreports.Rows) { %>
                    <tr>
                        <td align="left"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=<%= HttpUtility.UrlEncode(row["HomepageQuery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(row["Reporttitle"].ToString()) %>"><%= HttpUtility.HtmlEncode(row["Reporttitle"]) %></a></td>
                    </tr>
                <% } %>
            </table>
        <% } %>
        <% if (AlertReportRefresh > 0) { %><%= AutoRefresh(AlertReportRefresh) %><% } %>
    </div>
</form>
