<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_Credentials_CredentialsMappings" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Extensions" %>
<table class="configtable" id="mapcredentials">
    <thead>
        <tr>
            <th class="lock"></th>
            <th class="dummy"></th>
            <th style="cursor: pointer" class="mappingssort <% if(Request["mappingssort"] == "2") { %>sorting_<%=HttpUtility.HtmlEncode(Request["mappingsorder"])%><% } %>">Mapping type</th>
            <th style="cursor: pointer" class="mappingssort <% if(Request["mappingssort"] == "3") { %>sorting_<%=HttpUtility.HtmlEncode(Request["mappingsorder"])%><% } %>">Mapped to</th>
            <th>Credentials</th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
        <tr>
            <th class="lock">&nbsp;</th>
            <th class="dummy"></th>
            <th>
                <select id="mappingtypefilter" class="selectfilter stylish" style="width: 100%">
                    <option value="0">None Selected...</option>
                    <% foreach (var mappingType in from mappingType in Enum.GetValues(typeof(CredentialMappingType)).Cast<CredentialMappingType>().ToList() orderby mappingType.GetDescription() select mappingType)
                       { %>
                        <option value="<%=(int)mappingType%>" <% if(Request["mappingtypefilter"] == ((int)mappingType).ToString()) { %>selected<% } %>><%=HttpUtility.HtmlEncode(mappingType.GetDescription())%></option>
                    <%} %>
                </select>
            </th>
            <th><input type="text" class="filtercol" id="mappingtargetfilter" value="<%=HttpUtility.HtmlEncode(Request["mappingtargetfilter"])%>"></th>
            <th></th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
    </thead>
    <tbody>
        <% foreach (var mapping in CredentialMappings.Item2) { %>
            <tr>
                <td valign="top"><img src="<%=General.PathPrefix()%>images/<%=HttpUtility.HtmlEncode(mapping.Value.Type == CredentialMappingType.AwsRegion ? LS.Controllers.Aws.AwsConfigController.GetIconForScanningRegionId(int.Parse(mapping.Value.ItemID)) : mapping.Value.Type.GetIcon())%>" width="16" height="16" /></td>
                <td axis="id" class="lock nodisplay"><%=HttpUtility.HtmlEncode(mapping.Value.ItemID)%></td>
                <td valign="top" class="lock" axis="type"><%=HttpUtility.HtmlEncode(mapping.Value.Type.GetDescription())%></td>
                <td valign="top" class="lock" axis="DomainName"><%=HttpUtility.HtmlEncode(mapping.Value.Mapping)%></td>
                <td valign="top" class="lock" width="240" valign="top">
                    <div class="CredentialBlock">
                        <div class="SortWrap">
                            <ul <% if(mapping.Value.Type != CredentialMappingType.Domain && mapping.Value.Type != CredentialMappingType.Office365 && mapping.Value.Type != CredentialMappingType.Azure && mapping.Value.Type != CredentialMappingType.Intune && mapping.Value.Type != CredentialMappingType.AirWatch && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>class="SortCredentialList"<% } %>>
                                <% var priority = 0; foreach (var credential in mapping.Value.Credentials.Values) {
	                                priority++;
                                   %>

                                        <li id="<%=priority%>_<%=credential.CredID%>" <% if(mapping.Value.Type != CredentialMappingType.Domain && mapping.Value.Type != CredentialMappingType.Office365 && mapping.Value.Type != CredentialMappingType.Azure && mapping.Value.Type != CredentialMappingType.Intune && mapping.Value.Type != CredentialMappingType.AirWatch && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>title="Drag to change scan priority"<% } %>>
                                            <img width="10" height="10" class="litypeimg" src="<%=General.PathPrefix()%>images/<%=credential.Icon%>" align="absbottom" style="padding-top: 1px;"/>
                                            <div style="display: inline; " class="liText credname<%=credential.CredID%>"><%=HttpUtility.HtmlEncode(credential.Name)%></div>
                                            <% if(mapping.Value.Type != CredentialMappingType.Domain && mapping.Value.Type != CredentialMappingType.Office365 && mapping.Value.Type != CredentialMappingType.Azure && mapping.Value.Type != CredentialMappingType.Intune && mapping.Value.Type != CredentialMappingType.AirWatch && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>
                                                <a href="#" class="liDelete" rel="<%=credential.CredID%>" title="Remove credential"><img width="10" height="10" src="<%=General.PathPrefix()%>images/delete16.png"/></a>
                                            <% } %> 
                                        </li>
                                    <% } %>
                                   <% if(mapping.Value.Type != CredentialMappingType.Domain && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>
                                        <li class="ui-state-disabled"  title="drag to change scan priority" <% if (mapping.Value.Type == CredentialMappingType.Office365 || mapping.Value.Type == CredentialMappingType.Azure || mapping.Value.Type == CredentialMappingType.Intune || mapping.Value.Type == CredentialMappingType.AirWatch && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>style="display: none;"<% } %>>
                                            <img width="10" height="10" class="litypeimg" src="<%=General.PathPrefix()%>images/evsuccess.png" align="absbottom" style="padding-top: 1px;"/>
                                            <div class="liText">Global Credentials</div>
                                            <a href="#" class="liDelete" rel="" title="Remove credential" style="display: none;"><img width="10" height="10" src="<%=General.PathPrefix()%>images/delete16.png"/></a>
                                        </li>
                                    <% } %>               
                            </ul>
                        </div>
                    </div>
                </td>
                <td class="secondlast" valign="top" width="80">
                    <% if (mapping.Value.Type != CredentialMappingType.Office365 && mapping.Value.Type != CredentialMappingType.Azure && mapping.Value.Type != CredentialMappingType.Intune && mapping.Value.Type != CredentialMappingType.AirWatch && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>
                        <a rel="WidgetId" class="addCredential btn" title="<%=mapping.Value.Type != CredentialMappingType.Domain ? "Add" : "Change"%> credential"  href="<%=General.PathPrefix()%>Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping"><img src="<%=General.PathPrefix()%>images/<%=mapping.Value.Type != CredentialMappingType.Domain ? "plusbl" : "fullscan"%>.png" width="12" height="12"/>&nbsp;Credential</a>
                    <% } %>
                </td>
                <% if(mapping.Value.Type != CredentialMappingType.NotSectionType && mapping.Value.Type != CredentialMappingType.AwsRegion && mapping.Value.Type != CredentialMappingType.AwsGlobal && mapping.Value.Type != CredentialMappingType.Office365 && mapping.Value.Type != CredentialMappingType.Azure && mapping.Value.Type != CredentialMappingType.Intune && mapping.Value.Type != CredentialMappingType.AirWatch && mapping.Value.Type != CredentialMappingType.ChromeOs) { %>
                    <td valign="top" style="text-align: center;">
                        <a href="<%=General.PathPrefix()%>Scanning/Credentials/credentialsactions.aspx?action=delMapping" class="delMapping"><img src="<%=General.PathPrefix()%>images/delete16.png" width="16" height="16"/></a>
                    </td>
                <% } else { %>
                    <td class="lock"></td>
                <% } %>
            </tr> 
        <% } %>
    </tbody>
</table>
<p style="display: none;" id="countmappings"><%=CredentialMappings.Item1%></p>
