<%@ Page Language="C#" MasterPageFile="~/Scanning/Scanning.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The Scanning Targets page of a scan server (server), as the scanning menus link it: the add button of the targets'
    // dialog (ScanningServerActions.aspx?action=actaddscanningtarget) and the server's targets (ScanningTargets.aspx), a
    // config table (ConfigTable.js: its Enabled boxes and delete links post to ScanningServerActions.aspx), the server's
    // preferred domain controllers and its scanning exclusions (ScanningExclusions.aspx) with their dialogs.
    // Without a server (the menu's "Scanning/ScanningMethods/") it lists the scan servers to choose from.
    protected DataTable Servers;
    protected DataTable DomainControllers;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);
        Servers = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        DomainControllers = LS.DB.ExecuteDataset("SELECT domainControllerDNS, domainNetbios FROM tsysDomainControllers WHERE server = @server ORDER BY domainNetbios",
            LS.DB.NewDBParameter("@server", Request["server"] ?? ""));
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
    <% string actions = LS.General.PathPrefix() + "Scanning/ScanningMethods/ScanningServerActions.aspx?Servername=" + HttpUtility.UrlEncode(server) + "&action="; %>
    <div class="configbar">Preferred Domain Controllers</div>
    <div class="content">
        <a href="<%: actions %>AddPreferredDomainController" class="btn serverdialog" title="Add Preferred Domain Controller"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Preferred Domain Controller</a>
        <br /><br />
        <table class="configtable" id="preferreddomaincontrollers" cellspacing="0" cellpadding="0">
            <thead><tr><th>Domain NetBIOS</th><th>Domain Controller DNS name</th><th width="16"></th></tr></thead>
            <tbody>
            <% foreach (DataRow row in DomainControllers.Rows) { %>
                <tr><td><%: row["domainNetbios"] %></td><td><%: row["domainControllerDNS"] %></td>
                    <td><a href="<%: actions %>EditPreferredDomainController&id=<%: HttpUtility.UrlEncode(row["domainControllerDNS"].ToString()) %>" class="serverdialog" title="Edit Preferred Domain Controller"><img src="<%= LS.General.PathPrefix() %>images/edit.png" /></a></td></tr>
            <% } %>
            </tbody>
        </table>
    </div>
    <div class="configbar">Scanning Exclusions</div>
    <div class="content">
        <a href="<%: actions %>acteditexclusion" rel="acteditexclusion" class="btn AddForm" title="Add Scanning Exclusion"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Scanning Exclusion</a>
        <br /><br />
        <% Server.Execute(LS.General.PathPrefix() + "Scanning/ScanningMethods/ScanningExclusions.aspx?server=" + HttpUtility.UrlEncode(server)); %>
    </div>
    <script type="text/javascript">
        $(document).ready(function () {
            var actions = '<%= HttpUtility.JavaScriptStringEncode(actions) %>';
            var reload = function (table, action) { if (action === 'insert') location.reload(); };
            var done = function (data) {
                var r = $.parseJSON(data);
                if (r.Error) {
                    CustomAlert(r.Emsg, 'Error', 'error');
                    return false;
                }
                location.reload();
            };
            window.tables = MakeConfigtablesArray('#actaddscanningtarget, #acteditexclusion', actions.substring(0, actions.indexOf('?')), {}, true, reload);
            $('#actaddscanningtarget, #acteditexclusion').each(function () { if ($(this).find('tbody tr').length > 0) $(this).show(); });

            $(document).on('click', '#actaddscanningtarget a.scannow', function (event) {
                event.preventDefault();
                $.get(this.href, function (data) { done(data); });
            });
            $(document).on('click', '#actaddscanningtarget .actDelScanTarget', function (event) {
                event.preventDefault();
                Delete('Are you sure you want to delete this row?', '', this, GetSubmitJSONrow(this, this.rel), actions.substring(0, actions.indexOf('?')), 'actaddscanningtarget', reload);
            });
            $(document).on('click', '#actaddscanningtarget .actEditScanTarget, .serverdialog', function (event) {
                event.preventDefault();
                StandardDialog(this.href, this.title || 'Edit Scanning Target', done);
            });
            $(document).on('click', '#acteditexclusion .changeExclusionServers, #acteditexclusion .delExclude', function (event) {
                event.preventDefault();
                var row = $(this).closest('tr');
                StandardDialog(actions + ($(this).hasClass('delExclude') ? 'delExclude' : 'changeExclusionServers') + '&type=' + $(this).attr('data-type')
                    + '&target=' + encodeURIComponent($.trim(row.find('td[axis=Type]').text())) + '&id=' + encodeURIComponent($.trim(row.find('td[axis=eventid]').text())),
                    $(this).hasClass('delExclude') ? 'Delete Scanning Exclusion' : 'Change Targeted Scanningservers', done);
            });
        });
    </script>
<% } %>
</asp:Content>
