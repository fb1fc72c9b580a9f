<%@ Page Language="C#" Inherits="Widgets_MonthlyTickets" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>


<script type="text/javascript">
    $(document).ready(function () {
        $('#WTitle<%= TabControlID %>', window.top.document).html("<%= title %>");
    });
    $(document).on('click', '#monthlytbl<%= TabControlID %> tbody tr', function () {
        if ($(this).hasClass('statebluebg')) $(this).removeClass('statebluebg');
        else {
            $('#monthlytbl<%= TabControlID %> tbody tr').removeClass('statebluebg');
            $(this).addClass('statebluebg');
        }
    });
</script>
<style type="text/css">
    #WidgetForm .configtable .monthamount 
    {
        text-align: center;
        font-weight: bold;   
    }
    .statebluebg 
    {
        background-color: #ddeeff;   
    }
</style>
<form id="WidgetForm" runat="server" target="frmwidget">
    <div class="dragbox-content"  style="padding: 0;">

        <div class="editpanel" style="display: none">
            <table border="0" cellspacing="2" cellpadding="2">
              <tr>
                <td><%= LS.Tr.Do("Report", LS.Tr.TranslationEncoding.Html) %>:</td>
                <td>
                  <asp:DropDownList ID="monthwidgettype" runat="server" />
                </td>
              </tr>
              <tr>
                <td valign="top"><%= LS.Tr.Do("Year", LS.Tr.TranslationEncoding.Html) %>:</td>
                <td>
                    <asp:DropDownList ID="monthwidgetyear" runat="server" />
                </td>
              </tr>
              <tr>
                <td>&nbsp;</td>
                <td>
                  <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" />      
                </td>
              </tr>
            </table>
        </div>
        <% if (data.Rows.Count == 0)
           { %>
            <span style="color: red;"><%= LS.Tr.Do("No data to display", LS.Tr.TranslationEncoding.Html) %>.</span>    
        <% }
           else
           { %>
            <div style="float: left; overflow-y: auto; overflow-x: auto; width: 100%;">
                <table id="monthlytbl<%= TabControlID %>" class="configtable" style="margin-left: 15px; margin-bottom: 10px; margin-top: 15px; border-collapse: collapse;">
                    <thead>
                        <tr>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Type", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Jan", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Feb", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Mar", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Apr", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("May", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Jun", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Jul", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Aug", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Sep", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Oct", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Nov", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Dec", LS.Tr.TranslationEncoding.Html) %></th>
                            <th style="padding: 2px 5px;"><%= LS.Tr.Do("Total", LS.Tr.TranslationEncoding.Html) %></th>
                        </tr>
                    </thead>
                    <tbody>
                        <%
                            int month = 1;
                            int rowTotal = 0;
                            int[] monthTotals = new int[12];
                            bool currentYear = year == DateTime.Now.Year;
                            string elementId = "0";
                            for (int i = 0; i < 12; i++)
                                monthTotals[i] = 0;

                            for (int row = 0; row < data.Rows.Count; row++)
                            {
                                if (row != 0 && data.Rows[row]["elementid"].ToString() != data.Rows[row - 1]["elementid"].ToString())
                                {
                                    for (int rest = int.Parse(data.Rows[row - 1]["month"].ToString()); rest < 12; rest++)
                                    {
                                        %><td class="monthamount"><%= (currentYear && rest >= DateTime.Now.Month) ? "/" : "0" %></td><%
                                    }
                        %>
                                <td class="monthamount" style="border-left: 2px solid #B6B6B6; color: #5555aa;">
                                    <a style="color: #5555aa;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?<%= elementtype %>=<%= elementId %>&year=<%= year %>"><%= rowTotal %></a>
                                </td>
                                </tr>
                            <%
                                }
                                if (row == 0 || data.Rows[row]["elementid"].ToString() != data.Rows[row - 1]["elementid"].ToString())
                                {
                                    month = 1;
                                    rowTotal = 0;
                            %>
                                <tr>
                                    <td>
                                        <table>
                                            <tr>
                                                <%
                                                    switch (monthwidgettype.SelectedValue)
                                                    {
                                                        case "3":
                                                %>
                                                            <td style="border: none;"><img style="float: left;" alt="" src="<%= LS.General.PathPrefix() %>helpdesk/icons/<%= data.Rows[row]["icon"] %>"/></td>
                                                            <td style="border: none;"><a style="color: <%: LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Color, data.Rows[row]["elementid"].ToString(), null) %>; font-weight: bold;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?type=<%= data.Rows[row]["elementid"] %>"><%: LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, data.Rows[row]["elementid"].ToString(), null) %></a></td>
                                                           <%
                                                            break;
                                                        case "4":
                                                %>
                                                            <td style="border: none;"><img style="float: left;" alt="" src="<%= LS.General.PathPrefix() %>images/<%= data.Rows[row]["icon"] %>"/></td>
                                                            <td style="border: none;"><a style="color: #000000; font-weight: bold;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?src=<%= data.Rows[row]["elementid"] %>"><%= LS.Tr.Do(data.Rows[row]["name"].ToString(), LS.Tr.TranslationEncoding.Html) %></a></td>
                                                           <%
                                                            break;
                                                        default:
                                                %>
                                                            <td style="border: none;">
                                                                <img alt="" src="<%= LS.General.PathPrefix() %>images/bar.png"/>
                                                            </td>
                                                            <td style="border: none;"><a style="color: <%: LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketPriority, LS.Enums.TranslationAttribute.Color, data.Rows[row]["elementid"].ToString(), null) %>; font-weight: bold;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?prio=<%= data.Rows[row]["elementid"] %>"><%: LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketPriority, LS.Enums.TranslationAttribute.Name, data.Rows[row]["elementid"].ToString(), null) %></a></td>
                                                            <%
                                                            break;
                                                    }
                                                    elementId = data.Rows[row]["elementid"].ToString();
                                                %>
                                            </tr>
                                        </table>
                                    </td>
                            <%
                                }
                                while (month < int.Parse(data.Rows[row]["month"].ToString()))
                                {
                                    month++;
                            %>
                                <td  class="monthamount">0</td>
                            <%
                                }
                            %>
                            <td class="monthamount">
                                <a style="color: #5555aa;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?<%= elementtype %>=<%= elementId %>&year=<%= year %>&month=<%= month %>"><%= data.Rows[row]["total"] %></a>
                            </td>
                            <%
                                monthTotals[int.Parse(data.Rows[row]["month"].ToString()) - 1] += int.Parse(data.Rows[row]["total"].ToString());
                                rowTotal += int.Parse(data.Rows[row]["total"].ToString());
                                month++;
                            }
                            while (month < 13)
                            {
                                month++;
                        %>
                            <td class="monthamount"><%= (!currentYear || month <= DateTime.Now.Month + 1) ? "0" : "/" %></td>
                        <%
                            }
                        %>
                        <td class="monthamount" style="border-left: 2px solid #B6B6B6; color: #5555aa;">
                            <a style="color: #5555aa;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?<%= elementtype %>=<%= elementId %>&year=<%= year %>"><%= rowTotal %></a>
                        </td>
                        </tr>
                        <tr style="font-weight: bold; border-top: 2px solid #B6B6B6;">
                            <td>&nbsp;<%= LS.Tr.Do("Total", LS.Tr.TranslationEncoding.Html) %></td>
                            <%
                                int grandTotal = 0;
                                for (int m = 0; m < 12; m++)
                                {
                                    grandTotal += monthTotals[m];
                            %>
                                <td class="monthamount" style="color: #5555aa;">
                                    <% if (currentYear && m + 1 > DateTime.Now.Month)
                                       { %>
                                        /
                                    <% }
                                       else
                                       { %>
                                        <a style="color: #5555aa;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?year=<%= year %>&month=<%= m + 1 %>"><%= monthTotals[m].ToString() %></a>
                                    <% } %>
                                </td>
                            <%
                                }
                            %>
                            <td class="monthamount" style="border-left: 2px solid #B6B6B6; color: #5555aa; font-weight: 800;">
                                <a style="color: #5555aa;" href="<%= LS.General.PathPrefix() %>helpdesk/Tickets.aspx?all=1&year=<%= monthwidgetyear.SelectedValue %>"><%= grandTotal %></a>
                            </td>
                        </tr>
                    </tbody>
                </table>
            </div>
        <% } %>
    </div>
</form>
