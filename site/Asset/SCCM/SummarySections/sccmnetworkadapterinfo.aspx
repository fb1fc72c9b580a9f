<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SCCM_SummarySections_sccmnetworkadapterinfo" %>
<%@ Import Namespace="LS.Models.Sccm" %>
<table width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
        <tr>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Index</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">IP Address</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">IP Subnet</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">MAC Address</td>
            <td valign="middle" class="tblcell" style="white-space: nowrap;">Service Name</td>
            <td class="tblcell" width="100%">&nbsp;</td>
        </tr>

<%
    int rowIndex = 1;
    foreach (SccmNetworkAdapter adapter in sccmAssetInfo.SccmNetworkAdapters)
    { %>
    <tr <% if (rowIndex % 2 == 0) { %>class="ne"<% } %>>
        <td align="left" class="stippel">
           <span><%: adapter.Index %></span>
        </td>

        <td align="left" class="stippel">
            <span><%: adapter.IpAddress %></span>
        </td>

        <td align="left" class="stippel">
            <span><%: adapter.IpSubnet %></span>
        </td>

        <td align="left" class="stippel">
            <span><%: adapter.MacAddress %></span>
        </td>

        <td align="left" class="stippel">
            <span><%: adapter.ServiceName %></span>
        </td>
    </tr>
    
    <% rowIndex++;
    } %>
    
</table>
