<%@ Page Language="C#" MasterPageFile="~/Scanning/Scanning.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The Scanning Targets page of a scan server (server), as the scanning menus link it: the add button of the targets'
    // dialog (ScanningServerActions.aspx?action=actaddscanningtarget) and the server's targets (ScanningTargets.aspx).
    // Without a server (the menu's "Scanning/ScanningMethods/") it lists the scan servers to choose from.
    protected DataTable Servers;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);
        Servers = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
    }
</script>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Scanning Targets | Scanning</title>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
<% string server = Request["server"];
   if (string.IsNullOrEmpty(server)) { %>
    <div class="configbartop">Scanning Targets</div>
    <div class="content">
        <table class="configtable" id="scanservers" cellspacing="0" cellpadding="0">
            <thead><tr><th>Scan server</th></tr></thead>
            <tbody>
            <% foreach (DataRow row in Servers.Rows) { %>
                <tr><td><a href="<%= LS.General.PathPrefix() %>Scanning/ScanningMethods/Default.aspx?server=<%: HttpUtility.UrlEncode(row["Servername"].ToString()) %>"><%: row["Servername"] %></a></td></tr>
            <% } %>
            </tbody>
        </table>
    </div>
<% } else { %>
    <div class="configbartop">Scanning Targets of <%: server %></div>
    <div class="content">
        <a href="<%= LS.General.PathPrefix() %>Scanning/ScanningMethods/ScanningServerActions.aspx?action=actaddscanningtarget&amp;server=<%: HttpUtility.UrlEncode(server) %>" rel="actaddscanningtarget" class="btn AddForm" title="Add Scanning Target"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Scanning Target</a>
        <br /><br />
        <% Server.Execute(LS.General.PathPrefix() + "Scanning/ScanningMethods/ScanningTargets.aspx?server=" + HttpUtility.UrlEncode(server)); %>
    </div>
<% } %>
</asp:Content>
