<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_SCCM_SummarySections_GeneralSccmInfo" %>
<%@ Import Namespace="System.Data" %>

<style type="text/css">
    #generalsccminfocontent > tbody > tr td:first-of-type {
        width: 220px;
    }
</style>

<%
    DataTable assetTypeInfo;
    if (!string.IsNullOrEmpty(Request["assetid"]))
    {
        string query = "SELECT tblAssets.AssetID, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssets.Assettype FROM tblAssets \n                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @assetid";
        assetTypeInfo = LS.DB.ExecuteDataset(query, new System.Data.IDbDataParameter[] { LS.DB.NewDBParameter("@assetid", Request["assetid"]) });
    }
    else
    {
        assetTypeInfo = new DataTable();
    }
    string assetTypeName = assetTypeInfo.Rows.Count > 0 ? assetTypeInfo.Rows[0]["AssetTypename"].ToString() : Request["AssetTypename"];
    string icon = assetTypeInfo.Rows.Count > 0 ? assetTypeInfo.Rows[0]["Icon"].ToString() : Request["icon"];
    string assetType = assetTypeInfo.Rows.Count > 0 ? assetTypeInfo.Rows[0]["Assettype"].ToString() : Request["Assettype"];
%>

<table id="generalsccminfocontent" width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
    <tbody>
        <tr>
            <td align="right" valign="top"><strong>Asset type:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span>
                    <img alt="" src="<%= LS.General.PathPrefix() %>images/<%: icon %>" width="16" height="16" align="absbottom"/>&nbsp;
                    <a href="<%= LS.General.PathPrefix() %>Report/report.aspx?det=Web50getdevicebytype&title=All%20<%: assetTypeName %>%20assets&@devicetype=<%: assetType %>"><%: assetTypeName %></a>
                </span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Bios Serial Number:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.BiosSerialNumber %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>CPU Manufacturer:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.CpuManufacturer %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>CSD Version:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.CsdVersion %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Full Domain Name:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.FullDomainName %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>IP Address:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.IpAddress %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Last Scan Date:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.LastScanDate.ToString(LS.User.Current().DateTimeFormat) %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Name:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.Name %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Norm Speed:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.NormSpeed %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Number of Cores:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.NumberOfCores %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Number of Processors:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.NumberOfProcessors %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Name and Version:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.OperatingSystemNameandVersion %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Caption:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.OsCaption %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Manufacturer:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.OsManufacturer %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Name:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.OsName %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Serial Number:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.OsSerialNumber %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>OS Version:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.OsVersion %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>PC Manufacturer:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.PcManufacturer %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>PC Model:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.PcModel %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Resource Domain or Workgroup:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.ResourceDomainORWorkgroup %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Resource Id:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.ResourceId %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Number of SCCM Network Adapters:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.SccmNetworkAdapters.Count %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>SCCM Site Id:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.SccmSiteId %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Software count:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: sccmAssetInfo.SccmSoftwares.Count %></span>
            </td>
        </tr>
        <tr>
            <td align="right" valign="top"><strong>Total Physical Memory:</strong>&nbsp;</td>
            <td align="left" class="stippel">
                <span><%: LS.General.FormatMemory(sccmAssetInfo.TotalPhysicalMemory.ToString(), false) %></span>
            </td>
        </tr>
    </tbody>
</table>
