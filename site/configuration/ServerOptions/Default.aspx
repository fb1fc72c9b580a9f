<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="Configuration_DatabaseServer_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- The server options of a scan server (?server=): the form of the code-behind's controls, saved
     with save=1, the chkr/chksm pair and the session's form token (main.master writes it into the form)
     that Configuration_DatabaseServer_Default checks. --%>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title>Server Options</title>
    <script type="text/javascript">
        // The checksum of the code-behind's Checksum: the character codes read as one number,
        // divided by 15, without the decimal point, at most 10 characters.
        function serverOptionsChecksum(value) {
            var codes = '';
            for (var i = 0; i < value.length; i++) codes += value.charCodeAt(i);
            var result = (parseFloat(codes) / 15).toString().replace('.', '').replace(',', '');
            return result.length > 10 ? result.substring(0, 10) : result;
        }
        $(document).ready(function () {
            $("#navigationLeft a#serveroptions").addClass("active");
            $("#saveserveroptions").on("click", function () {
                var chkr = String(new Date().getTime());
                $("#chkr").val(chkr);
                $("#chksm").val(serverOptionsChecksum(chkr));
            });
            <% if (ShowAutoUpdateSection) { %>
            $("#autoUpdateTables").load("<%= LS.General.PathPrefix() %>configuration/ServerOptions/AutoUpdateTables.aspx");
            <% } %>
        });
    </script>
    <style type="text/css">
        #serveroptionsform td { padding: 3px 5px; }
        #serveroptionsform h3 { margin-top: 15px; }
        #serveroptionsform input[type=text] { width: 50px; }
        #serveroptionsform .wide input[type=text] { width: 200px; }
    </style>
</asp:Content>

<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <% if (Servers != null && Servers.Rows.Count > 1) { %>
    <div id="selectserverd">
        <% foreach (System.Data.DataRow server in Servers.Rows) { %>
        <a class="<%= server["Servername"].ToString() == Request["server"] ? "selected" : "mnu" %>" href="<%= LS.General.PathPrefix() %>configuration/ServerOptions/Default.aspx?server=<%: server["Servername"] %>"><%: server["Servername"] %></a>
        <% } %>
    </div>
    <% } %>
    <div id="serveroptionsform">
        <h2>Server Options: <%: Request["server"] %></h2>
        <%= MessageHtml %>
        <input type="hidden" id="chkr" name="chkr" value="" />
        <input type="hidden" id="chksm" name="chksm" value="" />

        <h3>Active Directory computers</h3>
        <table>
            <tr><td colspan="2"><asp:CheckBox ID="SADDCOMP" runat="server" Text="Scan disabled computers" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="ScanLastLogon" runat="server" Text="Scan the last logon of computers" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="MAKEACTIVE" runat="server" Text="Make non-active assets active again when they are scanned" /></td></tr>
            <tr><td><asp:CheckBox ID="NACOMP" runat="server" Text="Set assets non-active if not scanned in the last" /></td><td><asp:TextBox ID="NACOMPDAYS" runat="server" /> days</td></tr>
            <tr><td><asp:CheckBox ID="DELCOMP" runat="server" Text="Delete assets not found in Active Directory in the last" /></td><td><asp:TextBox ID="DELCOMPDAYS" runat="server" /> days</td></tr>
            <tr><td><asp:CheckBox ID="NonActiveAssetRadarComp" runat="server" Text="Set Asset Radar assets non-active if not seen in the last" /></td><td><asp:TextBox ID="NonActiveAssetRadarCompDays" runat="server" /> days</td></tr>
            <tr><td><asp:CheckBox ID="DelAssetRadarComp" runat="server" Text="Delete Asset Radar assets not seen in the last" /></td><td><asp:TextBox ID="DelAssetRadarDays" runat="server" /> days</td></tr>
            <tr><td><asp:CheckBox ID="NonActiveAssetRadarCompUnknownOnly" runat="server" Text="Set unknown Asset Radar assets non-active if not seen in the last" /></td><td><asp:TextBox ID="NonActiveAssetRadarCompUnknownOnlyDays" runat="server" /> days</td></tr>
            <tr><td><asp:CheckBox ID="DelAssetRadarCompUnknownOnly" runat="server" Text="Delete unknown Asset Radar assets not seen in the last" /></td><td><asp:TextBox ID="DelAssetRadarCompUnknownOnlyDays" runat="server" /> days</td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="RMADCOMP" runat="server" Text="Delete computers removed from Active Directory" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="NAADCOMP" runat="server" Text="Set computers removed from Active Directory non-active" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="RMDICOMP" runat="server" Text="Delete computers disabled in Active Directory" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="NADICOMP" runat="server" Text="Set computers disabled in Active Directory non-active" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="REFRADCOMP" runat="server" Text="Refresh the Active Directory information of computers" /></td></tr>
            <tr><td><asp:CheckBox ID="DELSCCMCOMP" runat="server" Text="Delete SCCM assets not scanned by SCCM in the last" /></td><td><asp:TextBox ID="DELSCCMCOMPDAYS" runat="server" /> days</td></tr>
        </table>

        <h3>Active Directory users</h3>
        <table>
            <tr><td><asp:CheckBox ID="SADDUSER" runat="server" Text="Scan disabled users" /></td></tr>
            <tr><td><asp:CheckBox ID="RMADUSER" runat="server" Text="Delete users removed from Active Directory" /></td></tr>
            <tr><td><asp:CheckBox ID="RMDIUSER" runat="server" Text="Delete users disabled in Active Directory" /></td></tr>
            <tr><td><asp:CheckBox ID="REFRADUSERS" runat="server" Text="Refresh the Active Directory information of users" /></td></tr>
        </table>

        <h3>History and logs</h3>
        <table>
            <tr><td><asp:CheckBox ID="DELHIST" runat="server" Text="Delete history older than" /></td><td><asp:TextBox ID="DELHISTDAYS" runat="server" /> days</td></tr>
            <tr><td>Delete events older than</td><td><asp:TextBox ID="DELEVENTDAYS" runat="server" /> days</td></tr>
            <tr><td>Delete syslog messages older than</td><td><asp:TextBox ID="DELSYSLOGDAYS" runat="server" /> days</td></tr>
            <tr><td>Delete logon information older than</td><td><asp:TextBox ID="DELLOGONINFO" runat="server" /> days</td></tr>
            <tr><td>Delete uptime information older than</td><td><asp:TextBox ID="DELUptimeDays" runat="server" /> days</td></tr>
            <tr><td>Delete deployment logs older than</td><td><asp:TextBox ID="DELDEPLOYMENTLOGDAYS" runat="server" /> days</td></tr>
            <tr><td>Delete configuration logs older than</td><td><asp:TextBox ID="delconfigurationlogdays" runat="server" /> days</td></tr>
            <tr><td>Delete login logs older than</td><td><asp:TextBox ID="delloginlogdays" runat="server" /> days</td></tr>
            <tr><td>Delete performance counters older than</td><td><asp:TextBox ID="delPerformanceCounterDays" runat="server" /> days</td></tr>
            <tr><td>Delete Windows cluster logs older than</td><td><asp:TextBox ID="delWindowsClusterLogsDays" runat="server" /> days</td></tr>
            <tr><td>Delete Hyper-V logs older than</td><td><asp:TextBox ID="delHyperVLogsDays" runat="server" /> days</td></tr>
            <tr><td>Delete Asset Radar logs older than</td><td><asp:TextBox ID="DelAssetRadarLogDays" runat="server" /> days</td></tr>
            <tr><td><asp:CheckBox ID="KEEPSCANLOGS" runat="server" Text="Keep the scan logs of assets" /></td><td></td></tr>
            <tr><td><asp:CheckBox ID="DELETESCANLOGS" runat="server" Text="Delete scan logs older than" /></td><td><asp:TextBox ID="KEEPSCANLOGSDAYS" runat="server" /> days</td></tr>
        </table>

        <h3>Proxy</h3>
        <table class="wide">
            <tr><td colspan="2"><asp:CheckBox ID="enableProxy" runat="server" Text="Use a proxy server" /></td></tr>
            <tr><td>Proxy server</td><td><asp:TextBox ID="proxyName" runat="server" /></td></tr>
            <tr><td>Port</td><td><asp:TextBox ID="proxyPort" runat="server" /></td></tr>
            <tr><td>Timeout</td><td><asp:TextBox ID="ProxyTimeout" runat="server" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="enableProxyAuth" runat="server" Text="The proxy server requires authentication" /></td></tr>
            <tr><td>Username</td><td><asp:TextBox ID="proxyLogin" runat="server" /></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="proxyPassword" runat="server" /><input type="hidden" name="proxyhash" value="<asp:Literal ID="proxyhash" runat="server" />" /></td></tr>
            <tr><td>Domain</td><td><asp:TextBox ID="proxyDomain" runat="server" /></td></tr>
        </table>

        <h3>Scanning</h3>
        <table>
            <tr><td colspan="2"><asp:CheckBox ID="enableWarrantyScanning" runat="server" Text="Scan warranty information" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="chkscanevwarning" runat="server" Text="Scan warning events" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="chkscanevinformation" runat="server" Text="Scan information events" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="chkscanevsuccess" runat="server" Text="Scan success audit events" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="chkscanevfailure" runat="server" Text="Scan failure audit events" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="renamedComputerDetection" runat="server" Text="Detect renamed computers" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="fallbackScanning" runat="server" Text="Enable fallback scanning" /></td></tr>
        </table>

        <h3>Service</h3>
        <table>
            <tr><td>Listen port</td><td><asp:TextBox ID="Listenport" runat="server" /></td></tr>
            <tr><td>Concurrent scanning threads</td><td><asp:TextBox ID="ConcurrentThreads" runat="server" /></td></tr>
            <tr><td>IP scanning threads</td><td><asp:TextBox ID="IPscanThreads" runat="server" /></td></tr>
            <tr><td>Deployment threads</td><td><asp:TextBox ID="MaxDeploymentThreads" runat="server" /></td></tr>
            <tr><td colspan="2"><asp:CheckBox ID="UseFileEncryption" runat="server" Text="Encrypt the files the service writes" /></td></tr>
        </table>

        <% if (ShowAutoUpdateSection) { %>
        <h3>Auto-update</h3>
        <table>
            <tr><td><asp:CheckBox ID="chkinstallcriticalupdates" runat="server" Text="Install critical updates" /></td></tr>
            <tr><td><asp:CheckBox ID="chkinstallnoncriticalupdates" runat="server" Text="Install non-critical updates" /></td></tr>
        </table>
        <div id="autoUpdateTables"></div>
        <% } %>

        <p><input type="submit" id="saveserveroptions" name="save" value="Save" class="btn" /></p>
    </div>
</asp:Content>
