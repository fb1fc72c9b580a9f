<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %><%
    // Executed by hardware.aspx for subdet=recoverykeys: the BitLocker recovery keys of the asset, which the service stores
    // under the asset's Active Directory computer object (BitLockerRecoveryKey.AdObjectId, tblADComputers).
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Detail_Viewer);
    DataTable keys = LS.DB.ExecuteDataset(@"SELECT k.RecoveryKey FROM BitLockerRecoveryKey k INNER JOIN tblADComputers c ON c.AdObjectId = k.AdObjectId
WHERE c.AssetId = @assetid ORDER BY k.BitLockerRecoveryKeyId", LS.DB.NewDBParameter("@assetid", Request["AssetID"])); %>
<tr>
    <td>
        <table width="100%" border="0" cellspacing="0" cellpadding="2" id="recoverykeys">
            <tr><td class="lef"><b>Recovery key</b></td></tr>
            <% foreach (DataRow key in keys.Rows) { %>
            <tr><td class="lef"><%: key["RecoveryKey"] %></td></tr>
            <% } %>
            <% if (keys.Rows.Count == 0) { %>
            <tr><td class="lef">No information found</td></tr>
            <% } %>
        </table>
    </td>
</tr>
