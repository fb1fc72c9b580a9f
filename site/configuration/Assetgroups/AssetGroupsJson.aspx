<%@ Page Language="C#" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.WS.Exclude" %><%
    // The assets of a static asset group on the asset groups page (tblassetgrouplink). getassetsingroup (id, top, page,
    // s0-s7 the column filters as prefixes, orderby the header's column, dir=desc): a page of rows [asset id, type icon,
    // name, domain, type, OU, IP address, model, manufacturer, OS] and the total in Emsg; the group is kept as the one the
    // page shows, from which deletefromgroup (id: asset ids, comma-separated) removes assets. addassets (to: the group):
    // the dialog of the assets not in the group, and on post the checked ones (assetid) are added.
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetGroups);
    const string Columns = @"SELECT a.AssetID, COALESCE(t.AssetTypeIcon16, '') AS Icon, COALESCE(a.AssetName, '') AS AssetName, COALESCE(a.Domain, '') AS Domain,
    COALESCE(t.AssetTypename, '') AS AssetType, COALESCE(c.Ou, '') AS OU, COALESCE(a.IPAddress, '') AS IPAddress, COALESCE(u.Model, '') AS Model,
    COALESCE(u.Manufacturer, '') AS Manufacturer, COALESCE(o.OSname, '') AS OS
FROM tblAssets a LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = a.Assettype LEFT OUTER JOIN tblADComputers c ON c.AssetId = a.AssetID
    LEFT OUTER JOIN tblAssetCustom u ON u.AssetID = a.AssetID LEFT OUTER JOIN tsysOS o ON o.OScode = a.OScode ";
    var result = new JsReturnObject();
    int group;
    switch (Request["action"])
    {
        case "getassetsingroup":
            int.TryParse(Request["id"], out group);
            Session["assetgroupid"] = group;
            List<DataRow> rows = DB.ExecuteDataset(Columns + "WHERE a.AssetID IN (SELECT AssetID FROM tblassetgrouplink WHERE AssetGroupID = @group)",
                DB.NewDBParameter("@group", group)).Rows.Cast<DataRow>().ToList();
            for (int filter = 0; filter < 8; filter++)
            {
                string value = Request["s" + filter];
                if (!string.IsNullOrEmpty(value) && value != "undefined")
                {
                    rows = rows.Where(r => r[filter + 2].ToString().StartsWith(value, StringComparison.OrdinalIgnoreCase)).ToList();
                }
            }
            int orderby, top, page;
            if (!int.TryParse(Request["orderby"], out orderby) || orderby < 2 || orderby > 9) orderby = 2;
            rows = (Request["dir"] == "desc" ? rows.OrderByDescending(r => r[orderby].ToString()) : rows.OrderBy(r => r[orderby].ToString())).ToList();
            if (!int.TryParse(Request["top"], out top) || top < 1) top = 100;
            if (!int.TryParse(Request["page"], out page) || page < 1) page = 1;
            result.Emsg = rows.Count.ToString();
            foreach (DataRow row in rows.Skip((page - 1) * top).Take(top))
            {
                result.AddedRows.Add(row.ItemArray.Select((value, i) => i < 2 ? value.ToString() : HttpUtility.HtmlEncode(value.ToString())).ToArray());
            }
            break;
        case "deletefromgroup":
            group = Session["assetgroupid"] as int? ?? 0;
            foreach (string asset in (Request.Form["id"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DB.ExecuteNonQuery("DELETE FROM tblassetgrouplink WHERE AssetGroupID = @group AND AssetID = @asset", DB.NewDBParameter("@group", group), DB.NewDBParameter("@asset", asset.Trim()));
            }
            break;
        case "addassets":
            int.TryParse(Request["to"], out group);
            if (Request.HttpMethod == "POST")
            {
                foreach (string asset in Request.Form.GetValues("assetid") ?? new string[0])
                {
                    DB.ExecuteNonQuery(@"INSERT INTO tblassetgrouplink (AssetID, AssetGroupID) SELECT @asset, @group
WHERE NOT EXISTS (SELECT 1 FROM tblassetgrouplink WHERE AssetID = @asset AND AssetGroupID = @group)", DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@group", group));
                }
                break;
            }
            DataTable assets = DB.ExecuteDataset(Columns + "WHERE a.AssetID NOT IN (SELECT AssetID FROM tblassetgrouplink WHERE AssetGroupID = @group) ORDER BY a.AssetName",
                DB.NewDBParameter("@group", group)); %>
<form id="addassetsfrm" method="post">
    <table id="addassetstable" class="configtable" cellspacing="0" cellpadding="0">
        <thead><tr><th></th><th>Asset</th><th>Domain</th><th>AssetType</th><th>IP address</th></tr></thead>
        <tbody>
        <% foreach (DataRow asset in assets.Rows) { %>
            <tr><td><input type="checkbox" name="assetid" value="<%: asset["AssetID"] %>" /></td><td><%: asset["AssetName"] %></td><td><%: asset["Domain"] %></td><td><%: asset["AssetType"] %></td><td><%: asset["IPAddress"] %></td></tr>
        <% } %>
        </tbody>
    </table>
    <input type="hidden" id="ToAppend" name="ToAppend" value="" />
</form>
<%          return;
        default:
            result.Error = true;
            result.Emsg = Tr.Do("Unknown action.");
            break;
    }
    Response.Write(result.GetJson());
%>
