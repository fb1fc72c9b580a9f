<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_Unresolved" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>

<script type="text/javascript">
    $(document).ready(function () {
        $(document).off('click', '#slawidgettbl<%= TabControlID %> label');
        $(document).on('click', '#slawidgettbl<%= TabControlID %> label', function () {
            $(this).parent().parent().find('input').trigger('click');
        });

        $('#WTitle<%= TabControlID %>').html("<%= title %> (<%= tickets.Rows.Count %>)");

        $(document).off('change', '#slawidgettbl<%= TabControlID %> input');
        $(document).on('change', '#slawidgettbl<%= TabControlID %> input', function () {
            if (!$('#slawidgettbl<%= TabControlID %> #resolved').prop('checked') && !$('#slawidgettbl<%= TabControlID %> #initial').prop('checked')) $(this).prop('checked', true);
        });
    });
        
</script>
<style type="text/css">
    #unresolvedtbl<%= TabControlID %> p
    {
        border-bottom: 1px solid #D3D3D3;
        font-size: 13px;
        font-weight: bold;
        margin: 0;
        padding: 5px;
    }

    #unresolvedtbl<%= TabControlID %> 
    {
        width: 100%;
    }
    #unresolvedtbl<%= TabControlID %>  a > span:first-child
    {
        padding-top: 5px;
        padding-bottom: 10px;
        width: 140px;
    }
    #unresolvedtbl<%= TabControlID %>  tbody tr td:first-child img
    {
        margin-left: 3px;
    }
    #unresolvedtbl<%= TabControlID %>  a:hover
    {
        text-decoration: none;
        -webkit-user-select: none;
        -khtml-user-select: none;
        -moz-user-select: none;
        -o-user-select: none;
        user-select: none;
    }
    #unresolvedtbl<%= TabControlID %>  tr:hover
    {
        background-color: #f5f5f5;
    }
</style>
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content"  style="padding: 0;">

        <div class="editpanel" style="display: none">
            <table id="slawidgettbl<%= TabControlID %>">
                <tr>
                    <td><input type="checkbox" id="initial" name="initial" runat="server" /></td>
                    <td><label><%= Tr.Do("Show initial response needed") %></label></td>
                </tr>
                <tr>
                    <td><input type="checkbox" id="resolved" name="resolved" runat="server" /></td>
                    <td><label><%= Tr.Do("Show resolution needed") %></label></td>
                </tr>
            </table>
            <table border="0" cellspacing="2" cellpadding="2">
                <tr>
                    <td><label><%= Tr.Do("Height") %>:</label></td>
                    <td><input type="text" id="slawidgetheight" name="slawidgetheight" runat="server" class="number" style="width: 50px;" />&nbsp;px</td>
                </tr>
                <tr>
                    <td>&nbsp;</td>
                    <td>
                        <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" />      
                    </td>
                </tr>
            </table>
        </div>

        <div style="float: left; overflow-y: auto; overflow-x: hidden; height: <%= HttpUtility.HtmlEncode(slawidgetheight.Value) %>px; width: 100%;">
            <table id="unresolvedtbl<%= TabControlID %>" style="width: 100%; margin-top:5px;">
                <tbody>
                    <% foreach (DataRow row in tickets.Rows) { %>
                        <tr class="popup" rel="hdi||<%= row["ticketid"] %>" data-tid="<%= row["ticketid"] %>">
                            <td width="100%" style="border-bottom: 1px solid #D3D3D3;">
                                <a href="<%= General.PathPrefix() %>helpdesk/ticket.aspx?tid=<%= row["ticketid"] %>" style="color: black;">
                                    <table>
                                        <tr>
                                            <td valign="top"><img style="margin-top: 1px;" src="<%= General.PathPrefix() %>images/layout.png" alt=""></td>
                                            <td>
                                                <b>#<%= row["ticketid"] %>: <%= HttpUtility.HtmlEncode(row["subject"]) %></b>
                                                <br/>
                                                    <%
                                                        TimeSpan remaining = (DateTime)row["slatime"] - (DateTime)row["datenow"];
                                                        int sign = remaining.Ticks < 0 ? -1 : 1;
                                                        string color = remaining.Days * sign == 0 && remaining.Hours * sign == 0 && remaining.Minutes * sign < 31 || sign == -1 ? "#ff0000" : "#000000";
                                                    %>
                                                <span title="<%= !bool.Parse(row["resolvecalc"].ToString()) ? Tr.Do("Initial response time") : Tr.Do("Resolve time") %>" style="color: <%= color %>;"><img style="margin-right: 5px;" align="absbottom" alt="" src="<%= General.PathPrefix() %>images/<%= !bool.Parse(row["resolvecalc"].ToString()) ? "clock_green" : "alarm-clock-select-remain" %>.png"/><b style="margin-right: 2px;"><%= (sign < 0 ? "- " : "") + remaining.Days * sign + " " + Tr.Do("days") + ", " + remaining.Hours * sign + " " + Tr.Do("hours") + ", " + remaining.Minutes * sign + " " + Tr.Do("minutes") %></b><b style="font-weight: normal; font-size: 10px;">(<%= HttpUtility.HtmlEncode(row["slaname"]) %>)</b></span>
                                            </td>
                                        </tr>
                                    </table>
                                </a>
                            </td>
                        </tr>
                    <% } %>
                </tbody>
            </table>
        </div>
    </div>
</form>
