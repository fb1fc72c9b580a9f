<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_ServerOptions_AutoUpdateTables" %>

<div id="autoUpdateAvailability">
    <strong>
        <label>
            Availability
        </label>
    </strong>
    <br class="clear"/> 
    <br/>
    <div style="width: 100%" class="stippel"></div>
    <br />
    <a id="autoupdateinstallupdates" href="" class="btn " <% if(DisableTriggerAutoUpdateButton){ %> disabled="disabled" <% } %> title="Install updates">
        <img src="<%=LS.General.PathPrefix() %>images/scannow.png" width="10" height="10" style="padding-top: 2px;">&nbsp;Install Updates
    </a>
    <a id="autoupdatecheckforupdates" href="" class="btn" <% if(DisableTriggerCheckUpdatesButton) {%> disabled="disabled" <% } %> title="<%=HttpUtility.HtmlEncode(FetchingUpdates ? "Checking For Updates" : "Check for updates") %>">
        <img src="<%= LS.General.PathPrefix() %><%= FetchingUpdates ? "img/spinner.gif" : "images/scannow.png" %>" width="10" height="10" style="padding-top: 2px;">&nbsp;<%=HttpUtility.HtmlEncode(FetchingUpdates ? "Checking For Updates" : "Check for updates") %>
    </a>
    <span style="margin-left: 10px">
        <label class="stylish" id="lblAutoUpdateLastUpdateCheck" style="color: <%= HttpUtility.HtmlEncode(FetcherServerDown ? "#ff0000;" : "#000000") %>">
            <%if (CheckCriticalUpdates)
                {
                    if (FetcherServerDown)
                    {%>
                        Update check cannot be performed because scan server <%= HttpUtility.HtmlEncode(FetcherServerName) %> is down.
                    <% }
                    else
                    { %>
                        Last update check by server <%= HttpUtility.HtmlEncode(FetcherServerName) %>: <%= HttpUtility.HtmlEncode(LastTimeCheckedForUpdates) %>
                    <% } %>
            <%} %>
        </label>
    </span>
    <br class="clear"/> 
    <% if (!string.IsNullOrWhiteSpace(AutoUpdateFeedbackMessage))
        { %>
        <span id="AutoUpdateFeedbackMessageBox">
            <br class="clear"/> 
            <label class="stylish" style="color:#ff0000;"><%=AutoUpdateFeedbackMessage %></label>
            <br class="clear"/> 
        </span>
    <% } %>
    <br/>
    <%if (AvailableUpdates.Count > 0)
        { %>
        <div id="autoUpdateAvailable">
            <br class="clear"/> 
            The below updates are available for installation:
            <br class="clear"/> 
            <br/>
            <table class="configtable" id="autoupdateavailableupdatetable">
                <thead>
                    <th>Description</th>
                    <th>Version</th>
                    <% if (Servers.Count > 1) { %>
                        <th>Scan Server</th>
                    <% } %>
                    <th>Date</th>
                    <th>Status</th>
                </thead>
                <tbody>
                    <%foreach (var check in AvailableUpdates)
                        { %>
                        <tr data-id="<%: check.Id %>">
                            <td style="max-width: 350px; width: 350px; text-overflow: ellipsis; overflow: hidden;" title="<%: check.Description %>"><%: check.Description %></td>
                            <td><%: check.Version %></td>
                            <% if (Servers.Count > 1) { %>
                                <td><%: check.ScanServer %></td>
                            <% } %>
                            <td><%: check.DateInUserFormat %></td>
                            <td><%: check.StatusText %>
                                <% if (check.Status == LS.Enums.AutoUpdateStatus.ManualUpdateRequired)
                                    { %>
                                    <img class="infoImageBalloon2" style="float: right; margin-left:10px" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1<span>This update contains database, web console or other changes that cannot be automatically installed yet. This update must be manually applied instead.</span><br/><br/><a href='https://www.ralvorix.com/knowledgebase/auto-update-manual-installation-required/'  target='_blank'>Learn more</a>" />
                                <% } %>
                            </td>
                        </tr>
                    <% } %>
                </tbody>
            </table>
        </div>
    <% }
        else
        { %>
        <div id="noAutoUpdateAvailable">
            <span>No updates are available for installation.</span>        
        </div>
    <% } %>
    <br class="clear"/>
</div>

<div id="autoUpdateHistory">
    <br/>
    <strong>
        <label>
            History
        </label>
    </strong>
    <br class="clear"/> 
    <br/>
    <div style="width: 100%" class="stippel"></div>
    <br /> 
    <%if (AutoUpdateHistory.Count > 0)
        { %>
        <div id="autoUpdateHistoryAvailable">
            Below is a list of auto-updates previously applied to this scan server. Up to 10 previously installed updates are shown.
            <br class="clear"/> 
            <br/>
            <table id="autoupdatehistorytable" cellspacing="0" cellpadding="0" class="configtable" style="*table-layout: fixed;">
                <thead>
                    <th>Description</th>
                    <th>Version
                        <img class="infoImageBalloon2" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1Information on the changes included in each Ralvorix version can be found in the online changelog.<br/><a href='https://www.ralvorix.com/changelog/'  target='_blank'>View changelog</a>" />
                    </th> 
                    <% if (Servers.Count > 1) { %>
                        <th>Scan Server</th>
                    <% } %>
                    <th>Date</th>
                    <th>Status</th>
                </thead>
                <tbody>
                    <%foreach (var check in AutoUpdateHistory)
                        { %>
                        <tr data-id="<%: check.Id %>">
                            <td class="description" style="max-width: 350px; width: 350px; text-overflow: ellipsis; overflow: hidden;" title="<%: check.Description %>"><%: check.Description %></td>
                            <td><%: check.Version %></td> 
                            <% if (Servers.Count > 1) { %>
                                <td><%: check.ScanServer %></td>
                            <% } %>
                            <td><%: check.DateInUserFormat %></td>
                            <td <% if (check.Status == LS.Enums.AutoUpdateStatus.Installed) { %> style="color: green"<% } else { %> style="color: red"<% } %>><%: check.StatusText %>&nbsp;
                                <% if (check.Status == LS.Enums.AutoUpdateStatus.Reverted)
                                    { %>
                                    <img class="infoImageBalloon2" style="float: right; margin-left:10px" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="14" height="14" rel="1<a href='https://www.ralvorix.com/knowledgebase/auto-update-reverted/'  target='_blank'>Learn more</a>" />
                                <% } %>
                            </td>
                        </tr>
                    <% } %>
                </tbody>
            </table> 
        </div>
    <% }
        else
        { %>
        <div id="noAutoUpdateHistoryAvailable">
            <span>No auto-updates have been installed on this scan server yet.</span>
        </div>
    <% } %>
    <br class="clear"/>
</div>
