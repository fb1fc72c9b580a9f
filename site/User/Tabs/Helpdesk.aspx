<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Tabs_Helpdesk" %>
<div id="userdata<%: (int)LS.Enums.AdUserDataType.HelpdeskProfile %>" class="userdataTab">
    <% if (HdUserData.Rows.Count > 0) {
           var hdUser = HdUserData.Rows[0]; %>
    <table border="0" cellpadding="2" cellspacing="0">
        <tr><td class="lef">Name</td><td class="lef"><a href="<%= LS.General.PathPrefix() %>hduser.aspx?uid=<%: hdUser["userid"] %>"><%: hdUser["name"] %></a></td></tr>
        <tr><td class="lef">Email</td><td class="lef"><%: hdUser["email"] %></td></tr>
        <tr><td class="lef">Telephone</td><td class="lef"><%: hdUser["telephone"] %></td></tr>
        <tr><td class="lef">Company</td><td class="lef"><%: hdUser["company"] %></td></tr>
        <tr><td class="lef">Department</td><td class="lef"><%: hdUser["department"] %></td></tr>
    </table>
    <% if (Tickets.Rows.Count > 0) { %>
    <table width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml">
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Ticket</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Date</td>
            <td valign="middle" class="tblcell" style="width: 100%">Subject</td>
        </tr>
        <% foreach (System.Data.DataRow ticket in Tickets.Rows) { %>
        <tr>
            <td class="lef"><a href="<%= LS.General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%: ticket["ticketid"] %>"><%: ticket["ticketid"] %></a></td>
            <td class="lef" style="white-space: nowrap;"><%: ticket["date"] %></td>
            <td class="lef"><%: ticket["subject"] %></td>
        </tr>
        <% } %>
    </table>
    <% } %>
    <% } %>
</div>
