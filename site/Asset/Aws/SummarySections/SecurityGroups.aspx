<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Aws_SecurityGroups" %>
<%@ Import Namespace="LS.Models.AWS" %>
<% if (InstanceSecurityGroups.Count > 0)
   { %>
<tr>
    <td valign="top">
        <table width="100%" border="0" cellpadding="2" cellspacing="0">
            <thead>
                <tr class="sml">
                    <% if (hasAwsSecurityGroupPermissions) { %><td valign="middle" class="tblcell"></td><% } %>
                    <td valign="middle" class="tblcell"></td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Group ID</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Owner ID</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Description</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Last Changed</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
            </thead>
            <% if (!Licence.HasAccessToFeatures())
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
                   int i = 0;
                   foreach (AwsInstanceSecurityGroup instanceGroup in InstanceSecurityGroups)
                   {
                       foreach (AwsSecurityGroup group in instanceGroup.AwsSecurityGroups)
                       { %>
            <tr class="<% if (group.AwsSecurityGroupPermissions.Count > 0) { %>collapsableRow <% } %><% if (i % 2 == 0) { %>ne<% } %>">
                <% if (hasAwsSecurityGroupPermissions) { %>
                <td class="lef"><% if (group.AwsSecurityGroupPermissions.Count > 0) { %><img src="<%= LS.General.PathPrefix() %>images/expand.gif" alt="" width="9" height="9" class="toggleBtn" data-expanded="0" /><% } %></td>
                <% } %>
                <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/awsSecurities.png" alt="" width="16" height="16" /></td>
                <td class="lef" style="white-space: nowrap"><%: group.GroupId %></td>
                <td class="lef" style="white-space: nowrap"><%: group.Name %></td>
                <td class="lef" style="white-space: nowrap"><%: group.OwnerId %></td>
                <td class="lef" style="white-space: nowrap"><%: group.Description %></td>
                <td class="lef" style="white-space: nowrap"><%: group.LastChanged %></td>
                <td class="lef" width="100%">&nbsp;</td>
            </tr>
            <% if (group.AwsSecurityGroupPermissions.Count > 0)
               { %>
            <tr style="display: none">
                <td></td>
                <td colspan="100" style="padding: 0">
                    <table width="100%" style="border-spacing: 0">
                        <tr class="sml">
                            <td valign="middle" class="tblcell" style="white-space: nowrap">Direction</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap">Protocol</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap">From Port</td>
                            <td valign="middle" class="tblcell" style="white-space: nowrap" width="100%">To Port</td>
                        </tr>
                        <% foreach (AwsSecurityGroupPermission permission in group.AwsSecurityGroupPermissions)
                           { %>
                        <tr>
                            <td class="lef" style="white-space: nowrap"><%: permission.IsInbound == true ? "Inbound" : "Outbound" %></td>
                            <td class="lef" style="white-space: nowrap"><%: permission.IpProtocol %></td>
                            <td class="lef" style="white-space: nowrap"><%: permission.FromPort %></td>
                            <td class="lef" style="white-space: nowrap"><%: permission.ToPort %></td>
                        </tr>
                        <% } %>
                    </table>
                </td>
            </tr>
            <% }
                           i++;
                       }
                   }
               } %>
        </table>
    </td>
</tr>
<% } %>
