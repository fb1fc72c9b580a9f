<%@ Page Language="C#" AutoEventWireup="true" Inherits="Firstrun_Credentials" EnableViewState="False" EnableEventValidation="false" %>

<div id="firstrunToScan" style="display: none;" class="firstrunTopic">
    <h3>What types of assets do you have in your network?</h3>
    <div>
        <table>
            <tr>
                <td>
                    <input type="checkbox" id="selectAllCredentials" />
                </td>
                <td>
                    <label for="selectAllCredentials" style="cursor: pointer;">Select all</label>
                </td>
            </tr>
        </table>
        <ul id="credentialTiles" class="firstrunTiles">
            <% foreach (var credential in Credentials)
               { %>
            <li data-credpage="<%: credential.Page %>" data-title="<%: string.Join(" & ", credential.Titles.Select(x => x.Name.Split('(')[0])) %>">
                <table>
                    <tr>
                        <td>
                            <div>
                                <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: credential.Titles[0].Icon %>" align="absbottom" width="48" height="48" class="credentialTileIcon" />
                            </div>
                        </td>
                    </tr>
                    <tr>
                        <td style="text-align: center;">
                            <% for (int i = 0; i < credential.Titles.Count; i++)
                               {
                                   if (i > 0)
                                   {%> & <%}%>
                            <%: credential.Titles[i].Name %>
                            <% } %>
                        </td>
                    </tr>
                </table>

                <input type="checkbox" id="selectedCredential<%: credential.Page %>" name="selectedCredential<%: credential.Page %>" class="check-box-input" />
                <label for="selectedCredential<%: credential.Page %>" class="check-box"></label>
                <img class="infoType popup" width="16" height="16" align="absmiddle" title="" src="<%= LS.General.PathPrefix() %>images/unknown16.png" style="cursor: help;" rel="i||<%: (int)credential.Type %>">
            </li>
            <% } %>
        </ul>
    </div>
</div>

<div id="firstrunCredentialsInputs" class="firstrunTopic" style="display: none;">
    <h3>Which credentials should be used to scan assets?</h3>
    <div id="firstrunCredentials">
        <div class="firstrunCredential" id="firstrunCredential0">
            <p>
                On the next screens, you will be asked to submit credentials for your assets. Credentials generally consist of a username and password combination with access to the assets.
            </p>
            <h4>Why are credentials needed?</h4>
            <p>
                Credentials are used to log into your assets and retrieve data. Without credentials, scanned data would be limited.
            </p>
            <h4>How are your credentials secured?</h4>
            <p>
                Your credential passwords are encrypted with a unique key and cannot be viewed by anyone once submitted.
            </p>
        </div>
        <div id="firstrunCredentialsNavigation" style="display: none;">
            <ol class="progress progress--small">
                <li class="is-active" data-step="1" data-menuitem="1" data-credpage="0" data-header="assets">
                    <img alt="" src="<%= LS.General.PathPrefix() %>images/security_checked16.png" width="16" height="16" />
                </li>
                <% foreach (var credential in Credentials)
                   { %>
                <li data-step="1" data-menuitem="1" data-credpage="<%: credential.Page %>" data-header="<%: credential.Header %>">
                    <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: credential.Titles[0].Icon %>" width="16" height="16" />
                </li>
                <% } %>
            </ol>
        </div>
        <% foreach (var credential in Credentials)
           { %>
        <table cellpadding="3" style="border-collapse: collapse; display: none;" id="firstrunCredential<%: credential.Page %>" class="firstrunCredential">
            <tr>
                <td style="border-bottom: solid 1px #ccc; width: 16px;">
                    <img src="<%= LS.General.PathPrefix() %>images/<%=credential.Titles[0].Icon%>" width="48" height="48" align="absbottom" />
                </td>
                <td style="border-bottom: solid 1px #ccc; width: 200px;">
                    <table>
                        <tr>
                            <td><strong style="white-space: nowrap"><%=credential.Titles[0].Name%></strong></td>
                            <% for (int i = 1; i < credential.Titles.Count; i++) { %>
                            <td>&amp;</td>
                            <td><strong style="white-space: nowrap"><%=credential.Titles[i].Name%></strong></td>
                            <% } %>
                            <td>
                                <img class="infoType popup" width="16" height="16" align="absmiddle" title="" src="<%= LS.General.PathPrefix() %>images/unknown16.png" style="cursor: help;" rel="i||<%: (int)credential.Type %>">
                            </td>
                        </tr>
                    </table>
                </td>
                <td style="border-bottom: solid 1px #ccc;">&nbsp;</td>
            </tr>
            <tr>
                <td></td>
                <td></td>
            </tr>
            <% if (!Is64Bit && credential.Type == LS.Enums.CredentialType.Office365)
               { %>
                <tr class="office365error">
                    <td colspan="4">
                        <img src="<%= LS.General.PathPrefix() %>images/Error32.png" alt="error"/>
                        <span>Office 365 scanning only works when your scanning server is installed on a 64-bit operating system.</span>
                    </td>
                </tr>
                <%  foreach (var field in credential.Fields)
                { %>
                    <tr>
                        <td></td>
                        <td colspan="2">
                            <label for="<%: field.Name %>"><strong><%: field.Label %></strong></label>
                            <br />
                            <% if (field.IsPassword) { %>
                            <%= field.PasswordControl %>
                            <% } else { %>
                                <input id="<%: field.Name %>" name="<%: field.Name %>" class="stylish<%: field.Classname %>" type="text" value="<%: field.Value %>" placeholder="<%: field.Placeholder %>" />
                            <% } %>
                            <label class="firstrunInputError"></label>
                        </td>
                    </tr>
                <% }
               }
               if (Is64Bit || credential.Type != LS.Enums.CredentialType.Office365)
               {    
                   foreach (var field in credential.Fields)
            { %>
            <tr>
                <td></td>
                <td colspan="2">
                    <label for="<%: field.Name %>"><strong><%: field.Label %></strong></label>
                    <br />
                    <% if (field.IsPassword) { %>
                    <%= field.PasswordControl %>
                    <% } else { %>
                    <input id="<%: field.Name %>" name="<%: field.Name %>" class="stylish<%: field.Classname %>" type="text" value="<%: field.Value %>" placeholder="<%: field.Placeholder %>" />
                    <% } %>
                    <label class="firstrunInputError"></label>
                </td>
            </tr>
            <% }
               }
               if (credential.Type == LS.Enums.CredentialType.Aws)
               {
                   var allAwsRegions = LS.Controllers.Aws.AwsConfigController.GetAllRegions(ServerName);
                   if (allAwsRegions.Count > 0)
                   { %>
            <tr>
                <td>&nbsp;</td>
                <td>
                    <label for="firstrunAwsRegion"><strong>Region:</strong></label>
                    <br />
                    <div style="height: 330px;">
                        <select id="firstrunAwsRegion" name="firstrunAwsRegion">
                            <option value="-1">None selected...</option>
                            <% foreach (var r in allAwsRegions)
                               { %>
                            <option value="<%: r.RegionId %>" data-content="<img width='16' height='16' align='absbottom' src='<%= LS.General.PathPrefix() %>images/<%: r.Icon %>'>&nbsp;<span><%: r.Name %></span>"><%: r.Name %></option>
                            <% } %>
                        </select>
                    </div>
                </td>
            </tr>
            <% }
               }
               else if (credential.Type == LS.Enums.CredentialType.ChromeOS)
               { %>
            <tr>
                <td>&nbsp;</td>
                <td style="vertical-align: top;">
                    <label for="chromeOsJsonKey"><strong>JSON Key:</strong></label>
                    <br />
                    <textarea name="jsonKey" id="jsonKey" rows="7" style="width: 410px" class="stylish"></textarea>
                    <label class="firstrunInputError" style="left: 450px; width: 200px;"></label>
                </td>
            </tr>
            <% }
               else if (credential.Type == LS.Enums.CredentialType.AirWatch)
               { %>
            <tr>
                <td>&nbsp;</td>
                <td style="vertical-align: top;">
                    <label for="AirWatchApiKey"><strong>API Key:</strong></label>
                    <br />
                    <textarea name="AirWatchApiKey" id="AirWatchApiKey" rows="7" style="width: 410px" class="stylish nospecialsigns"></textarea>
                    <label class="firstrunInputError" style="left: 450px; width: 200px;"></label>
                </td>
            </tr>
            <% } %>
        </table>
        <% } %>
    </div>
</div>
