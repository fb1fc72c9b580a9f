<%@ Page Language="C#" MasterPageFile="~/asset.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The asset page's Scanned OIDs tab: the custom OID values the service's SNMP scan stored for the asset (OidData, written by
    // OidManager), labelled by the OID of their target (OidKey), by target and label.
    protected DataTable Oids;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Detail_Viewer);
        Oids = LS.DB.ExecuteDataset(@"SELECT ISNULL(k.Label, d.Label) AS Label, d.[Key], d.Data, d.LastChanged, t.Description
FROM OidData d LEFT OUTER JOIN OidKey k ON k.TargetId = d.TargetId AND k.[Key] = d.[Key] LEFT OUTER JOIN OidTarget t ON t.TargetId = d.TargetId
WHERE d.AssetId = @assetid ORDER BY d.TargetId, Label", LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
    }
</script>
<asp:Content ID="HeadBlock" ContentPlaceHolderID="assethead" runat="server">
</asp:Content>
<asp:Content ID="DetailBlock" ContentPlaceHolderID="assetdetail" runat="server">
    <table width="100%" border="0" cellspacing="0" cellpadding="2" id="assetoids">
        <tr><td class="lef"><b>Target</b></td><td class="lef"><b>Label</b></td><td class="lef"><b>OID</b></td><td class="lef" width="100%"><b>Value</b></td><td class="lef"><b>Last changed</b></td></tr>
        <% foreach (DataRow row in Oids.Rows) { %>
        <tr>
            <td class="lef"><%: row["Description"] %></td>
            <td class="lef"><%: row["Label"] %></td>
            <td class="lef"><%: row["Key"] %></td>
            <td class="lef"><%: row["Data"] %></td>
            <td class="lef" style="white-space: nowrap"><%: row["LastChanged"] == DBNull.Value ? "" : ((DateTime)row["LastChanged"]).ToString(LS.User.Current().DateTimeFormat) %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
