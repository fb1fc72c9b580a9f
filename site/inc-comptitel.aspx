<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    // Executed by configrep.aspx below its heading: the asset the configuration report is about.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Mainconsoleview);
    DataTable asset = LS.DB.ExecuteDataset("SELECT AssetName, Domain, IPAddress, Lastseen FROM tblAssets WHERE AssetID = @assetid", LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
    foreach (DataRow row in asset.Rows) { %>
<table border="0" cellspacing="0" cellpadding="2">
    <tr><td class="lef">Name</td><td class="lef"><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: Request["AssetID"] %>"><%: row["AssetName"] %></a></td></tr>
    <tr><td class="lef">Domain</td><td class="lef"><%: row["Domain"] %></td></tr>
    <tr><td class="lef">IP address</td><td class="lef"><%: row["IPAddress"] %></td></tr>
    <tr><td class="lef">Last seen</td><td class="lef"><%: row["Lastseen"] %></td></tr>
</table>
<% } %>
