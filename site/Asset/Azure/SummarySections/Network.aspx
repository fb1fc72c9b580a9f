<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Azure_Network" Title="" %>
<%@ Import Namespace="System.Linq" %>
<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml">
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">MAC Address</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Accelerated Networking Enabled</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">IP Forwarding Enabled</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Internal DNS Name Label</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Internal Domain Name Suffix</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Internal FQDN</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">DNS Servers</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Applied DNS Servers</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Region</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Tags</td>
                </tr>
                <%  int i = 0;
                    foreach (var networkInterface in NetworkInterfaces) {
                        if (!License.HasAccessToFeatures()) {%>
                            </table>
                            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                <tr>
                                    <td>
                                        <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.FeatureType.AzureInfo); %>
                                    </td>
                                </tr>
                            </table>
                            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <%} else {%>
                            <tr class="collapsableRow <%if (i % 2 == 0) {%>ne<%}%>">
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0"/></td>
                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureNetworkInterface.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.Name) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.MacAddress) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(networkInterface.IsAcceleratedNetworkingEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(networkInterface.IsIpForwardingEnabled) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.InternalDnsNameLabel) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.InternalDomainNameSuffix) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.InternalFqdn) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.DnsServers) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.AppliedDnsServers) %></td>
                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(networkInterface.Region) %></td>
                                <td class="lef" style="white-space: nowrap">
                                    <% IEnumerable<string> tags = networkInterface.TagsCollection.Select(tagPair => tagPair.Key + ": " + tagPair.Value.ToString()); %>
                                    <% Response.Write(Server.HtmlEncode(String.Join(Environment.NewLine, tags)));%>
                                </td>
                            </tr>
                        <%}%>
                        <tr style="display: none">
                            <td></td>
                            <td colspan="100" style="padding: 0">
                                <table width="100%" style="border-spacing: 0">
                                    <tr>
                                        <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap" colspan="100">
                                            <img src="<%= LS.General.PathPrefix() %>images/azureIpConfiguration.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon"/>
                                            <strong>IP Configurations</strong>
                                        </td>
                                    </tr>
                                    <tr class="sml">
                                        <td valign="middle" class="tblcell" style="white-space: nowrap"></td>
                                        <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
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
                                    <% if (!License.HasAccessToFeatures()) {%>
                                        </table>
                                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                            <tr>
                                                <td>
                                                    <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.FeatureType.AzureInfo); %>
                                                </td>
                                            </tr>
                                        </table>
                                        <table width="100%" border="0" cellpadding="2" cellspacing="0">
                                    <% } else {
                                        int j = 0; %>
                                        <% foreach (var ipConfiguration in networkInterface.IpConfigurations) { %>
                                            <tr <%if (j % 2 == 0) {%>class="ne" <%}%>>
                                                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/azureIpConfiguration.png" alt="" width="16" height="16" /></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.Name) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.PrivateIpAddress) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.PrivateIpAddressVersion) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.PrivateIpAllocationMethod) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.PublicIpAddress) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.PublicIpAddressVersion) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.PublicIpAllocationMethod) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.Fqdn) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.ReverseFqdn) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= Server.HtmlEncode(ipConfiguration.LeafDomainLabel) %></td>
                                                <td class="lef" style="white-space: nowrap"><%= HttpUtility.HtmlEncode(ipConfiguration.IdleTimeoutInMinutes) %></td>
                                                <td class="lef" style="white-space: nowrap" width="100%"><%= HttpUtility.HtmlEncode(ipConfiguration.HasAssignedLoadBalancer) %></td>
                                            </tr>
                                            <%j += 1;%>
                                        <% } %>
                                    <% }%>
                                </table>
                            </td>
                        </tr>
                    <%i += 1;%>
                <% } %>
            </table>
        </td>
    </tr>
  </table>
