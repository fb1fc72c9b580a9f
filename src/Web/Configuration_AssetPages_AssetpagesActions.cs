using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/configuration/AssetPages/AssetpagesActions.aspx, the actions of the asset pages configuration: its
/// settings (save: the action path, the Wake-on-LAN port and removal, the QR code hostname in tsysconfig), the asset
/// states (tblState, which the configuration reads as Tstates), asset actions (Tsysactions), custom field names, types and values (Tsyscustomnames) and the
/// manufacturers' support links (Tsysassetlinks): the add dialogs (addassetstate, addassetaction, addtsysassetlinks)
/// and their posts, the tables' edits and deletes, answered as the config tables' script reads them.
/// </summary>
public class Configuration_AssetPages_AssetpagesActions : NoViewStatePage
{
    /// <summary>The settings the page's fields save (their id), by their tsysconfig column.</summary>
    private static readonly Dictionary<string, string> Settings = new Dictionary<string, string>
    {
        { "txtactionpath", "actionpath" }, { "txtwolport", "wolport" }, { "Qrcodehostname", "qrcodehostname" }, { "chkwol", "wolremovepoint" }
    };

    public string Action;

    /// <summary>The action icons (the files in ~/actions/) the add action dialog offers.</summary>
    public IEnumerable<string> Icons;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Action = Request["action"] ?? "";
        if (Request.HttpMethod != "POST")
        {
            string folder = Server.MapPath("~/actions/");
            Icons = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).Where(f => f != "Thumbs.db").OrderBy(f => f) : Enumerable.Empty<string>();
            return;
        }
        var result = new JsReturnObject();
        Run(result);
        Response.Clear();
        Response.Write(result.GetJson());
        Response.End();
    }

    private void Run(JsReturnObject result)
    {
        string value = (Request.Form["value"] ?? "").Trim();
        switch (Action)
        {
            case "save":
                string column;
                int port;
                string setting = (Request["val"] ?? "").Trim();
                if (!Settings.TryGetValue(Request["id"] ?? "", out column) || (column == "wolport" && !int.TryParse(setting, out port)))
                {
                    Fail(result, "This setting cannot be saved.");
                    return;
                }
                // The column is one of the names above.
                DB.ExecuteNonQuery("UPDATE tsysconfig SET [" + column + "] = @value; UPDATE tsysupdate SET Config = GETDATE()",
                    DB.NewDBParameter("@value", column == "wolremovepoint" ? (object)(setting == "true") : column == "wolport" ? (object)int.Parse(setting) : setting));
                break;
            case "addassetstate":
                string name = (Request.Form["Statename"] ?? "").Trim();
                if (name == "")
                {
                    Fail(result, "Please enter a state name.");
                    return;
                }
                // States below 10 are the built-in ones.
                object state = DB.ExecuteScalar(@"DECLARE @state int; SELECT @state = ISNULL(MAX(CAST(State AS int)), 9) + 1 FROM tblState WHERE CAST(State AS int) >= 10;
INSERT INTO tblState (State, Statename) VALUES (CAST(@state AS nvarchar(20)), @name); SELECT @state", DB.NewDBParameter("@name", name));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(name), Convert.ToString(state, CultureInfo.InvariantCulture) });
                break;
            case "tblstates":
                DB.ExecuteNonQuery("UPDATE tblState SET Statename = @value WHERE State = @state", DB.NewDBParameter("@value", value), DB.NewDBParameter("@state", Cell("State")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "delstates":
                DB.ExecuteNonQuery("DELETE FROM tblState WHERE State = @state AND CAST(State AS int) >= 10", DB.NewDBParameter("@state", Cell("State")));
                break;
            case "addassetaction":
                AddAction(result);
                break;
            case "edittsysactions":
                string actionColumn = Request.Form["Description"] == null ? "Description" : Request.Form["aAction"] == null ? "Action" : "Sortorder";
                int order;
                if (actionColumn == "Sortorder" && !int.TryParse(value, out order))
                {
                    Fail(result, "Please enter a number.");
                    return;
                }
                DB.ExecuteNonQuery("UPDATE Tsysactions SET [" + actionColumn + "] = @value WHERE ActionID = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", Cell("actionid")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "CHKedittsysactions":
                foreach (string flag in new[] { "enabled", "confirmation", "advanced", "ishyperlink" }.Where(f => Request.Form[f] != null))
                {
                    DB.ExecuteNonQuery("UPDATE Tsysactions SET [" + flag + "] = @value WHERE ActionID = @id", DB.NewDBParameter("@value", Request.Form[flag] == "1"), DB.NewDBParameter("@id", Cell("actionid")));
                }
                break;
            case "SELECTedittsysactions":
                DB.ExecuteNonQuery("UPDATE Tsysactions SET Icon = @icon WHERE ActionID = @id", DB.NewDBParameter("@icon", Request.Form["Icon"] ?? ""), DB.NewDBParameter("@id", Cell("actionid")));
                break;
            case "deltsysactions":
                DB.ExecuteNonQuery("DELETE FROM Tsysactions WHERE ActionID = @id", DB.NewDBParameter("@id", Cell("actionid")));
                break;
            case "tsysCustomNames":
                string field = Request.Form["Displayname"] == null ? "Displayname" : Request.Form["Info"] == null ? "Info" : "Values";
                DB.ExecuteNonQuery("UPDATE Tsyscustomnames SET [" + field + "] = @value WHERE Customname = @name", DB.NewDBParameter("@value", value), DB.NewDBParameter("@name", Cell("Customname")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "SELECTtsysCustomNames":
                int type;
                int.TryParse(Request.Form["Type"], out type);
                DB.ExecuteNonQuery("UPDATE Tsyscustomnames SET Type = @type WHERE Customname = @name", DB.NewDBParameter("@type", type), DB.NewDBParameter("@name", Cell("Customname")));
                break;
            case "addtsysassetlinks":
                string vendor = (Request.Form["Vendor"] ?? "").Trim(), link = (Request.Form["Assetlink"] ?? "").Trim();
                if (vendor == "")
                {
                    Fail(result, "Please enter a vendor.");
                    return;
                }
                DB.ExecuteNonQuery("INSERT INTO Tsysassetlinks (Vendor, Assetlink) VALUES (@vendor, @link)", DB.NewDBParameter("@vendor", vendor), DB.NewDBParameter("@link", link));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(vendor), HttpUtility.HtmlEncode(link) });
                break;
            case "tsysassetlinks":
                // The edited cell is the one not posted; the row is found by the other one and the edited one's old value.
                bool vendorEdited = Request.Form["Vendor"] == null;
                DB.ExecuteNonQuery(vendorEdited ? "UPDATE Tsysassetlinks SET Vendor = @value WHERE Vendor = @old AND ISNULL(Assetlink, '') = @other"
                    : "UPDATE Tsysassetlinks SET Assetlink = @value WHERE ISNULL(Assetlink, '') = @old AND Vendor = @other",
                    DB.NewDBParameter("@value", value), DB.NewDBParameter("@old", Cell("originalvalue")), DB.NewDBParameter("@other", Cell(vendorEdited ? "Assetlink" : "Vendor")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "deltsysassetlinks":
                DB.ExecuteNonQuery("DELETE FROM Tsysassetlinks WHERE Vendor = @vendor AND ISNULL(Assetlink, '') = @link", DB.NewDBParameter("@vendor", Cell("Vendor")), DB.NewDBParameter("@link", Cell("Assetlink")));
                break;
        }
    }

    /// <summary>
    /// Adds the dialog's action; the reply's row is the actions table's row (icon, id, description, action, icon
    /// choice, sort order, the four flags).
    /// </summary>
    private void AddAction(JsReturnObject result)
    {
        string description = (Request.Form["Description"] ?? "").Trim(), command = (Request.Form["Action"] ?? "").Trim(), icon = Request.Form["Icon"] ?? "";
        int order;
        if (description == "" || !int.TryParse(Request.Form["Sortorder"], out order) || order <= 0)
        {
            Fail(result, "Please enter a description and a sort order above 0.");
            return;
        }
        string[] flags = { "enabled", "confirmation", "advanced", "ishyperlink" };
        object id = DB.ExecuteScalar(@"DECLARE @id int; SELECT @id = ISNULL(MAX(ActionID), 0) + 1 FROM Tsysactions;
INSERT INTO Tsysactions (ActionID, Description, Action, Icon, Sortorder, enabled, confirmation, advanced, ishyperlink)
VALUES (@id, @description, @action, @icon, @order, @enabled, @confirmation, @advanced, @ishyperlink); SELECT @id",
            DB.NewDBParameter("@description", description), DB.NewDBParameter("@action", command), DB.NewDBParameter("@icon", icon), DB.NewDBParameter("@order", order),
            DB.NewDBParameter("@enabled", Request.Form["enabled"] != null), DB.NewDBParameter("@confirmation", Request.Form["confirmation"] != null),
            DB.NewDBParameter("@advanced", Request.Form["advanced"] != null), DB.NewDBParameter("@ishyperlink", Request.Form["ishyperlink"] != null));
        string folder = Server.MapPath("~/actions/");
        string options = string.Concat((Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]).Select(Path.GetFileName).Where(f => f != "Thumbs.db").OrderBy(f => f)
            .Select(f => "<option value=\"" + HttpUtility.HtmlAttributeEncode(f) + "\"" + (f == icon ? " selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(f) + "</option>"));
        var row = new List<string>
        {
            "<img src=\"" + General.PathPrefix() + "actions/" + HttpUtility.HtmlAttributeEncode(icon) + "\" width=\"16\" height=\"16\" />",
            Convert.ToString(id, CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(description), HttpUtility.HtmlEncode(command),
            "<select title=\"Icon\" name=\"Icon\" style=\"font-size:11px;\">" + options + "</select>", order.ToString(CultureInfo.InvariantCulture)
        };
        row.AddRange(flags.Select(f => "<input title=\"" + f + "\" type=\"checkbox\"" + (Request.Form[f] != null ? " checked" : "") + " />"));
        result.AddedRows.Add(row.ToArray());
    }

    private static void Fail(JsReturnObject result, string message)
    {
        result.Error = true;
        result.Emsg = message;
    }

    /// <summary>
    /// A posted cell of a config table row: the script posts the cells' HTML.
    /// </summary>
    private string Cell(string name)
    {
        return HttpUtility.HtmlDecode(Request.Form[name] ?? "").Trim();
    }
}
