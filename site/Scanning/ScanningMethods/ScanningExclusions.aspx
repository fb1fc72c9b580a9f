<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningMethods_ScanningExclusions" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Extensions" %>

<script type="text/javascript">
    $(document).ready(function () {
        $('#exclusionsfilter<%=Selected %>').focus();
        if ($('#exclusionsfilter<%=Selected %>').get(0) != undefined) {
            if ($('#exclusionsfilter<%=Selected %>').get(0).setSelectionRange) {
                var len = $('#exclusionsfilter<%=Selected %>').val().length * 2;
                $('#exclusionsfilter<%=Selected %>').get(0).setSelectionRange(len, len);
            } else {
                $('#exclusionsfilter<%=Selected %>').val($('#exclusionsfilter<%=Selected %>').val());
            }
        }

        <%       
        if(Page > 0)
            {
        %>
        $('.prevexclusionspage').removeClass('notshown'); <%
                    
                }
        else
        {
                    %>$('.prevexclusionspage').addClass('notshown');
        <%
        } %>
        $('.exclusionsshown').html('<%=Page * 100 + 1 %> - <%=Page * 100 + Exclusions.Rows.Count %> of <%=Amount %> shown');
        <%if (Amount > Page * 100 + Exclusions.Rows.Count)
        {%>$('.nextexclusionspage').removeClass('notshown');<%
                    
        }
        else
        {%>$('.nextexclusionspage').addClass('notshown');<%   
        } if (Amount < 101)
        {%>
        $('.exclusionsshown').parent().hide();
        <%}
        else
        {%>
        $('.exclusionsshown').parent().show();
        <%}%>
        <%if (!AnyUserMadeExclusionExists) {%>
            $('#scanningExclusionsInfoBlock').hide();
        <%} else { %>
            $('#scanningExclusionsInfoBlock').show();
        <%} %>
    });  
</script>

<table id="acteditexclusion" cellspacing="0" cellpadding="0" class="configtable">
    <thead>
        <tr>
            <th>&nbsp;</th>
            <th class="exclusionssortrow" rel="1">Exclusion type</th>
            <th class="exclusionssortrow" rel="2">Exclude</th>
            <th class="exclusionssortrow" rel="3">Exclusion reason</th>
            <th class="exclusionssortrow" rel="4">Comments</th>
            <th class="excludeMultipleServers">Targeted Scanserver(s)</th>
            <th class="dummy"></th>
            <th width="16" class="excludeMultipleServers"></th>
            <th width="16"></th>
        </tr>
        <tr>
            <th>&nbsp;</th>
            <th>
                <select id="exclusionsfilter1" rel="1">
                    <option value="-1">All</option>
                    <option value="<%:((int)ScanningExclusionType.IP) %>" <% if (Type == (int)ScanningExclusionType.IP) { %>selected="selected"<% } %>><%:ScanningExclusionType.IP.GetDescription()%></option>
                    <option value="<%:((int)ScanningExclusionType.IPRange) %>" <% if (Type == (int)ScanningExclusionType.IPRange) { %>selected="selected"<% } %>><%:ScanningExclusionType.IPRange.GetDescription()%></option>
                    <option value="<%:((int)ScanningExclusionType.Name) %>" <% if (Type == (int)ScanningExclusionType.Name) { %>selected="selected"<% } %>><%:ScanningExclusionType.Name.GetDescription()%></option>
                    <option value="<%:((int)ScanningExclusionType.HostRange) %>" <% if (Type == (int)ScanningExclusionType.HostRange) { %>selected="selected"<% } %>><%:ScanningExclusionType.HostRange.GetDescription()%></option>
                    <option value="<%:((int)ScanningExclusionType.MAI) %>" <% if (Type == (int)ScanningExclusionType.MAI) { %>selected="selected"<% } %>><%:ScanningExclusionType.MAI.GetDescription()%></option>
                </select>
            </th>
            <th><input type="text" id="exclusionsfilter2" class="filtercol" value="<%:Exclude %>" rel="2"/></th>
            <th><input type="text" id="exclusionsfilter3" class="filtercol" value="<%:Reason %>" rel="3"/></th>
            <th><input type="text" id="exclusionsfilter4" class="filtercol" value="<%:Comments %>" rel="4"/></th>
            <th class="excludeMultipleServers">&nbsp;</th>
            <th class="dummy"></th>
            <th width="16" class="excludeMultipleServers"></th>
            <th width="16"></th>
        </tr>
    </thead>
    <tbody>
        <%
            int index = 0;
            foreach (DataRow r in Exclusions.Rows)
            {
                index++;
         %>
            <tr <% if (index % 2 == 0) {%>class="even"<%} %>>
                <td ><img src="<%=General.PathPrefix()%>images/<%:r["Icon"]%>" width="16" height="16" /></td>
                <td class="lock" axis="typeexclusion" >
                    <%:(ScanningExclusionType)r["Type"] == ScanningExclusionType.IPRange ? (r["Exclude"].ToString().Contains('-') ? "IP Range" : "IP Address") : ((ScanningExclusionType)r["Type"]).GetDescription()  %>
                </td>
                <td class="required lock" axis="Type"><%: r["Exclude"].ToString()%></td>
                <td axis="AssetExclusionReasonText" class="lock"><%: r["Reason"]%> </td>
                <td axis="Comment" class="lock"><%:r["Comment"]%></td>
                <td class="lock excludeMultipleServers" axis="ScanningServer"><%:r["Scanservers"]%></td>
                <td class="dummy" axis="eventid"><%:r["IgnoreID"].ToString() == "-1" ? "" : r["IgnoreID"]%></td>
                <td class="lock excludeMultipleServers">
                    <%if ((ScanningExclusionType)r["Type"] != ScanningExclusionType.HostRange) {%>
                        <a href="#" class="changeExclusionServers" title="Change targeted scanningservers" data-type="<%:r["Type"]%>"><img src="<%=General.PathPrefix()%>images/server_edit.png" /></a>
                    <%} %>
                </td>
                <td style="text-align: center;" class="secondlast"><a href="#" class="delExclude" data-type="<%:r["Type"]%>"><img src="<%=General.PathPrefix()%>images/delete16.png" /></a></td>
            </tr>
        <%} %>
    </tbody>
</table>
