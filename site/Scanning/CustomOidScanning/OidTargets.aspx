<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_CustomOidScanning_Targets" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS.Models.Oid" %>

<script type="text/javascript">
    $(document).ready(function () {
        $('#snmpoidtbl #targettypefilter').selectpicker({'width':'180px'});
        $('#snmpoidtbl .selectp').selectpicker({ 'width': '100px' });

        <% if (!string.IsNullOrEmpty(View.TargetFilter.Selected)) { %><% var selected = HttpUtility.JavaScriptStringEncode(View.TargetFilter.Selected); %>
            $('#snmpoidtbl #<%= selected %>').focus();
            if ($('#snmpoidtbl #<%= selected %>').get(0) != undefined) {
                if ($('#snmpoidtbl #<%= selected %>').get(0).setSelectionRange) {
                    var len = $('#snmpoidtbl #<%= selected %>').val().length * 2;
                    $('#snmpoidtbl #<%= selected %>').get(0).setSelectionRange(len, len);
                } else {
                    $('#snmpoidtbl #<%= selected %>').val($('#snmpoidtbl #<%= selected %>').val());
                }
            }
        <% } %>
        
    });
</script>
<% bool noTargets = View.Targets.Count == 0 && View.TargetFilter.TargetType == 0 && string.IsNullOrEmpty(View.TargetFilter.Target) && string.IsNullOrEmpty(View.TargetFilter.Manufacturer) && string.IsNullOrEmpty(View.TargetFilter.Model) && string.IsNullOrEmpty(View.TargetFilter.OidFilter) && View.TargetFilter.Enabled == -1 && View.TargetFilter.DeleteOnRescan == -1 && string.IsNullOrEmpty(View.TargetFilter.Description); %>
<table id="snmpoidtbl" cellspacing="0" cellpadding="0" class="configtable" data-page="<%: View.TargetFilter.Page %>" data-order="<%: View.TargetFilter.Order %>" data-sort="<%: View.TargetFilter.Sort %>" data-count="<%: View.TargetsCount %>" <% if (noTargets) { %>style="display: none;"<% } %>>
    <thead>
        <tr class="targetssortrow">
            <th></th>
            <th></th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 2) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Target Type</th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 3) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Target</th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 4) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Manufacturer</th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 5) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Model</th>
            <th>Mapped SNMP Data</th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 7) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Enabled</th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 8) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Delete On Rescan</th>
            <th class="sortableth <% if (View.TargetFilter.Sort == 9) { %>sorting_<%: View.TargetFilter.Order.ToLower() %><% } %>">Description</th>
            <th></th>
            <th></th>
        </tr>
        <tr>
            <th><input type="checkbox" id="chkallsnmptargets" style="margin-left: 0px;"/></th>
            <th width="16"></th>
            <th>
                <select id="targettypefilter">
                    <option value="0">All</option>
                    <% foreach (OIDTargetType type in View.TargetTypes) { %>
                            <option value="<%: type.TargetTypeID %>" <% if (type.TargetTypeID == View.TargetFilter.TargetType) { %>selected="selected"<% } %> data-content="<img width='16' height='16' align='absbottom' src='<%= LS.General.PathPrefix() + "images/" + type.Icon %>'>&nbsp;<%: type.Name %>"><%: type.Name %></option>
                       <% } %>
                </select>
            </th>
            <th><input type="text" class="filtercol" id="targetfilter" value="<%: View.TargetFilter.Target %>"/></th>
            <th><input type="text" class="filtercol" id="manufacturerfilter" value="<%: View.TargetFilter.Manufacturer %>"/></th>
            <th><input type="text" class="filtercol" id="modelfilter" value="<%: View.TargetFilter.Model %>"/></th>
            <th><input type="text" class="filtercol" id="oidfilter" value="<%: View.TargetFilter.OidFilter %>"/></th>
            <th>
                <select id="enabledfilter" class="selectp">
                    <option value="-1">All</option>
                    <option value="1" <% if (View.TargetFilter.Enabled == 1) { %>selected="selected"<% } %>>Enabled</option>
                    <option value="0" <% if (View.TargetFilter.Enabled == 0) { %>selected="selected"<% } %>>Disabled</option>
                </select>
            </th>
            <th>
                <select id="deleteonrescanfilter" class="selectp">
                    <option value="-1">All</option>
                    <option value="1" <% if (View.TargetFilter.DeleteOnRescan == 1) { %>selected="selected"<% } %>>Yes</option>
                    <option value="0" <% if (View.TargetFilter.DeleteOnRescan == 0) { %>selected="selected"<% } %>>No</option>
                </select>
            </th>
            <th><input type="text" class="filtercol" id="descriptionfilter" value="<%: View.TargetFilter.Description %>"/></th>
            <th width="16"></th>
            <th width="16"></th>
        </tr>
    </thead>
    <tbody>
        <% foreach (OIDTarget target in View.Targets) { %>
            <tr data-tid="<%: target.TargetID %>">
                <% var targetType = View.TargetTypes.FirstOrDefault(x => x.TargetTypeID == target.TargetTypeID); %>
                <td><input type="checkbox" class="targetchk" value="<%: target.TargetID %>"/></td>
                <td axis="icon"><img alt="" src="<%= LS.General.PathPrefix() %>images/<%: target.Icon %>" width="16" height="16"/></td>
                <td axis="targettype"><%: targetType == null ? "" : targetType.Name %></td>
                <td axis="target" class="targettarget" title="<%: target.Target %>"><%: target.Target %></td>
                <td axis="manufacturer" class="targetmanufacturer" title="<%: target.Manufacturer %>"><%: target.Manufacturer %></td>
                <td axis="model" class="targetmodel" title="<%: target.Model %>"><%: target.Model %></td>
                <td style="height:100%; width:250px;">
                    <% bool mappingsOpen = View.TargetFilter.MappingsOpen.Contains(target.TargetID.ToString()); %>
                    <a href="<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=showmappings&tid=<%: target.TargetID %>" class="showmappings showdetails" data-expanded="<%: mappingsOpen ? "1" : "0" %>">
                        <img width="9" height="9" src="<%= LS.General.PathPrefix() %>images/<%: mappingsOpen ? "collapse" : "expand" %>.gif" style="padding-top:1px"/>&nbsp;<%: mappingsOpen ? "Hide" : "Show" %> mappings
                    </a>
                    <div class="targetmappedoids">
                        <% if (mappingsOpen) { Server.Execute(LS.General.PathPrefix() + "Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=showmappings&tid=" + target.TargetID); } %>
                    </div>
                </td>
                <td axis="enabled"><input type="checkbox" class="targetenabled" <% if (target.Enabled) { %>checked="checked"<% } %> data-tid="<%: target.TargetID %>"/></td>
                <td axis="deleteOnRescan"><input type="checkbox" class="targetdeleteonrescan" <% if (target.DeleteOnRescan) { %>checked="checked"<% } %> data-tid="<%: target.TargetID %>"/></td>
                <td axis="description" class="targetdescription" title="<%: target.Description %>"><%: target.Description %></td>
                <td>
                    <a href="<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=EditTarget&tid=<%: target.TargetID %>" class="edittarget">
                        <img width="16" height="16" src="<%= LS.General.PathPrefix() %>images/edit.png"/>
                    </a>
                </td>
                <td>
                    <a href="<%= LS.General.PathPrefix() %>Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=DeleteTarget&tid=<%: target.TargetID %>" class="deletetarget">
                        <img width="16" height="16" src="<%= LS.General.PathPrefix() %>images/delete16.png"/>
                    </a>
                </td>
            </tr>
        <% } %>
    </tbody>
</table>
