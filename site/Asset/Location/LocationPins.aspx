<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    // Executed by the location pages (location.aspx, Map.aspx, PrintPreview.aspx): the pins of the assets placed at the
    // location (AssetID, or the location ChildAssetID is placed at), where the map was saved; deletable=1 adds the delete link.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Access);
    const string Location = "FROM tblAssetRelations r INNER JOIN tblAssets l ON l.AssetID = r.ParentAssetID AND l.Assettype = 66 ";
    object location = Request["ChildAssetID"] == null ? Request["AssetID"]
        : LS.DB.ExecuteScalar("SELECT TOP 1 r.ParentAssetID " + Location + "WHERE r.ChildAssetID = @child", LS.DB.NewDBParameter("@child", Request["ChildAssetID"]));
    System.Data.DataTable pins = LS.DB.ExecuteDataset("SELECT r.ID, ISNULL(r.posX, 0) AS posX, ISNULL(r.posY, 0) AS posY, a.AssetID, a.AssetName, t.AssetTypeIcon16 " + Location +
        "INNER JOIN tblAssets a ON a.AssetID = r.ChildAssetID LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = a.Assettype WHERE r.ParentAssetID = @location ORDER BY a.AssetName",
        LS.DB.NewDBParameter("@location", location));
    foreach (System.Data.DataRow pin in pins.Rows) { %>
    <div data-left="<%: pin["posX"] %>" data-top="<%: pin["posY"] %>" style="position: absolute; left: <%: pin["posX"] %>px; top: <%: pin["posY"] %>px; white-space: nowrap" class="ui-widget-content draggable stippel assetpin" data-relation="<%: pin["ID"] %>" title="<%: pin["AssetName"] %>"><img class="dragimg" src="<%= LS.General.PathPrefix() %>images/<%: pin["AssetTypeIcon16"] %>" width="16" height="16"/><span><a class="popup" style="display:inline-block" href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%: pin["AssetID"] %>" rel="<%: pin["AssetID"] %>"><%: pin["AssetName"] %></a><% if (Request["deletable"] == "1") { %><a href="#" title="delete" class="delmapasset" style="display:inline-block"><img alt="del" src="<%= LS.General.PathPrefix() %>images/delete.png" width="10" height="10"/></a><% } %></span></div><%
    } %>
