<%@ Page Language="C#" MasterPageFile="~/asset.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The asset page's Tickets tab: the helpdesk tickets the asset is linked to (htblticketasset), newest first.
    protected DataTable Tickets;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Helpdesk);
        Tickets = LS.DB.ExecuteDataset(@"SELECT t.ticketid, t.subject, t.date, s.statename, s.color
FROM htblticket t INNER JOIN htblticketasset a ON a.ticketid = t.ticketid LEFT OUTER JOIN htblticketstates s ON s.ticketstateid = t.ticketstateid
WHERE a.assetid = @assetid ORDER BY t.date DESC", LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
    }
</script>
<asp:Content ID="HeadBlock" ContentPlaceHolderID="assethead" runat="server">
</asp:Content>
<asp:Content ID="DetailBlock" ContentPlaceHolderID="assetdetail" runat="server">
    <table width="100%" border="0" cellspacing="0" cellpadding="2" id="assettickets">
        <tr><td class="lef"><b>Ticket</b></td><td class="lef"><b>Subject</b></td><td class="lef"><b>State</b></td><td class="lef" width="100%"><b>Date</b></td></tr>
        <% foreach (DataRow ticket in Tickets.Rows) { %>
        <tr>
            <td class="lef"><a href="<%= LS.General.PathPrefix() %>helpdesk/Ticket.aspx?tid=<%: ticket["ticketid"] %>">#<%: ticket["ticketid"] %></a></td>
            <td class="lef"><%: ticket["subject"] %></td>
            <td class="lef" style="color: <%: ticket["color"] %>;"><%: ticket["statename"] %></td>
            <td class="lef"><%: ticket["date"] == DBNull.Value ? "" : ((DateTime)ticket["date"]).ToString(LS.User.Current().DateTimeFormat) %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
