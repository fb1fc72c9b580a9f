<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_ITAssetDataPlatform_Sync" %><% if (CloudConfig != null) { %>
    <table class="configtable" id="synctable">
        <thead>
            <tr>
                <th></th>
                <th>Site</th>
                <th>Installation name</th>
                <th>Installation description</th>
                <th>Status</th>
                <th>Last sync date</th>
                <th>Last sync action</th>
                <% if (ShowRefreshButton) { %>
                    <th>Refresh token&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" rel="1Every so often, your sync server automatically generates a new token that is used in the communication with the <%: LS.Utility.Constants.CloudPlatform %>. In case of a token error, you can also manually refresh the token." width="14" height="14" align="absbottom"></th>
                <% } %>
            </tr>
        </thead>
        <tbody>
            <tr>
                <td>
                    <img alt="" src="<%= LS.General.PathPrefix() %>images/cloudcomp16_orange.png" width="16" height="16"/>
                    <span id="syncdivServerName" style="display: none;"><%: CloudConfig.ScanningServerName %></span>
                </td>
                <td id="syncdivSiteName"><a href="https://app.cloudportal.example/<%= HttpUtility.UrlEncode(CloudConfig.ClientName) %>" target="_blank"><%: CloudConfig.ClientName %></a></td>
                <td><%: CloudConfig.InstallationName %></td>
                <td title="<%: CloudConfig.InstallationDescription %>">
                    <div style="width: 250px; overflow: hidden; text-overflow: ellipsis;">
                        <%: CloudConfig.InstallationDescription %>
                    </div>
                </td>
                <td style="color: <%= Color %>;" id="syncdivStatus"><%: CloudConfig.StatusText %></td>
                <td><%: CloudConfig.LastSyncedDateTimeUserFormatString != default(DateTime).ToString(LS.User.Current().DateFormat + " HH:mm:ss") ? CloudConfig.LastSyncedDateTimeUserFormatString : "" %></td>
                <td <% if (CloudConfig.IsDeleted.HasValue && CloudConfig.IsDeleted.Value) { %>style="color: #FF8A00;"<% } %>><%: (CloudConfig.IsDeleted.HasValue && CloudConfig.IsDeleted.Value) ? "Unlinking... This may take a few moments." : CloudConfig.FeedbackMessage %></td>
                <% if (ShowRefreshButton) { %>
                <td>
                    <center>
                        <a href="#" class="btn" <% if (DisableRefreshButton) { %> disabled="disabled" <% } %> id="refreshTokenButton" style="height: 12px;">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/refresh.png" width="12" height="12" align="absbottom"/>
                            &nbsp;Refresh
                        </a>
                    </center>
                </td>
                <% } %>
            </tr>
        </tbody>
    </table>
<% } %>
