<%@ Page Language="C#" MasterPageFile="~/asset.master" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The Windows asset page's Event log tab: the events the service's event log scan stored for the asset (tblNtlog with
    // its sources and messages), newest first.
    protected DataTable Events;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Detail_Viewer);
        Events = LS.DB.ExecuteDataset(@"SELECT tblNtlog.TimeGenerated, tblNtlog.Eventtype, tblNtlog.Eventcode, tblNtlogSource.Sourcename, tblNtlogMessage.message
FROM tblNtlog LEFT OUTER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID
LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID
WHERE tblNtlog.AssetID = @assetid ORDER BY tblNtlog.TimeGenerated DESC", LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
    }
</script>
<asp:Content ID="HeadBlock" ContentPlaceHolderID="assethead" runat="server">
</asp:Content>
<asp:Content ID="DetailBlock" ContentPlaceHolderID="assetdetail" runat="server">
    <table width="100%" border="0" cellspacing="0" cellpadding="2" id="assetevents">
        <tr><td class="lef"><b>Time</b></td><td class="lef"><b>Type</b></td><td class="lef"><b>Event ID</b></td><td class="lef"><b>Source</b></td><td class="lef" width="100%"><b>Message</b></td></tr>
        <% foreach (DataRow row in Events.Rows) { %>
        <tr>
            <td class="lef" style="white-space: nowrap"><%: row["TimeGenerated"] == DBNull.Value ? "" : ((DateTime)row["TimeGenerated"]).ToString(LS.User.Current().DateTimeFormat) %></td>
            <td class="lef"><%: row["Eventtype"] %></td>
            <td class="lef"><%: row["Eventcode"] %></td>
            <td class="lef"><%: row["Sourcename"] %></td>
            <td class="lef"><%: row["message"] %></td>
        </tr>
        <% } %>
    </table>
</asp:Content>
