<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_ScanningQueue_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Scanning Queue | Scanning</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <h2>Scanning queue of <%: Scanserver %></h2>
    <% if (Serverinfo != null) { %>
    <p>Threads: <%: Serverinfo["ConcurrentThreads"] %> (IP scanning <%: Serverinfo["IpScanThreads"] %>), last polled <%: Serverinfo["Servicelastpolled"] %></p>
    <% } %>
    <% foreach (var queue in new[] { new { Title = "IP range scanning", Rows = Ipscanp, Running = Ipscanproc, Type = 3 }, new { Title = "Windows scanning", Rows = Windowsscanning, Running = Windowsscanproc, Type = 1 } }) { %>
    <h3><%: queue.Title %> (<%: queue.Running %> in progress)
        <a href="<%= LS.General.PathPrefix() %>Scanning/ScanningQueue/ScanningQueueActions.aspx?action=clearQueue&amp;type=<%= queue.Type %>&amp;serverName=<%: HttpUtility.UrlEncode(Scanserver) %>">Clear queue</a></h3>
    <table width="100%" border="0" cellpadding="2" cellspacing="0">
        <tr class="sml"><td class="tblcell">Target</td><td class="tblcell">IP address</td><td class="tblcell">Priority</td><td class="tblcell" width="100%">State</td></tr>
        <% foreach (System.Data.DataRow row in queue.Rows.Rows) { %>
        <tr>
            <td class="lef"><%: row["Target"] %></td>
            <td class="lef"><%: row["IPaddress"] %></td>
            <td class="lef"><%: row["Priority"] %></td>
            <td class="lef"><%: row["InProcess"].ToString() == "1" ? "In progress" : "Queued" %></td>
        </tr>
        <% } %>
    </table>
    <% } %>
</asp:Content>
