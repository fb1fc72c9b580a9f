<%@ Page Language="C#" AutoEventWireup="true"
    Debug="true" Inherits="Assets.AssetSections.Assets_AssetSections_AzureResourceGroup" %>
<style>
    .titleIcon {
        margin-right: 5px;
    }
</style>

    <% if (AzureVMs.Count > 0)
       { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap">
                <img src="<% = LS.General.PathPrefix() %>images/azureVm.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                <strong>Azure Virtual Machines</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">OS</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Memory</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Processor Cores</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures())
                       {%>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)Vocabulary.Feature.Azure); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%}
                       else
                       {
                           int rowCount = 0;
                           foreach (var vm in AzureVMs)
                           {%>
                                <tr <% if (rowCount % 2 == 0)
                                      {%> class="ne" <% } %>>
                                    <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureVm.png" alt="" width="16" height="16" /></td>
                                    <td class="lef" style="white-space: nowrap"><a class="popup" rel="<%=   HttpUtility.HtmlEncode(vm.AssetId) %>" href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<% = HttpUtility.HtmlEncode(vm.AssetId) %>"><% = HttpUtility.HtmlEncode(vm.Name) %></a></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(vm.OsName) %></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(vm.MemoryInMb > 0 ? vm.MemoryInMb / 1024 : 0)%> GB</td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(vm.NumberOfCores)%></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(vm.Region)%></td>
                                    <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, vm.TagsCollection.Select(tagPair => (tagPair.Key + ": " + tagPair.Value))))); %></td>
                                </tr>
                     
                                <%rowCount++;
                           }
                       }%>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<%} %>

    <% if (NetworkInterfaces.Count > 0)
       { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap">
                <img src="<% = LS.General.PathPrefix() %>images/azureNetworkInterface.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Network Interfaces</strong>
                <% if (License.HasAccessToFeatures())
                   {%>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<% = LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                <%} %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">MAC Address</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Primary</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Accelerated Networking Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">IP Forwarding Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Internal DNS Name Label</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Internal Domain Name Suffix</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Internal FQDN</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">DNS Servers</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Applied DNS Servers</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures())
                       {%>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)Vocabulary.Feature.Azure); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%}
                       else
                       {
                           int rowcount = 0;
                           foreach (var item in NetworkInterfaces.OrderBy(x => x.IsPrimaryNetworkInterface))
                           {%>
                            <tr class="collapsableRow <% if (rowcount % 2 == 0) { %>ne<%} %>">
                                <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureNetworkInterface.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.Name) %></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.MacAddress)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.IsPrimaryNetworkInterface)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.IsAcceleratedNetworkingEnabled)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.IsIpForwardingEnabled)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.InternalDnsNameLabel)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.InternalDomainNameSuffix)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.InternalFqdn)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.DnsServers)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.AppliedDnsServers)%></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.Region)%></td>
                                <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, item.TagsCollection.Select(tagPair => (tagPair.Key + ": " + tagPair.Value))))); %></td>
                            </tr>
                    
                            <tr style="display: none;">
                                <td></td>
                                <td colspan ="100" style="padding: 0">
                                    <table width="100%" style="border-spacing: 0">
                                        <tr>
                                            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap" colspan="100">
                                                <img src="<% = LS.General.PathPrefix() %>images/azureIpConfiguration.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                                <strong>IP Configurations</strong>
                                            </td>
                                        </tr>
                                        <tr class="sml">
                                            <td valign="middle" class="tblcell">&nbsp;</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Primary</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Private Ip Address</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Private Ip Address Version</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Private Ip Allocation Method</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Public Ip Address</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Public Ip Address Version</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Public Ip Allocation Method</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">FQDN</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Reverse FQDN</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Leaf Domain Label</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Idle Timeout In Minutes</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Has Assigned Load Balancer</td>
                                        </tr>
                                        <% var ipConfigRowCount = 0;
                                        foreach (var ipConfig in item.IpConfigurations.OrderByDescending(x => x.IsPrimary))
                                        {%>
                                            <tr class="<% if (ipConfigRowCount % 2 == 0) { %>ne<%} %>">
                                                <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureIpConfiguration.png" alt="" width="16" height="16" /></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.Name) %></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.IsPrimary)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.PrivateIpAddress)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.PrivateIpAddressVersion)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.PrivateIpAllocationMethod)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.PublicIpAddress)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.PublicIpAddressVersion)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.PublicIpAllocationMethod)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.Fqdn)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.ReverseFqdn)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.LeafDomainLabel)%></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(ipConfig.IdleTimeoutInMinutes)%></td>
                                                <td class="lef" style="white-space: nowrap" width="100%"><% = HttpUtility.HtmlEncode(ipConfig.HasAssignedLoadBalancer)%></td>
                                            </tr>
                                            <% ipConfigRowCount++;
                                        } %> 
                                    </table>
                                </td>
                            </tr>
                            <%rowcount++;
                           }
                       }%>
                </table>
            </td>
        </tr>
    </table>
    <br/>
<% } %>

    <% if (Disks.Count > 0)
       { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap">
                <img src="<% = LS.General.PathPrefix() %>images/azureDisk.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Disks</strong>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">OS Type</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Size</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Time Created</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Creation Method</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Storage Account Type</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Creation Source Type</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures())
                       {%>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)Vocabulary.Feature.Azure); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%}
                       else
                       {
                           var rowcount = 0;
                           foreach (var disk in Disks)
                           {%>
                                <tr class="<% if (rowcount % 2 == 0) { %>ne<%} %>">
                                    <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureDisk.png" alt="" width="16" height="16" /></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.Name) %></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.OsType)%></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.DiskSizeGb)%> GB</td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.TimeCreated)%></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.CreationMethod)%></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.StorageAccountType)%></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.CreationSourceType)%></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(disk.Region)%></td>
                                    <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, disk.TagsCollection.Select(tagPair => (tagPair.Key + ": " + tagPair.Value))))); %></td>
                                </tr>
                                <%rowcount++;
                           }
                       }%>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<% } %>

    <% if (NetworkSecurityGroups.Count > 0)
       { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap">
                <img src="<% = LS.General.PathPrefix() %>images/networkSecurityGroup.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Network Security Groups</strong>
                <% if (License.HasAccessToFeatures())
                   {%>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<% = LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                <%} %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" width="16">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures())
                       {%>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)Vocabulary.Feature.Azure); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%}
                       else
                       {
                           var rowcount = 0;
                           foreach (var nsg in NetworkSecurityGroups)
                           {%>
                                <tr class="collapsableRow <% if (rowcount % 2 == 0) { %>ne<%} %>">
                                    <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                    <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/networkSecurityGroup.png" alt="" width="16" height="16" /></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(nsg.Name) %></td>
                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(nsg.Region)%></td>
                                    <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, nsg.TagsCollection.Select(tagPair => (tagPair.Key + ": " + tagPair.Value))))); %></td>
                                </tr>
                                <tr style="display: none;">
                                    <td></td>
                                    <td colspan ="100" style="padding: 0">
                                        <table width="100%" style="border-spacing: 0">
                                            <tr>
                                                <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap" colspan="100">
                                                    <img src="<% = LS.General.PathPrefix() %>images/azureSecurityRule.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                                    <strong>
                                                        Security Rules
                                                    </strong>
                                                </td>
                                            </tr>
                                            <tr class="sml">
                                                <td valign="middle" class="tblcell">&nbsp;</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Priority</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Description</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Direction</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">RuleType</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Access</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Protocol</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Destination Port Range</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Source Port Range</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap">Destination Address Prefix</td>
                                                <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Source Address Prefix</td>
                                            </tr>
                                            <% var nsgRowCount = 0;
                                                foreach (var securityRule in nsg.SecurityRules.OrderBy(x => x.Direction).ThenBy(x => x.Priority))
                                                {%>
                                                <tr class="<% if (nsgRowCount % 2 == 0) { %>ne<%} %>">
                                                    <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureSecurityRule.png" alt="" width="16" height="16" /></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.Priority) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.Name) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.Description) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.Direction) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.RuleType) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.Access) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.Protocol) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.DestinationPortRange) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.SourcePortRange) %></td>
                                                    <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(securityRule.DestinationAddressPrefix)%></td>
                                                    <td class="lef" style="white-space: nowrap" width="100%"><% = HttpUtility.HtmlEncode(securityRule.SourceAddressPrefix) %></td>
                                                </tr>
                                                <% nsgRowCount++;
                                                } %>
                                        </table>
                                    </td>
                                </tr>
                                <%rowcount++;
                           }
                       }%>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<% } %>

    <% if (Networks.Count > 0)
       { %>
    <table width="100%" border="0" cellpadding="0" cellspacing="0">
        <tr>
            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap">
                <img src="<% = LS.General.PathPrefix() %>images/azureVirtualNetwork.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                <strong>Azure Virtual Networks</strong>
                <% if (License.HasAccessToFeatures())
                   {%>
                    <a data-expanded="0" class="toggleAllBtn showdetails" style="margin-left: 3px;">
                        <img src="<% = LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9"/>&nbsp;
                        <span>Show all</span>
                    </a>
                <%} %>
            </td>
        </tr>
        <tr>
            <td valign="top">
                <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <tr class="sml">
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell">&nbsp;</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">DDOS Protection Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">VM Protection Enabled</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                        <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Tags</td>
                    </tr>
                    <% if (!License.HasAccessToFeatures())
                       {%>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                            <tr>
                                <td>
                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)Vocabulary.Feature.Azure); %>
                                </td>
                            </tr>
                        </table>
                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                    <%}
                       else
                       {
                           var rowcount = 0;
                           foreach (var network in Networks)
                           {%>
                            <tr class="collapsableRow <% if (rowcount % 2 == 0) { %>ne<%} %>">
                                <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureVirtualNetwork.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(network.Name) %></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(network.IsDdosProtectionEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(network.IsVmProtectionEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(network.Region)%></td>
                                <td class="lef" style="white-space: nowrap" width="100%"><% Response.Write(HttpUtility.HtmlEncode(string.Join(Environment.NewLine, network.TagsCollection.Select(tagPair => (tagPair.Key + ": " + tagPair.Value))))); %></td>
                            </tr>

                            <tr style="display: none;">
                                <td></td>
                                <td colspan ="100" style="padding: 0">
                                    <table width="100%" style="border-spacing: 0">
                                        <tr>
                                            <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap" colspan="100">
                                                <img src="<% = LS.General.PathPrefix() %>images/azureSubnet.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                                <strong>Subnets</strong>
                                            </td>
                                        </tr>
                                        <tr class="sml">
                                            <td valign="middle" class="tblcell">&nbsp;</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap">Address Prefix</td>
                                            <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">Region</td>
                                        </tr>
                                        <% var rowCountsubnet = 0;
                                            foreach (var item in network.Subnets)
                                            { %>
                                            <tr class="<% if (rowCountsubnet % 2 == 0) { %>ne<%} %>">
                                                <td class="lef"><img src="<% = LS.General.PathPrefix() %>images/azureSubnet.png" alt="" width="16" height="16" /></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.Name) %></td>
                                                <td class="lef" style="white-space: nowrap"><% = HttpUtility.HtmlEncode(item.AddressPrefix)%></td>
                                                <td class="lef" style="white-space: nowrap" width="100%"><% = HttpUtility.HtmlEncode(item.Region)%></td>
                                            </tr>
                                            <%rowCountsubnet++;
                                        } %>
                                    </table>
                                </td>
                            </tr>
                     
                                <% rowcount++;
                           }

                       } %>
                </table>
            </td>
        </tr>
      </table>
    <br/>
<% } %>
