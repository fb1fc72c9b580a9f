<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Azure_Disks" Title="" %>
<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td valign="top">
            <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <tr class="sml">
                    <td valign="middle" class="tblcell">&nbsp;</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Name</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">LUN</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Size (GB)</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Storage Account Type</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Caching Type</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Write Accelerator Enabled</td>
                    <td valign="middle" class="tblcell" style="white-space: nowrap">Disk Encryption Enabled</td>
                    <td valign="middle" class="tblcell" width="100%">&nbsp;</td>
                </tr>
                <%if (!License.HasAccessToFeatures()) {%>
                    </table>
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                        <tr>
                            <td>
                                <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int)LS.Enums.FeatureType.AzureInfo); %>
                            </td>
                        </tr>
                    </table>
                    <table width="100%" border="0" cellpadding="2" cellspacing="0">
                <%} else {
                    int i = 0; %>
                    <% foreach (var disk in Disks) { %>
                        <tr <%if (i % 2 == 0) {%>class="ne" <%}%>>
                            <td class="lef"><img src="<%= LS.General.PathPrefix() %>images/diskpartition.png" alt="" width="16" height="16" /></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.Disk == null ? "" : disk.Disk.Name %></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.Lun %></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.Disk == null ? "" : disk.Disk.DiskSizeGb.ToString() %></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.Disk == null ? "" : disk.Disk.StorageAccountType %></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.CachingType %></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.IsWriteAcceleratorEnabled %></td>
                            <td class="lef" style="white-space: nowrap"><%: disk.IsDiskEncryptionEnabled %></td>
                            <td class="lef" width="100%">&nbsp;</td>
                        </tr>
                        <%i += 1;%>
                    <% } %>
                <% } %>
            </table>
        </td>
    </tr>
</table>
