<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_HelpdeskReport" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<script type="text/javascript">
    $(document).ready(function () {
        $('#WTitle<%= TabControlID %>', window.top.document).text("<%= HttpUtility.JavaScriptStringEncode(title) %> (<%= count %>)");
    });
</script>
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content">
        <div class="editpanel" style="display: none">
            <table border="0" cellspacing="2" cellpadding="2">
                <tr>
                    <td><%= LS.Tr.Do("Report", LS.Tr.TranslationEncoding.Html) %>:</td>
                    <td><asp:DropDownList ID="report" runat="server" /></td>
                </tr>
                <tr>
                    <td><%= LS.Tr.Do("Height", LS.Tr.TranslationEncoding.Html) %>:</td>
                    <td><asp:TextBox ID="txtheight" runat="server" CssClass="number" style="width: 50px;" />&nbsp;px</td>
                </tr>
                <tr>
                    <td><%= LS.Tr.Do("Rows", LS.Tr.TranslationEncoding.Html) %>:</td>
                    <td><asp:TextBox ID="txtTop" runat="server" CssClass="number" style="width: 50px;" /></td>
                </tr>
                <tr>
                    <td>&nbsp;</td>
                    <td><asp:Button ID="save" runat="server" CssClass="widgetssavebutton" /></td>
                </tr>
            </table>
        </div>
        <% if (errormessage != "") { %>
            <span style="color: red;"><%= HttpUtility.HtmlEncode(errormessage) %></span>
        <% } else { %>
            <div style="overflow: auto; height: <%= HttpUtility.HtmlEncode(height) %>px; width: 100%;">
                <table class="widget2table" width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr>
                        <% foreach (DataColumn column in result.Columns) { %><th align="left"><%= HttpUtility.HtmlEncode(column.ColumnName) %></th><% } %>
                    </tr>
                    <% foreach (DataRow row in result.Rows) { %>
                        <tr<% if (hasthestate && row["thestate"].ToString() != "1") { %> style="color: gray;"<% } %>>
                            <% foreach (DataColumn column in result.Columns) { %>
                                <td><% if (hasassetid && column.ColumnName.Equals("assetid", StringComparison.OrdinalIgnoreCase)) { %><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.UrlEncode(row[column].ToString()) %>"><%= HttpUtility.HtmlEncode(row[column]) %></a><% } else { %><%= HttpUtility.HtmlEncode(row[column]) %><% } %></td>
                            <% } %>
                        </tr>
                    <% } %>
                </table>
            </div>
        <% } %>
    </div>
</form>
