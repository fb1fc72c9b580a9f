<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    // Executed by configrep.aspx after the asset id in its heading: the asset's description.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Mainconsoleview);
    object description = LS.DB.ExecuteScalar("SELECT Description FROM tblAssets WHERE AssetID = @assetid", LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
    if (description != null && description != DBNull.Value && description.ToString() != "") { %> - <%: description %><% } %>
