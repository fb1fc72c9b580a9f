using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/configuration/AssetMapping/AssetMappingActions.aspx (and of getJson.aspx beside it), the actions of
/// the asset mapping page: the asset types (tsysAssetTypes: the addassettype dialog, edittsysassettypes,
/// removeassettype) and the device SNMP OID lookup the scanning service reads to type a device (tsysOidLookup: the
/// server-side table getassetmapping, the adddevice dialog, SaveAsset, SelectDevice, removesnmp), and getJson's
/// getassettypes for the type lists. The table actions answer as the page's script and the config tables' script read it.
/// </summary>
public class Configuration_AssetMapping_AssetMappingActions : NoViewStatePage
{
    public string Action;

    /// <summary>The asset types of the adddevice dialog's list.</summary>
    public DataTable AssetTypes;

    private static readonly string[] Sorted = { "o.OID", "t.AssetTypename", "o.Name" };

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Action = Request["action"] ?? "";
        AssetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename");
        if ((Action == "adddevice" || Action == "addassettype") && Request.HttpMethod != "POST")
        {
            return;
        }
        object reply = Run();
        Response.Clear();
        Response.Write(reply as string ?? JSONHelper.ToJSON(reply));
        Response.End();
    }

    private object Run()
    {
        var result = new JsReturnObject();
        string oid;
        switch (Action)
        {
            case "getassettypes":
                return TypeList();
            case "getassetmapping":
                return Mapping();
            case "adddevice":
                oid = Cell("oid");
                if (Exists(oid, result))
                {
                    break;
                }
                DB.ExecuteNonQuery("INSERT INTO tsysOidLookup (OID, ItemType, Name) VALUES (@oid, @type, @model)",
                    DB.NewDBParameter("@oid", oid), DB.NewDBParameter("@type", Type(Request.Form["itemtype"])), DB.NewDBParameter("@model", Cell("model")));
                OidLookupChanged();
                break;
            case "SaveAsset":
                // The edited cell is posted empty (it holds the editor); its new value comes as "value".
                string value = Cell("value");
                var row = DB.NewDBParameter("@row", Cell("row_id"));
                if (Cell("oid") == "")
                {
                    if (value != Cell("row_id") && Exists(value, result))
                    {
                        break;
                    }
                    DB.ExecuteNonQuery("UPDATE tsysOidLookup SET OID = @value WHERE OID = @row", DB.NewDBParameter("@value", value), row);
                }
                else
                {
                    DB.ExecuteNonQuery("UPDATE tsysOidLookup SET Name = @value WHERE OID = @row", DB.NewDBParameter("@value", value), row);
                }
                OidLookupChanged();
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "SelectDevice":
                DB.ExecuteNonQuery("UPDATE tsysOidLookup SET ItemType = @type WHERE OID = @oid",
                    DB.NewDBParameter("@type", Type(Request["val"])), DB.NewDBParameter("@oid", Request["id"] ?? ""));
                OidLookupChanged();
                break;
            case "removesnmp":
                DB.ExecuteNonQuery("DELETE FROM tsysOidLookup WHERE OID = @oid", DB.NewDBParameter("@oid", Request["id"] ?? ""));
                OidLookupChanged();
                break;
            case "addassettype":
                // The types one adds are numbered from 900 on, the ones the page lets one remove.
                int type = Convert.ToInt32(DB.ExecuteScalar("SELECT COALESCE(MAX(AssetType), 899) + 1 FROM tsysAssetTypes WHERE AssetType >= 900"), CultureInfo.InvariantCulture);
                string[] names = { Cell("AssetTypename"), Cell("AssetTypeIcon10"), Cell("AssetTypeIcon16"), Cell("AssetTypeIcon48") };
                DB.ExecuteNonQuery(@"INSERT INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48, LastChanged)
VALUES (@type, @name, @icon10, @icon16, @icon48, GETDATE())", DB.NewDBParameter("@type", type), DB.NewDBParameter("@name", names[0]),
                    DB.NewDBParameter("@icon10", names[1]), DB.NewDBParameter("@icon16", names[2]), DB.NewDBParameter("@icon48", names[3]));
                // In the order of the table's template row: icon, name, type, the three icon names.
                var added = new List<string> { "<img src=\"../../images/" + HttpUtility.HtmlAttributeEncode(names[2]) + "\"/>", HttpUtility.HtmlEncode(names[0]), type.ToString(CultureInfo.InvariantCulture) };
                added.AddRange(names.Skip(1).Select(HttpUtility.HtmlEncode));
                result.AddedRows.Add(added.ToArray());
                break;
            case "edittsysassettypes":
                // The edited cell is the one not posted by name.
                string column = new[] { "AssetTypename", "AssetTypeIcon10", "AssetTypeIcon16", "AssetTypeIcon48" }.FirstOrDefault(c => Request.Form[c] == null) ?? "AssetTypename";
                DB.ExecuteNonQuery("UPDATE tsysAssetTypes SET " + column + " = @value, LastChanged = GETDATE() WHERE AssetType = @type",
                    DB.NewDBParameter("@value", Cell("value")), DB.NewDBParameter("@type", Cell("AssetType")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(Cell("value")) });
                break;
            case "removeassettype":
                DB.ExecuteNonQuery("DELETE FROM tsysAssetTypes WHERE AssetType = @type", DB.NewDBParameter("@type", Cell("AssetType")));
                break;
            default:
                result.Error = true;
                result.Emsg = Tr.Do("Unknown action.");
                break;
        }
        return result;
    }

    /// <summary>
    /// The asset types as the type lists read them: rows of [name, type].
    /// </summary>
    private JsReturnObject TypeList()
    {
        var types = new JsReturnObject();
        foreach (DataRow type in AssetTypes.Rows)
        {
            types.AddedRows.Add(new[] { HttpUtility.HtmlEncode(type["AssetTypename"].ToString()), Convert.ToString(type["AssetType"], CultureInfo.InvariantCulture) });
        }
        return types;
    }

    /// <summary>
    /// A page of the OID lookup for the server-side DataTable: columns OID, type list, model, remove link, each row's id
    /// its OID; sSearch_0 to sSearch_2 filter the columns (the type by its name), iSortCol_0 and sSortDir_0 sort.
    /// </summary>
    private object Mapping()
    {
        int start, length, sort;
        int.TryParse(Request["iDisplayStart"], out start);
        if (!int.TryParse(Request["iDisplayLength"], out length) || length < 1)
        {
            length = 40;
        }
        int.TryParse(Request["iSortCol_0"], out sort);
        string order = Sorted[sort >= 0 && sort < Sorted.Length ? sort : 0] + (Request["sSortDir_0"] == "desc" ? " DESC" : "");
        const string From = @" FROM tsysOidLookup o LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = o.ItemType
WHERE o.OID LIKE @oid AND (@type = '' OR t.AssetTypename = @type) AND COALESCE(o.Name, '') LIKE @model";
        Func<IDbDataParameter[]> filters = () => new[]
        {
            DB.NewDBParameter("@oid", "%" + (Request["sSearch_0"] ?? "") + "%"), DB.NewDBParameter("@type", Request["sSearch_1"] ?? ""),
            DB.NewDBParameter("@model", "%" + (Request["sSearch_2"] ?? "") + "%")
        };
        object total = DB.ExecuteScalar("SELECT COUNT(1) FROM tsysOidLookup");
        object filtered = DB.ExecuteScalar("SELECT COUNT(1)" + From, filters());
        var parameters = filters().ToList();
        parameters.Add(DB.NewDBParameter("@start", start));
        parameters.Add(DB.NewDBParameter("@length", length));
        string remove = "<a href=\"" + LS.General.PathPrefix() + "Configuration/AssetMapping/AssetMappingActions.aspx?action=removesnmp\" class=\"removesnmp\"><img src=\"" +
            LS.General.PathPrefix() + "images/delete16.png\" /></a>";
        var rows = new List<Dictionary<string, string>>();
        foreach (DataRow row in DB.ExecuteDataset("SELECT o.OID, o.ItemType, o.Name" + From + " ORDER BY " + order + " OFFSET @start ROWS FETCH NEXT @length ROWS ONLY", parameters.ToArray()).Rows)
        {
            string type = Convert.ToString(row["ItemType"], CultureInfo.InvariantCulture);
            string options = string.Concat(AssetTypes.Rows.Cast<DataRow>().Select(t => "<option value=\"" + t["AssetType"] + "\"" +
                (Convert.ToString(t["AssetType"], CultureInfo.InvariantCulture) == type ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(t["AssetTypename"].ToString()) + "</option>"));
            rows.Add(new Dictionary<string, string>
            {
                { "0", HttpUtility.HtmlEncode(row["OID"].ToString()) }, { "1", "<select>" + options + "</select>" }, { "2", HttpUtility.HtmlEncode(row["Name"].ToString()) },
                { "3", remove }, { "DT_RowId", row["OID"].ToString() }
            });
        }
        return new Dictionary<string, object>
        {
            { "sEcho", Request["sEcho"] ?? "" }, { "iTotalRecords", Convert.ToInt32(total, CultureInfo.InvariantCulture) },
            { "iTotalDisplayRecords", Convert.ToInt32(filtered, CultureInfo.InvariantCulture) }, { "aaData", rows }, { "assettypes", TypeList().AddedRows }
        };
    }

    private static bool Exists(string oid, JsReturnObject result)
    {
        if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM tsysOidLookup WHERE OID = @oid", DB.NewDBParameter("@oid", oid)), CultureInfo.InvariantCulture) == 0)
        {
            return false;
        }
        result.Error = true;
        result.Emsg = Tr.Do("This Snmp OID is already mapped.");
        return true;
    }

    private static int Type(string value)
    {
        int type;
        int.TryParse(value, out type);
        return type;
    }

    /// <summary>
    /// Tells the scanning service to reload its OID lookup (ConfigUpdateItem.OidLookup).
    /// </summary>
    private static void OidLookupChanged()
    {
        DB.ExecuteNonQuery("UPDATE tsysupdate SET OidLookup = GETDATE()");
    }

    /// <summary>
    /// A posted value: the scripts post the cells' HTML.
    /// </summary>
    private string Cell(string name)
    {
        return HttpUtility.HtmlDecode(Request.Form[name] ?? "").Trim();
    }
}
