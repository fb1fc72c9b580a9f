<%@ Page Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" AutoEventWireup="true" Inherits="helpdesk_Ticket" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Import Namespace="LS" %>
<asp:Content ContentPlaceHolderID="helpdeskhead" runat="server">
    <title>#<%= ticket["ticketid"] %>: <%: ticket["subject"] %></title>
    <script type="text/javascript">
        window.ticketid = '<%= ticket["ticketid"] %>';
        window.ticketstateid = '<%= ticket["ticketstateid"] %>';
        window.isagent = <%= isagent ? "true" : "false" %>;
    </script>
    <script type="text/javascript" src="<%= General.PathPrefix() %>js/ticket.js.aspx?access=1&amp;tid=<%= ticket["ticketid"] %>"></script>
</asp:Content>
<asp:Content ContentPlaceHolderID="helpdeskcontent" runat="server">
    <h2 id="ticketsubject">#<%= ticket["ticketid"] %>: <%: ticket["subject"] %></h2>
    <span class="Cstate" style="<%: LS.WS.HelpdeskActions.GetStateStyle(ticket["ticketstateid"].ToString(), "") %>"><%: states[(int)ticket["ticketstateid"]].GetNameTranslation(LS.User.Current().Lang) %></span>
    <div id="description"><%= description %></div>
    <div id="notes"><% Server.Execute(General.PathPrefix() + "helpdesk/TicketNotes.aspx?tid=" + ticket["ticketid"]); %></div>
    <form id="frmmail" method="post" action="<%= General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%= ticket["ticketid"] %>" enctype="multipart/form-data">
        <textarea id="txtmail" name="txtmail"></textarea>
        <% if (isagent) { %>
        <select id="notetype" name="notetype"><option value="1"><%= Tr.Do("Public note") %></option><option value="2"><%= Tr.Do("Internal note") %></option></select>
        <select id="notestatechange" name="notestatechange">
            <% foreach (var state in states.Values) { %><option value="<%= state.TicketStateID %>"<%= state.TicketStateID == (int)ticket["ticketstateid"] ? " selected=\"selected\"" : "" %>><%: state.GetNameTranslation(LS.User.Current().Lang) %></option><% } %>
        </select>
        <% } %>
        <input type="hidden" id="inlineattachments" name="inlineattachments" value="0"/>
        <input type="hidden" id="templateattachments" name="templateattachments" value="0"/>
        <%= General.GetCsrfHtml() %>
        <a href="#" class="sendmessage btn" data-ret="0"><%= Tr.Do("Send") %></a>
    </form>
</asp:Content>
