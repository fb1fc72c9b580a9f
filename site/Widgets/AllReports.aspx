<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_AllReports" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content">
        <div class="editpanel" style="display: none">
            <table border="0" cellspacing="2" cellpadding="2">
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
        <% if (empty) { %>
            <span style="color: red;"><%= LS.Tr.Do("No data to display", LS.Tr.TranslationEncoding.Html) %>.</span>
        <% } else { %>
            <div style="overflow-y: auto; overflow-x: hidden; height: <%= height %>px; width: 100%;">
                <table class="widget2table" width="100%" border="0" cellpadding="0" cellspacing="0">
                    <% foreach (DataRow row in reports.Rows) { %>
                        <tr>
                            <td align="left"><a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=<%= HttpUtility.UrlEncode(row["Reportquery"].ToString()) %>&amp;title=<%= HttpUtility.UrlEncode(row["Reporttitle"].ToString()) %>"><%= HttpUtility.HtmlEncode(row["Reporttitle"]) %></a></td>
                            <td align="right" width="50"><%= HttpUtility.HtmlEncode(row["total"]) %></td>
                        </tr>
                    <% } %>
                </table>
            </div>
        <% } %>
    </div>
</form>
