<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SCCM_SummarySections_SccmSiteDetails" %>
<%@ Import Namespace="System.Data" %>

<table id="generalsccmserverinfo" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
    <tbody>
    <tr>
        <td align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
        <td align="left" class="stippel">
            <span><%: sccmSiteInfo.Name %></span>
        </td>
    </tr>
    <tr>
        <td align="right" valign="top"><strong>Buildnumber:</strong>&nbsp;</td>
        <td align="left" class="stippel">
            <span><%: sccmSiteInfo.BuildNumber %></span>
        </td>
    </tr>
    <tr>
        <td align="right" valign="top"><strong>Code:</strong>&nbsp;</td>
        <td align="left" class="stippel">
            <span><%: sccmSiteInfo.Code %></span>
        </td>
    </tr>
    <tr>
        <td align="right" valign="top"><strong>Status:</strong>&nbsp;</td>
        <td align="left" class="stippel">
            <span><%: sccmSiteInfo.Status %></span>
        </td>
    </tr>
    <tr>
        <td align="right" valign="top"><strong>Version:</strong>&nbsp;</td>
        <td align="left" class="stippel">
            <span><%: sccmSiteInfo.Version %></span>
        </td>
    </tr>
    </tbody>
</table>
<table width="100%" border="0" cellpadding="1" cellspacing="0" id="softtbl">
    <tr>
        <td width="50%" valign="middle" class="compmenu" style="border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;"><strong><span class="stippel"></span>&nbsp;Site assets </strong></td>
    </tr>
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="1" cellspacing="0" >
                <thead>
                    <th valign="middle" class="tblcell">Name</th>
                    <th valign="middle" class="tblcell">OS Version</th>
                    <th valign="middle" class="tblcell">Model</th>
                    <th width="100%" valign="middle" class="tblcell">&nbsp;</th>
                </thead>
            <%
                int rowIndex = 1;
                foreach (DataRow row in sccmSiteAssets.Rows)
                { %>
                <tr <% if (rowIndex % 2 == 0) { %>class="ne"<% } %>>
                    <% if (row["AssetId"] != DBNull.Value)
                       { %>
                            <td class="lef" style="white-space: nowrap"><a rel="<%: row["AssetId"] %>" class="popup" href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: row["AssetId"] %>"><%: row["Name"] %></a></td>   
                        <% }
                       else
                       { %>
                            <td class="lef" style="white-space: nowrap"><%: row["Name"] %></td>   
                        <% } %>
                    <td class="stippel" style="white-space: nowrap"><%: row["OperatingSystemNameandVersion"] %></td>
                    <td class="lef" style="white-space: nowrap"><%: row["PcModel"] %></td>
                    <td class="lef" width="100%">&nbsp;</td>
                </tr>
                <% rowIndex++;
                } %>

            </table>
        </td>
    </tr>
</table>
