<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_Subnets" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Models.AWS" %>
<% if (AwsContainer != null && AwsContainer.AwsSubnets.Count > 0)
   { %>
     <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <thead>
                    <tr class="sml">
                        <% bool hasIpv6CidrBlocks = AwsContainer.AwsSubnets.Select(x => x.AwsSubnetIpv6CidrBlocks.Count).Sum() > 0;
                           if (hasIpv6CidrBlocks)
                           { %><td valign="middle" class="tblcell"></td>
                        <% } %>
                        <td valign="middle" class="tblcell"></td>
                        <td valign="middle" class="tblcell">ID</td>
                        <td valign="middle" class="tblcell">Availability Zone</td>
                        <td valign="middle" class="tblcell">Available IP Address Count</td>
                        <td valign="middle" class="tblcell">CIDR Block</td>
                        <td valign="middle" class="tblcell">Default For AZ</td>
                        <td valign="middle" class="tblcell">Map Public IP On Launch</td>
                        <td valign="middle" class="tblcell">State</td>
                        <td valign="middle" class="tblcell">Last Changed</td>
                        <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                    </tr>
                </thead>
                <% if (!License.HasAccessToFeatures())
                   { %>
            </table>
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr>
                    <td>
                        <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 19); %>
                    </td>
                </tr>
            </table>
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <% }
                   else
                   {
                       int subnetIndex = 0;
                       foreach (AwsSubnet subnet in AwsContainer.AwsSubnets)
                       { %>
                <tr class="<% if (subnet.AwsSubnetIpv6CidrBlocks.Count > 0) { %>collapsableRow <% } %><% if (subnetIndex % 2 == 0) { %>ne<% } %>">
                    
                    <% if (hasIpv6CidrBlocks)
                       { %>
                    <td class="lef">
                        <% if (subnet.AwsSubnetIpv6CidrBlocks.Count > 0)
                           { %>   
                            <img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0" />
                        <% } %>
                    </td> 
                    <% } %>
                   
                    <td class="lef">
                        <img src="<%= LS.General.PathPrefix() %>images/network.gif" alt="" width="16" height="16" /></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.SubnetId %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.AvailabilityZone %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.AvailableIpAddressCount %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.CidrBlock %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.DefaultForAz ? "yes" : "no" %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.MapPublicIpOnLaunch ? "yes" : "no" %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.State %></td>
                    <td class="lef" style="white-space: nowrap"><%: subnet.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss") %></td>
                    <td class="lef" style="white-space: nowrap">&nbsp;</td>
                </tr>
                <% if (subnet.AwsSubnetIpv6CidrBlocks.Count > 0)
                   { %>
                <tr style="display: none;">
                    <% if (hasIpv6CidrBlocks)
                       { %><td></td>
                    <td></td>
                    <% } %>
                    <td colspan="100" style="padding: 0">
                        <table width="100%" style="border-spacing: 0">
                            <tr>
                                <td width="50%" valign="middle" class="compmenu" style="border-bottom: 1px solid #CCCCCC; border-top: 1px solid #CCCCCC; white-space: nowrap" colspan="100">
                                    <img src="<%= LS.General.PathPrefix() %>images/awsipv6s.png" alt="" width="16" height="16" hspace="1" align="absbottom" class="titleIcon" />
                                    <strong>IPv6 CIDR Blocks</strong>
                                </td>
                            </tr>
                            <tr class="sml">
                                <td valign="middle" class="tblcell">&nbsp;</td>
                                <td valign="middle" class="tblcell" style="white-space: nowrap">IPv6 CIDR Block</td>
                                <td valign="middle" class="tblcell" style="white-space: nowrap">State</td>
                                <td valign="middle" class="tblcell" style="white-space: nowrap">Last Changed</td>
                                <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                            </tr>
                            <% int blockIndex = 0;
                               foreach (AwsSubnetIpv6CidrBlock block in subnet.AwsSubnetIpv6CidrBlocks)
                               { %>
                            <tr class="<% if (blockIndex % 2 == 0) { %>ne<% } %>">
                                <td class="lef">
                                    <img src="<%= LS.General.PathPrefix() %>images/awsipv6.png" alt="" width="16" height="16" /></td>
                                <td class="lef" style="white-space: nowrap"><%: block.Ipv6CidrBlock %></td>
                                <td class="lef" style="white-space: nowrap"><%: block.State %></td>
                                <td class="lef" style="white-space: nowrap"><%: block.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss") %></td>
                                <td valign="middle" class="lef" width="100%">&nbsp;</td>
                            </tr>
                            <% blockIndex++;
                               } %>
                        </table>
                    </td>
                </tr>
                <% }
                       subnetIndex++;
                       }
                   } %>
            </table>
        </td>
    </tr>

<br />
<% } %>
