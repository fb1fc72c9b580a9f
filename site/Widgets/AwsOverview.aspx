<%@ Page Language="C#" AutoEventWireup="true" Inherits="Widgets_AwsOverview" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>

<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Models" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Models.AWS" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<script type="text/javascript">
    $(document).off('click', '#awscontainers<%= TabControlID %> .collapseawsregion');
    $(document).on('click', '#awscontainers<%= TabControlID %> .collapseawsregion', function (e) {
        var collapsed = $(this).attr('data-collapsed') === '1';
        $(this).parent().find('.collapseawsregion').each(function () {
            if (collapsed) {
                $(this).parent().find('> div').show();
                $(this).attr('data-collapsed', '0');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
            } else {
                $(this).parent().find('> div').hide();
                $(this).attr('data-collapsed', '1');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
            }
        });
    });

    $(document).off('dblclick', '#awscontainers<%= TabControlID %> .collapseawsregion');
    $(document).on('dblclick', '#awscontainers<%= TabControlID %> .collapseawsregion', function (e) {
        var collapsed = $(this).attr('data-collapsed') === '1';
        $(this).parent().find('.collapseawsregion').each(function () {
            if (collapsed) {
                $(this).parent().find('> div').show();
                $(this).attr('data-collapsed', '0');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
            } else {
                $(this).parent().find('> div').hide();
                $(this).attr('data-collapsed', '1');
                $(this).attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
            }
        });
    });
    
    $(document).off('click', '#awscontainers<%= TabControlID %> .showallawsdata');
    $(document).on('click', '#awscontainers<%= TabControlID %> .showallawsdata', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        parent.find('.awsregion').find('> div').show();
        parent.find('.collapseawsregion').attr('data-collapsed', '0').attr('src', '<%= LS.General.PathPrefix() %>images/collapse.gif');
        $(this).attr('class', 'hideallawsdata');
        $(this).html('Hide all');
    });

    $(document).off('click', '#awscontainers<%= TabControlID %> .hideallawsdata');
    $(document).on('click', '#awscontainers<%= TabControlID %> .hideallawsdata', function (e) {
        e.preventDefault();
        var parent = $(this).parent();
        parent.find('.awsregion').find('> div').hide();
        parent.find('.collapseawsregion').attr('data-collapsed', '1').attr('src', '<%= LS.General.PathPrefix() %>images/expand.gif');
        $(this).attr('class', 'showallawsdata');
        $(this).html('Show all');
    });

    $(document).off('change', '#showavailabilityzones<%= TabControlID %>');
    $(document).on('change', '#showavailabilityzones<%= TabControlID %>', function () {
        if ($(this).prop('checked')) {
            $('#showsubnets<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showinstances<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showsecuritygroups<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showvolumes<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showelasticgpus<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#shownetworkinterfaces<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
        }
        else {
            $('#showsubnets<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showinstances<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showsecuritygroups<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showvolumes<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showelasticgpus<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#shownetworkinterfaces<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
        }
    });

    $(document).off('change', '#showsubnets<%= TabControlID %>');
    $(document).on('change', '#showsubnets<%= TabControlID %>', function () {
        if ($(this).prop('checked')) {
            $('#showinstances<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showsecuritygroups<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showvolumes<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showelasticgpus<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#shownetworkinterfaces<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
        } else {
            $('#showinstances<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showsecuritygroups<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showvolumes<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showelasticgpus<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#shownetworkinterfaces<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
        }
    });

    $(document).off('change', '#showinstances<%= TabControlID %>');
    $(document).on('change', '#showinstances<%= TabControlID %>', function () {
        if ($(this).prop('checked')) {
            $('#showsecuritygroups<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showvolumes<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#showelasticgpus<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
            $('#shownetworkinterfaces<%= TabControlID %>').prop('checked', true).removeAttr('disabled');
        } else {
            $('#showsecuritygroups<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showvolumes<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#showelasticgpus<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
            $('#shownetworkinterfaces<%= TabControlID %>').prop('checked', false).attr('disabled', 'disabled');
        }
    });
</script>

<div class="dragbox-content">
    <form runat="server" target="frmwidget" id="WidgetForm">
        <div class="editpanel" style="display: none; padding: 4px;" id="awsEditPanel<%= TabControlID %>">
            <table width="100%" style="margin-left: -3px;">
                <tr>
                    <td width="30">
                        <input type="checkbox" name="showavailabilityzones" <% if (ShowAvailabilityZones) { %>checked="checked"
                            <% } %> id="showavailabilityzones<%= TabControlID %>" /></td>
                    <td colspan="3">
                        <label for="showavailabilityzonesandsshowavailabilityzonesubnets<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/web.png" align="absbottom" width="16" height="16" />&nbsp;Show Availability Zones</label></td>
                </tr>
                <tr>
                    <td width="30">
                        <input type="checkbox" name="showsubnets" <% if (ShowSubnets) { %>checked="checked"
                            <% } %> id="showsubnets<%= TabControlID %>" /></td>
                    <td> 
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                        <label for="showsubnets<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/network16.png" align="absbottom" width="16" height="16" />&nbsp;Show Subnets
                        </label>
                    </td>
                </tr>
                <tr>
                    <td width="30">
                        <input type="checkbox" name="showinstances" <% if (ShowInstances) { %>checked="checked"
                            <% } %> id="showinstances<%= TabControlID %>" /></td>
                    <td> 
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                        <label for="showinstances<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/aws_instance16.png" align="absbottom" width="16" height="16" />&nbsp;Show Instances</label>
                    </td>
                </tr>
                <tr>
                    <td width="30">
                        <input type="checkbox" name="showsecuritygroups" <% if (ShowSecurityGroups) { %>checked="checked"
                            <% } %> id="showsecuritygroups<%= TabControlID %>" /></td>
                    <td> 
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                        <label for="showsecuritygroups<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/security.png" align="absbottom" width="16" height="16" />&nbsp;Show Security Groups</label></td>
                </tr>
                <tr>
                    <td width="30">
                        <input type="checkbox" name="showvolumes" <% if (ShowVolumes) { %>checked="checked"
                            <% } %> id="showvolumes<%= TabControlID %>" /></td>
                    <td> 
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                        <label for="showvolumes<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/diskpartition.png" align="absbottom" width="16" height="16" />&nbsp;Show Volumes</label></td>
                </tr>
                <tr>
                    <td width="30">
                        <input type="checkbox" name="showelasticgpus" <% if (ShowElasticGpus) { %>checked="checked"
                            <% } %> id="showelasticgpus<%= TabControlID %>" /></td>
                    <td> 
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                        <label for="showelasticgpus<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/elastic16.png" align="absbottom" width="16" height="16" />&nbsp;Show Elastic GPUs</label></td>
                </tr>
                <tr>
                    <td width="30">
                        <input type="checkbox" name="shownetworkinterfaces" <% if (ShowNetworkInterfaces) { %>checked="checked"
                            <% } %> id="shownetworkinterfaces<%= TabControlID %>" /></td>
                    <td> 
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/blank.png" width="16" height="16" />
                        <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                        <label for="shownetworkinterfaces<%= TabControlID %>">
                            <img alt="" src="<%= LS.General.PathPrefix() %>images/network.gif" align="absbottom" width="16" height="16" />&nbsp;Show Network Interfaces</label></td>
                </tr>
                <tr>
                    <td></td>
                    <td></td>
                </tr>
                <tr>
                    <td></td>
                    <td></td>
                </tr>
                <tr>
                    <td width="30"><input type="checkbox" name="defaultexpanded" <% if (DefaultExpanded) { %>checked="checked"<% } %> id="defaultexpanded<%= TabControlID %>" /></td>
                    <td><label for="defaultexpanded<%= TabControlID %>">Expanded by default</label></td>
                </tr>
            </table>
            <table>
                <tr>
                    <td>
                        <label for="awsheight<%= TabControlID %>">Height:</label></td>
                    <td>
                        <input id="awsheight<%= TabControlID %>" name="awsheight" value="<%= HttpUtility.HtmlEncode(string.IsNullOrEmpty(Height) ? "auto" : Height) %>" class="stylish" style="width: 50px;" />&nbsp;(auto/px)</td>
                </tr>
            </table>
            <br />
            <asp:Button ID="save" runat="server" CssClass="widgetssavebutton" Text="Save Settings" />
        </div>
        <div style="margin-left: 5px; overflow: auto; height: <%= HttpUtility.HtmlEncode(Height == "auto" ? Height : Height + "px") %>;" id="awscontainers<%= TabControlID %>">
            <% License license = (License)CacheController.GetFromCache(CacheItem.License);

            if (!license.HasAccessToFeatures())
            {
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)Features.AwsInventory));
            }
            else if (this.AwsContainers.Count == 0) { %>
                        No Aws Containers scanned yet.  
            <% }
            else {
                    if (DefaultExpanded) { %>
                <a href="#" class="hideallawsdata" style="float: right; margin-right: 10px;">Hide all</a>
                <% } else { %>
                <a href="#" class="showallawsdata" style="float: right; margin-right: 10px;">Show all</a>
                <% } %>
            <br class="clear" />
                <% foreach (AwsRegion awsregion in AwsRegions) { %>
                        <div class="awsregion">
                            <% if (DefaultExpanded) { %>
                                <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                            <% } else { %>
                                <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                            <% } %>
                            <img src="<%= LS.General.PathPrefix() %>images/<%= HttpUtility.HtmlEncode(awsregion.Icon) %>" width="16" height="16" align="absbottom">
                            <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50getinstancesbyawsregion&title=All%20instances%20in%20AWS%20Region%20<%= HttpUtility.HtmlEncode(awsregion.Region) %>&@AwsRegion=<%= HttpUtility.HtmlEncode(awsregion.Region) %>">
                                <%= HttpUtility.HtmlEncode(awsregion.Name)%>
                            </a>
                            <div style="margin-left: 2px; <% if(!DefaultExpanded){ %>display: none;<% } %>">
                                <% List<AwsContainer> awsContainers = AwsContainers.Where(x => x.RegionCode == awsregion.Code).ToList();
                                int awsContainerCount = awsContainers.Count;
                                int awsContainerIndex = 0;

                                foreach (AwsContainer awsContainer in awsContainers)
                                { 
                                awsContainerIndex += 1;%>
                                    <div class="awscontainer">
                                    <img src="images/blank.png" width="32" height="16"/><% if (awsContainerIndex < awsContainerCount) { %><img src="images/ar1.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/ar3.gif" width="16" height="16" align="absbottom" /><% } %>
                                    <% if (awsContainer.AwsSubnets.Count > 0) { %>
                                        <% if (DefaultExpanded) { %>
                                                <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                            <% } else { %>
                                                <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                        <% } %>
                                    <% } else { %>
                                            <img src="images/ar2_small.gif" width="9" height="9"/><% } %>
                                        <img src="<%= LS.General.PathPrefix() %>images/aws_vpc16.png" width="16" height="16" align="absbottom">
                                        <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= HttpUtility.HtmlEncode(awsContainer.AssetId)%>" class="popup" rel="<%= HttpUtility.HtmlEncode(awsContainer.AssetId)%>">
                                            <%= HttpUtility.HtmlEncode(awsContainer.AssetName)%>
                                        </a>
                                        <% string previousavailibilityzone = ""; int previousavailibilityzonecount = 0; int availibilityZones = awsContainer.AwsSubnets.Select(x => x.AvailabilityZone).Distinct().Count(); int awsSubnetIndex = 0; %>
                                        <%foreach (AwsSubnet awsSubnet in awsContainer.AwsSubnets.OrderBy(x => x.AvailabilityZone).ToList()) { %>   
                                            <% awsSubnetIndex += 1; %>
                                            <% if (ShowAvailabilityZones) { %>
                                                <div class="awsavailabilityzone">
                                                <% if (awsSubnet.AvailabilityZone != previousavailibilityzone) {
                                                        awsSubnetIndex = 1;
                                                        previousavailibilityzonecount += 1;
                                                        previousavailibilityzone = awsSubnet.AvailabilityZone; %>
                                                    <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16"/><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16"/><% } %><img src="images/blank.png" width="35" height="16"/><% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/ar1.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/ar3.gif" width="16" height="16" align="absbottom" /><% } %>
                                                        <img src="<%= LS.General.PathPrefix() %>images/web.png" width="16" height="16" align="absbottom">
                                                        <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50getassetsbyawsavailibilityzone&title=All%20assets%20with%20AWS%20availibility%20zone%20<%= HttpUtility.HtmlEncode(awsSubnet.AvailabilityZone) %>&@AwsAvailabilityZone=<%= HttpUtility.HtmlEncode(awsSubnet.AvailabilityZone) %>"><%= HttpUtility.HtmlEncode(awsSubnet.AvailabilityZone) %></a>
                                                    <% } %>
                                                </div>
                                            <% } %>
                                            <% if (ShowSubnets) { %>
                                                <div class="awssubnet">
                                                    <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16"/><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16"/><% } %>
                                                    <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16"/><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16"/><% } %>
                                                    <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16"/><img src="images/ar1.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="23" height="16"/><img src="images/ar3.gif" width="16" height="16" align="absbottom" /><% } %>
                                                    <% if (awsSubnet.AwsInstances.Count > 0) { %>
                                                        <% if (DefaultExpanded) { %>
                                                                <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                                            <% } else { %>
                                                                <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                                        <% } %>
                                                    <% } else { %>
                                                        <img src="images/ar2_small.gif" width="9" height="9"/><% } %>
                                                    <img src="<%= LS.General.PathPrefix() %>images/network16.png" width="16" height="16" align="absbottom">
                                                    <%= HttpUtility.HtmlEncode(awsSubnet.SubnetId) %>
                                                    <% int awsInstanceIndex = 0;
                                                    foreach (AwsInstance awsInstance in awsSubnet.AwsInstances) {
                                                         awsInstanceIndex += 1; %>
                                                        <div class="awsinstance">
                                                            <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16"/><% } %>
                                                            <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                            <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="74" height="16" /><% } %>
                                                            <% if (awsInstanceIndex < awsSubnet.AwsInstances.Count) { %><img src="images/ar1.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/ar3.gif" width="16" height="16" align="absbottom" /><% } %>
                                                            <% if (awsInstance.AwsInstanceSecurityGroups.Count > 0 || awsInstance.AwsVolumes.Count > 0 || awsInstance.AwsElasticGpus.Count > 0 || awsInstance.AwsNetworkInterfaces.Count > 0) { %>
                                                                    <% if (DefaultExpanded) { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                                                <% } else { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                                            <% } %>
                                                        <% } else { %>
                                                                <img src="images/ar2_small.gif" width="9" height="9"/><% } %>
                                                            <img src="images/aws_instance16.png" width="16" height="16" align="absbottom" />
                                                            <a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetId=<%= HttpUtility.HtmlEncode(awsInstance.AssetId) %>" class="popup" rel="<%= HttpUtility.HtmlEncode(awsInstance.AssetId) %>"><%= HttpUtility.HtmlEncode(awsInstance.AssetName) %></a>
                                                            <% if (awsInstance.AwsInstanceSecurityGroups.Count > 0) { %>
                                                                <div class="awsSecurityGroup">
                                                                    <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16"/><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16"/><% } %>
                                                                    <% if (previousavailibilityzonecount < availibilityZones) { %><% if (awsContainerIndex < awsContainerCount) { %>	<img src="images/blank.png" width="32" height="16"/><% } else { %><img src="images/blank.png" width="35" height="16"/><% } %><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                    <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" align="absbottom" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="16" height="16" align="absbottom" /><% } %>
                                                                    <% if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="58" height="16" /><% } %>
                                                                        <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                    <% } else {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="52" height="16" /><% } else { %><img src="images/blank.png" width="74" height="16" /><% } %>
                                                                    <% } %>
                                                                    <img src="images/blank.png" width="16" height="16" align="absbottom" /><img src="images/blank.png" width="19" height="16" align="absbottom" />
                                                                    <% if (awsInstance.AwsVolumes.Count > 0 || awsInstance.AwsElasticGpus.Count > 0 || awsInstance.AwsNetworkInterfaces.Count > 0) { %>
                                                                        <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                    <% } else { %>
                                                                        <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                    <% } %>
                                                                    <% if (DefaultExpanded) { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                                                    <% } else { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                                                    <% } %>
                                                                        <img src="images/Security.png" width="16" height="16" align="absbottom" />    
                                                                    Security Groups (<%= HttpUtility.HtmlEncode(awsInstance.AwsInstanceSecurityGroups.Count) %>)
                                                                    <% int awsInstanceSecurityGroupIndex = 0;
                                                                    foreach (AwsInstanceSecurityGroup awsInstanceSecurityGroup in awsInstance.AwsInstanceSecurityGroups) {
                                                                         awsInstanceSecurityGroupIndex += 1; %>
                                                                        <div class="awsSecurityGroupDetail">
                                                                            <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16" /><% } %>
                                                                            <% if (previousavailibilityzonecount < availibilityZones) { %><% if (awsContainerIndex < awsContainerCount) { %>	<img src="images/blank.png" width="32" height="16"/><% } else { %><img src="images/blank.png" width="35" height="16"/><% } %><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                            <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                            <% if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                                    if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="23" height="16" align="absbottom" /><% } %>
                                                                                <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else {
                                                                                    if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="52" height="16" /><% } else { %><img src="images/blank.png" width="39" height="16" /><% } %>
                                                                            <% } %>
                                                                            <img src="images/blank.png" width="16" height="16" align="absbottom" /><% if (awsInstance.AwsVolumes.Count == 0 && awsInstance.AwsElasticGpus.Count == 0 && awsInstance.AwsNetworkInterfaces.Count == 0) { %><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="19" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } %>
                                                                            <img src="images/blank.png" width="32" height="16" />
                                                                            <% if (awsInstanceSecurityGroupIndex < awsInstance.AwsInstanceSecurityGroups.Count) { %>
                                                                               <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else { %>
                                                                               <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                            <% } %> 
                                                                            <img src="images/ar2_small.gif" width="9" height="9"/> 
                                                                            <% foreach (AwsSecurityGroup awsSecurityGroup in awsInstanceSecurityGroup.AwsSecurityGroups) { %>
                                                                               <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=web50getassetsbyawssecuritygroupid&title=All%20assets%20with%20security%20group <%= HttpUtility.HtmlEncode(awsSecurityGroup.GroupId) %>&@AWSSecurityGroupId=<%= HttpUtility.HtmlEncode(awsSecurityGroup.AwsSecurityGroupId) %>"><%= HttpUtility.HtmlEncode(awsSecurityGroup.GroupId) %></a>
                                                                               <% } %>
                                                                        </div>
                                                                    <% } %>
                                                                </div>
                                                            <% } %>
                                                            <% if (awsInstance.AwsVolumes.Count > 0) { %>
                                                                <div class="awsVolume">
                                                                    <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16"/><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16"/><% } %>
                                                                    <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                    <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" align="absbottom" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="16" height="16" align="absbottom" /><% } %>
                                                                    <% if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="58" height="16" /><% } %>
                                                                        <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                    <% } else {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="52" height="16" /><% } else { %><img src="images/blank.png" width="74" height="16" /><% } %>
                                                                    <% } %>
                                                                    <img src="images/blank.png" width="16" height="16" align="absbottom" /><img src="images/blank.png" width="19" height="16" align="absbottom" />
                                                                    <% if (awsInstance.AwsElasticGpus.Count > 0 || awsInstance.AwsNetworkInterfaces.Count > 0) { %>
                                                                        <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                    <% } else { %>
                                                                        <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                    <% } %>
                                                                    <% if (DefaultExpanded) { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                                                    <% } else { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                                                    <% } %>
                                                                    <img src="images/diskpartition.png" width="16" height="16" align="absbottom" />
                                                                    Volumes (<%=HttpUtility.HtmlEncode(awsInstance.AwsVolumes.Count) %>)
                                                                    <% int awsVolumeIndex = 0;
                                                                    foreach (AwsVolume awsVolume in awsInstance.AwsVolumes) {
                                                                        awsVolumeIndex += 1; %>
                                                                        <div class="awsVolumeDetail">
                                                                            <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16" /><% } %>
                                                                            <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                            <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                            <% if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                                    if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="23" height="16" align="absbottom" /><% } %>
                                                                                <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else {
                                                                                    if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="52" height="16" /><% } else { %><img src="images/blank.png" width="39" height="16" /><% } %>
                                                                            <% } %>
                                                                            <img src="images/blank.png" width="16" height="16" align="absbottom" /><% if (awsInstance.AwsElasticGpus.Count == 0 && awsInstance.AwsNetworkInterfaces.Count == 0) { %><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="19" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } %>
                                                                            <img src="images/blank.png" width="32" height="16" />
                                                                            <% if (awsVolumeIndex < awsInstance.AwsVolumes.Count) { %>
                                                                                <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else { %>
                                                                                <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                            <% } %> 
                                                                            <img src="images/ar2_small.gif" width="9" height="9"/>
                                                                            <%= HttpUtility.HtmlEncode(awsVolume.VolumeId)%>
                                                                        </div>
                                                                    <% } %>
                                                                </div>
                                                            <% } %>
                                                            <% if (awsInstance.AwsElasticGpus.Count > 0) { %>
                                                                <div class="awsElasticGpu">
                                                                    <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16"/><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16"/><% } %>
                                                                    <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                    <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" align="absbottom" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="16" height="16" align="absbottom" /><% } %>
                                                                    <% if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="58" height="16" /><% } %>
                                                                        <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                    <% } else {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="52" height="16" /><% } else { %><img src="images/blank.png" width="74" height="16" /><% } %>
                                                                    <% } %>
                                                                    <img src="images/blank.png" width="16" height="16" align="absbottom" /><img src="images/blank.png" width="19" height="16" align="absbottom" />
                                                                    <% if (awsInstance.AwsNetworkInterfaces.Count > 0) { %>
                                                                        <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                    <% } else { %>
                                                                        <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                    <% } %>
                                                                    <% if (DefaultExpanded) { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                                                    <% } else { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                                                    <% } %> 
                                                                    <img src="images/elastic16.png" width="16" height="16" align="absbottom" />       
                                                                    Elastic GPUs (<%= HttpUtility.HtmlEncode(awsInstance.AwsElasticGpus.Count) %>)  
                                                                    <% int awsElasticGpuIndex = 0;
                                                                    foreach (AwsElasticGpu awsElasticGpu in awsInstance.AwsElasticGpus) {
                                                                        awsElasticGpuIndex += 1; %>
                                                                        <div class="awsElasticGpuDetail">
                                                                            <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16" /><% } %>
                                                                            <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                            <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="74" height="16" /><% } %>
                                                                            <% if (awsInstanceIndex == awsSubnet.AwsInstances.Count) { %><img src="images/blank.png" width="16" height="16" align="absbottom" />
                                                                            <% } else if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                                    if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" /><% } %>
                                                                                <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else { %><img src="images/blank.png" width="16" height="16" /><% } %>
                                                                            <img src="images/blank.png" width="35" height="16" />
                                                                            <% if (awsInstance.AwsNetworkInterfaces.Count == 0) { %><img src="images/blank.png" width="16" height="16" align="absbottom" /><% } else { %><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } %>
                                                                            <img src="images/blank.png" width="32" height="16" />
                                                                            <% if (awsElasticGpuIndex < awsInstance.AwsElasticGpus.Count) { %>
                                                                                <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else { %>
                                                                                <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                            <% } %>    
                                                                            <img src="images/ar2_small.gif" width="9" height="9"/>
                                                                            <%= HttpUtility.HtmlEncode(awsElasticGpu.ElasticGpuId) %>
                                                                        </div>
                                                                    <% } %>
                                                                </div>
                                                            <% } %>
                                                            <% if (awsInstance.AwsNetworkInterfaces.Count > 0) { %>
                                                                <div class="awsnetworkinterface">
                                                                    <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16" /><% } %>
                                                                    <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                    <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                    <% if (awsInstanceIndex == awsSubnet.AwsInstances.Count) { %>
                                                                            <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="52" height="16" /><% } else { %><img src="images/blank.png" width="39" height="16" /><% } %>
                                                                    <% } else {
                                                                            if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" /><% } else { %><img src="images/blank.png" width="23" height="16" /><% } %>
                                                                        <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                    <% } %>
                                                                    <img src="images/blank.png" width="35" height="16" /><img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                    <% if (DefaultExpanded) { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/collapse.gif" width="9" height="9" class="collapseawsregion" data-collapsed="0">
                                                                    <% } else { %>
                                                                        <img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" class="collapseawsregion" data-collapsed="1">
                                                                    <% } %>
                                                                    <img src="images/Network.gif" width="16" height="16" align="absbottom" />    
                                                                    Network Interfaces (<%= HttpUtility.HtmlEncode(awsInstance.AwsNetworkInterfaces.Count) %>)  
                                                                    <% int awsnetworkinterfaceindex = 0;
                                                                    foreach (AwsNetworkInterface awsnetworkinterface in awsInstance.AwsNetworkInterfaces) {
                                                                        awsnetworkinterfaceindex += 1; %>
                                                                        <div class="awsNetworkInterfaceDetail">
                                                                            <% if (awsContainerIndex < awsContainerCount) { %><img src="images/blank.png" width="32" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="48" height="16" /><% } %>
                                                                            <% if (previousavailibilityzonecount < availibilityZones) { %><img src="images/blank.png" width="35" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="51" height="16" /><% } %>
                                                                            <% if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="23" height="16" /><img src="images/ar4.gif" width="16" height="16" align="absbottom" /><% } else { %><img src="images/blank.png" width="74" height="16" /><% } %>
                                                                            <% if (awsInstanceIndex == awsSubnet.AwsInstances.Count) { %><img src="images/blank.png" width="16" height="16" align="absbottom" />
                                                                            <% } else if (awsInstanceIndex < awsSubnet.AwsInstances.Count) {
                                                                                    if (awsSubnetIndex < awsContainer.AwsSubnets.Count(x => x.AvailabilityZone == awsSubnet.AvailabilityZone)) { %><img src="images/blank.png" width="35" height="16" /><% } %>
                                                                                <img src="images/ar4.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else { %><img src="images/blank.png" width="16" height="16" /><% } %>
                                                                            <img src="images/blank.png" width="35" height="16" />
                                                                            <img src="images/blank.png" width="44" height="16" />
                                                                            <% if (awsnetworkinterfaceindex < awsInstance.AwsNetworkInterfaces.Count) { %>
                                                                                <img src="images/ar1.gif" width="16" height="16" align="absbottom" />
                                                                            <% } else { %>
                                                                                <img src="images/ar3.gif" width="16" height="16" align="absbottom" />
                                                                            <% } %>  
                                                                            <img src="images/ar2_small.gif" width="9" height="9"/>
                                                                            <%= HttpUtility.HtmlEncode(awsnetworkinterface.NetworkInterfaceId) %>
                                                                        </div>
                                                                    <% } %>
                                                                </div>
                                                            <% } %>
                                                        </div>
                                                     <% } %>
                                                </div>
                                            <% } %>
                                        <% } %>
                                    </div>
                                 <% } %>       
                                </div>
                        </div>                    
                <% } %>
            <% } %>
        </div>
    </form>
</div>
