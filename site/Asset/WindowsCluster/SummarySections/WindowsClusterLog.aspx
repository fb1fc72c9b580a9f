<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_WindowsCluster_WindowsClusterLog" Title="" %><% if (!Licence.HasAccessToFeatures())
   { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td>
                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 35); %>
            </td>
        </tr>
    </table>
<% return;
   } %>
    <tr>
        <style>
            #filter iframe {
                width: 100%;
                height: 600px;
                border: none;
            }
        </style>
        <script type="text/javascript">
            function loadIframe() {
                var $clusterEvents = $('#chkClusterEvents').prop("checked");
                var $clusterNodeEvents = $('#chkClusterNodeEvents').prop("checked");

                var $iframe = $('#clusterlogs');
                if ($iframe.length) {

                    if ($clusterEvents && $clusterNodeEvents) {
                        $iframe.attr('src',
                                "<%= LS.General.PathPrefix() %>ReportInsert.aspx?det=web50HyperVGetWindowsClusterLogByWindowsClusterAndWindowsClusterNode&@WindowsClusterId=" + <%= windowsClusterId %> + "&@WindowsClusterNodeScannedId=" + <%= windowsClusterNodeId %> + "&title=Windows%20cluster%20log");
                    } else if (!$clusterEvents && $clusterNodeEvents) {
                        $iframe.attr('src',
                                "<%= LS.General.PathPrefix() %>ReportInsert.aspx?det=web50HyperVGetWindowsClusterLogByWindowsClusterNode&@WindowsClusterId=" + <%= windowsClusterId %> + "&@WindowsClusterNodeScannedId=" + <%= windowsClusterNodeId %> + "&title=Windows%20cluster%20log");
                    } else if ($clusterEvents && !$clusterNodeEvents) {
                        $iframe.attr('src',
                                "<%= LS.General.PathPrefix() %>ReportInsert.aspx?det=web50HyperVGetWindowsClusterLogByWindowsCluster&@WindowsClusterId=" + <%= windowsClusterId %> + "&title=Windows%20cluster%20log");
                    } else if (!$clusterEvents && !$clusterNodeEvents) {
                        $iframe.attr('src', "");
                    }
                }
            }

        </script>
        <td id="filter">

            <table class="lijntje" width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr>
                    <td>
                        <input id="chkClusterEvents" type="checkbox" checked="true" onclick="return loadIframe();" />
                        <label for="chkClusterEvents">Show Windows cluster log for the entire cluster</label></td>
                </tr>
                <tr>
                    <td>
                        <input id="chkClusterNodeEvents" type="checkbox" checked="true" onclick="return loadIframe();" />
                        <label for="chkClusterNodeEvents">Show Windows cluster log for this asset</label></td>
                </tr>
            </table>
            <iframe name="clusterlogs" id="clusterlogs"
                src="<%= LS.General.PathPrefix() %>ReportInsert.aspx?det=web50HyperVGetWindowsClusterLogByWindowsClusterAndWindowsClusterNode&@WindowsClusterId=<%= windowsClusterId %>&@WindowsClusterNodeScannedId=<%= windowsClusterNodeId %>&title=Windows%20cluster%20log">Your browser doesn't support iframes.
            </iframe>
        </td>
    </tr>
