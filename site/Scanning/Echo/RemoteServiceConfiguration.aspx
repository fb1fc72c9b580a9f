<%@ Page Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="Scanning_Echo_Default" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <link rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/echo.css?<%: LS.General.GetWebversion(false) %>">
    <style type="text/css">
        .disabledbutton {
            pointer-events: none;
            opacity: 0.4;
        }
    </style>
    <script type="text/javascript">

        function featureNotAllowed() {
            <% if (!License.HasAccessToFeatures()) { %>
            CustomAlert("This feature is disabled for your license type.", "Warning", "warning");
            <% } else { %> return true; <% } %>
        }
        $(document).ready(function () {
            <% if (!License.HasAccessToFeatures()) { %>
            $("#layer5").addClass("disabledbutton");
            <% } %>

            $("#TitleDiv").html("Remote Service Configuration");
            $("#IndexHead").addClass('open');
            $("#CONFIGURATION").addClass('active');
            $("#navigationLeft a#echoremoteconfig").addClass('active');
        });
    </script>
    <title>Remote Service Configuration</title>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div id="remoteConfigurationPanel">
        <div class="configbartop" style="padding-left: 15px;">
            Remote Service Configuration
            <a href="https://www.vendor.example/knowledgebase/lsagent/" class="onlinehelp" target="_blank">
                <img src="<%= LS.General.PathPrefix() %>images/linkext.png" width="15" height="10" style="padding-right: 2px;" />
                Online Help
            </a>
        </div>
        
        <div style="margin-left: 10px;">
        <% if (!License.HasAccessToFeatures()) { Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.LicFeatureType.Echo); } %>
        </div>
        <div class="panelBody" style="margin: 25px;font-size: 12px;" id="legacyDiv">
            <div class="infoBlock">
                <table><tr><td><img src="<%= LS.General.PathPrefix() %>images/lightbulb_new.png" alt="info"/></td><td>LsAgent scans can be send directly to the scanning server or via the cloud relay service. All agents in an asset group can be configured at once.</td></tr></table>
            </div>
            <table style="border-spacing: 7px;">
                <tr>
                    <td colspan="2">
                        <a href="CloudRelayConfiguration.aspx">Configure the cloud relay</a>
                    </td>
                </tr>
                <% if (ViewModel.EchoAssetGroups.Rows.Count > 0) { %>
                    <tr>
                        <td colspan="2">
                            <a href="DirectServer.aspx">Configure the direct installation</a>
                        </td>
                    </tr>
                <% } %>
            </table>
        </div>
    </div>
</asp:Content>
