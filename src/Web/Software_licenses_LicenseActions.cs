using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using LS;
using LS.Enums;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/Software/licenses/LicenseActions.aspx, the actions of the licence tracking pages. Operating
/// system licences (tblOSLicenses: the name OS, the id OSLicenseidID): the add dialog and its post (addos), the list's
/// rename (tbloslicenses) and delete (delosLicense), and the tabs of the licence chosen (id): its information and its
/// operating systems (getosinfo, getossoftware: the Windows computers whose operating system is named as the
/// licence, web50OSlicenses). SQL Server licences (tblSQLLicenses, a server group): the add dialog (addsqllicense),
/// rename (tblsqllicenses), delete (delsqllicense, with its servers and orders), and the tabs: its information
/// (getsqlinfo, the type, prices, term, owner and contact, edited in place: sqlinfo, SELECTsqlinfo; an edit posts
/// the row's other cells, so the cell missing is the one edited), its servers
/// (getsqlservers, tblSQLLicenseServers: addsqlserver of the SQL Server computers in no group, delsqlserver) and
/// its orders (getsqlorders, tblSQLLicenseOrders: addsqlorder, sqlorders, delsqlorder). The tree keeps no orders of
/// operating system licences and no documents of either: those tabs are empty.
/// </summary>
public class Software_licenses_LicenseActions : LS.NoViewStatePage
{
    private static readonly string[] SqlInfoColumns = { "PricePerServer", "PricePerTerm", "Term", "LicenseOwner", "LicenseContact" };
    private static readonly string[] OrderColumns = { "OrderDate", "OrderNumber", "ServersPurchased", "UnitsPurchased", "Price" };
    private const string SqlServerName = "LTRIM(ISNULL(sql_server.DisplayVersion, '') + ' ' + ISNULL(sql_server.SkuName, ''))";

    private string _prefix;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.LicenseManagement);
        _prefix = General.PathPrefix();
        string action = Request["action"] ?? "";
        string id = Request.QueryString["id"];
        var result = new JsReturnObject();
        if (Request.HttpMethod == "POST")
        {
            General.ValidateCsrf();
            try
            {
                Store(action, id, result);
            }
            catch (Exception ex)
            {
                result = new JsReturnObject { Error = true, Emsg = HttpUtility.HtmlEncode(ex.Message) };
            }
            Response.Write(result.GetJson());
        }
        else
        {
            Response.Write(Show(action, id));
        }
        Response.End();
    }

    private void Store(string action, string id, JsReturnObject result)
    {
        var form = Request.Form;
        switch (action)
        {
            case "addos":
                object osId = DB.ExecuteScalarNoErrorHandling("INSERT INTO tblOSLicenses (OS, OSLicenseidID) SELECT @os, ISNULL(MAX(OSLicenseidID), 0) + 1 FROM tblOSLicenses; SELECT MAX(OSLicenseidID) FROM tblOSLicenses",
                    DB.NewDBParameter("@os", form["OS"]));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form["OS"]), Convert.ToString(osId, CultureInfo.InvariantCulture) });
                break;
            case "tbloslicenses":
                DB.ExecuteScalarNoErrorHandling("UPDATE tblOSLicenses SET OS = @os WHERE OSLicenseidID = @id", DB.NewDBParameter("@os", form["value"]), DB.NewDBParameter("@id", form["LicenseidID"]));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form["value"]) });
                break;
            case "delosLicense":
                DB.ExecuteScalarNoErrorHandling("DELETE FROM tblOSLicenses WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", form["LicenseidID"]));
                break;
            case "addsqllicense":
                object licenseId = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tblSQLLicenses (Name, LicenseTypeID, PricePerServer, PricePerTerm, Term, LicenseOwner, LicenseContact)
VALUES (@name, @type, @priceServer, @priceTerm, @term, @owner, @contact); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@name", form["Name"]), DB.NewDBParameter("@type", Number(form["LicenseTypeID"])),
                    DB.NewDBParameter("@priceServer", Amount(form["PricePerServer"])), DB.NewDBParameter("@priceTerm", Amount(form["PricePerTerm"])),
                    DB.NewDBParameter("@term", Number(form["Term"])), DB.NewDBParameter("@owner", form["LicenseOwner"]), DB.NewDBParameter("@contact", form["LicenseContact"]));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form["Name"]), Convert.ToString(licenseId, CultureInfo.InvariantCulture) });
                break;
            case "tblsqllicenses":
                DB.ExecuteScalarNoErrorHandling("UPDATE tblSQLLicenses SET Name = @name WHERE LicenseID = @id", DB.NewDBParameter("@name", form["value"]), DB.NewDBParameter("@id", form["LicenseID"]));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(form["value"]) });
                break;
            case "delsqllicense":
                DB.ExecuteScalarNoErrorHandling("DELETE FROM tblSQLLicenseServers WHERE LicenseID = @id; DELETE FROM tblSQLLicenseOrders WHERE LicenseID = @id; DELETE FROM tblSQLLicenses WHERE LicenseID = @id",
                    DB.NewDBParameter("@id", form["LicenseID"]));
                break;
            case "sqlinfo":
            case "SELECTsqlinfo":
                string column = action == "sqlinfo" ? SqlInfoColumns.FirstOrDefault(c => form[c] == null) : "LicenseTypeID";
                string value = action == "sqlinfo" ? form["value"] : form["LicenseTypeID"];
                if (column != null)
                {
                    DB.ExecuteScalarNoErrorHandling("UPDATE tblSQLLicenses SET " + column + " = @value WHERE LicenseID = @id",
                        DB.NewDBParameter("@value", column.StartsWith("License") ? (object)value : column == "Term" || column == "LicenseTypeID" ? Number(value) : (object)Amount(value)),
                        DB.NewDBParameter("@id", form["LicenseID"]));
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                }
                break;
            case "addsqlserver":
                DB.ExecuteScalarNoErrorHandling("INSERT INTO tblSQLLicenseServers (LicenseID, AssetID) VALUES (@id, @asset)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@asset", Number(form["asset"])));
                foreach (DataRow server in Servers(id, form["asset"]).Rows)
                {
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(server["AssetName"]), HttpUtility.HtmlEncode(server["Name"]), server["AssetID"].ToString(), id });
                }
                break;
            case "delsqlserver":
                DB.ExecuteScalarNoErrorHandling("DELETE FROM tblSQLLicenseServers WHERE LicenseID = @id AND AssetID = @asset", DB.NewDBParameter("@id", form["LicenseID"]), DB.NewDBParameter("@asset", form["AssetID"]));
                break;
            case "addsqlorder":
                object orderId = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tblSQLLicenseOrders (LicenseID, OrderDate, OrderNumber, ServersPurchased, UnitsPurchased, Price)
VALUES (@id, @date, @number, @servers, @units, @price); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@date", Date(form["OrderDate"])), DB.NewDBParameter("@number", form["OrderNumber"]),
                    DB.NewDBParameter("@servers", Number(form["ServersPurchased"])), DB.NewDBParameter("@units", Number(form["UnitsPurchased"])), DB.NewDBParameter("@price", Amount(form["Price"])));
                foreach (DataRow order in Orders(id, orderId).Rows)
                {
                    result.AddedRows.Add(OrderCells(order).Concat(new[] { order["OrderID"].ToString() }).ToArray());
                }
                break;
            case "sqlorders":
                string orderColumn = OrderColumns.FirstOrDefault(c => form[c] == null);
                if (orderColumn != null)
                {
                    object orderValue = orderColumn == "OrderDate" ? Date(form["value"]) : orderColumn == "OrderNumber" ? form["value"] : orderColumn == "Price" ? (object)Amount(form["value"]) : Number(form["value"]);
                    DB.ExecuteScalarNoErrorHandling("UPDATE tblSQLLicenseOrders SET " + orderColumn + " = @value WHERE OrderID = @order", DB.NewDBParameter("@value", orderValue), DB.NewDBParameter("@order", form["OrderID"]));
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(orderValue is DateTime ? ((DateTime)orderValue).ToString(User.Current().DateFormat, CultureInfo.InvariantCulture) : Convert.ToString(orderValue, CultureInfo.InvariantCulture)) });
                }
                break;
            case "delsqlorder":
                DB.ExecuteScalarNoErrorHandling("DELETE FROM tblSQLLicenseOrders WHERE OrderID = @order", DB.NewDBParameter("@order", form["OrderID"]));
                break;
            default:
                result.Error = true;
                result.Emsg = "Unknown action.";
                break;
        }
    }

    /// <summary>
    /// The add dialogs and the tabs.
    /// </summary>
    private string Show(string action, string id)
    {
        var html = new StringBuilder();
        switch (action)
        {
            case "addos":
                return "<form id=\"frmaddos\"><table><tr><td>License name:</td><td><input type=\"text\" name=\"OS\" class=\"required\" maxlength=\"300\" /></td></tr></table></form>";
            case "addsqllicense":
                html.Append("<form id=\"frmaddsqllicense\"><table>").Append(Field("Server group name", "Name", "required"))
                    .Append("<tr><td>License type:</td><td><select name=\"LicenseTypeID\">").Append(TypeOptions(null)).Append("</select></td></tr>");
                return html.Append(Field("Price per server", "PricePerServer", "")).Append(Field("Price per unit or term", "PricePerTerm", "")).Append(Field("Term (months)", "Term", ""))
                    .Append(Field("License owner", "LicenseOwner", "")).Append(Field("License contact", "LicenseContact", "")).Append("</table></form>").ToString();
            case "getosinfo":
            case "getossoftware":
                DataRow os = DB.ExecuteDataset("SELECT OS, OSLicenseidID FROM tblOSLicenses WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", Number(id))).Rows.Cast<DataRow>().FirstOrDefault();
                if (os == null)
                {
                    return "";
                }
                List<DataRow> versions = DB.ExecuteObject("web50OSlicenses", true).Rows.Cast<DataRow>().Where(v => v["family"].ToString() == os["OS"].ToString()).ToList();
                if (action == "getosinfo")
                {
                    return "<table class=\"configtable\"><tbody><tr><td>License name</td><td>" + HttpUtility.HtmlEncode(os["OS"]) + "</td></tr><tr><td>Computers</td><td>" +
                        versions.Sum(v => Convert.ToInt32(v["graph"], CultureInfo.InvariantCulture)) + "</td></tr></tbody></table>";
                }
                html.Append("<table class=\"configtable\"><thead><tr><th>Operating system</th><th>Version</th><th>Computers</th></tr></thead><tbody>");
                foreach (DataRow version in versions)
                {
                    html.Append("<tr><td>" + HttpUtility.HtmlEncode(version["family"]) + "</td><td>" + HttpUtility.HtmlEncode(version["Version"]) + "</td><td>" + HttpUtility.HtmlEncode(version["graph"]) + "</td></tr>");
                }
                return html.Append("</tbody></table>").ToString();
            case "getsqlinfo":
                DataRow license = DB.ExecuteDataset("SELECT * FROM tblSQLLicenses WHERE LicenseID = @id", DB.NewDBParameter("@id", Number(id))).Rows.Cast<DataRow>().FirstOrDefault();
                if (license == null)
                {
                    return "";
                }
                html.Append(TableScript("sqlinfo")).Append("<table id=\"sqlinfo\" class=\"configtable editabletable\"><thead><tr><th>License type</th><th>Price per server</th><th>Price per unit or term</th>" +
                    "<th>Term (months)</th><th>Owner</th><th>Contact</th><th class=\"dummy\"></th></tr></thead><tbody><tr><td class=\"lock\"><select title=\"LicenseTypeID\">")
                    .Append(TypeOptions(license["LicenseTypeID"].ToString())).Append("</select></td>");
                foreach (string column in SqlInfoColumns)
                {
                    html.Append("<td axis=\"" + column + "\">" + HttpUtility.HtmlEncode(Convert.ToString(license[column], CultureInfo.InvariantCulture)) + "</td>");
                }
                return html.Append("<td class=\"dummy\" axis=\"LicenseID\">" + license["LicenseID"] + "</td></tr>" + DummyRow(7) + "</tbody></table>").ToString();
            case "getsqlservers":
                html.Append(TableScript("sqlservers")).Append(AddLink("addsqlserver", id, "sqlservers", "Add server"))
                    .Append("<table id=\"sqlservers\" class=\"configtable\"><thead><tr><th width=\"16\"></th><th>Server</th><th>SQL Server</th><th class=\"dummy\"></th><th class=\"dummy\"></th><th width=\"16\"></th></tr></thead><tbody>");
                foreach (DataRow server in Servers(id, null).Rows)
                {
                    html.Append(ServerRow(HttpUtility.HtmlEncode(server["AssetName"]), HttpUtility.HtmlEncode(server["Name"]), server["AssetID"].ToString(), HttpUtility.HtmlEncode(id)));
                }
                return html.Append(ServerRow("", "", "", "").Replace("<tr>", "<tr class=\"dummy\">")).Append("</tbody></table>").ToString();
            case "addsqlserver":
                html.Append("<form id=\"frmaddsqlserver\"><table><tr><td>Server:</td><td><select name=\"asset\" class=\"required\">");
                foreach (DataRow missing in LS.Software.GetSQLServersMissingLicense().Rows)
                {
                    html.Append("<option value=\"" + missing["AssetID"] + "\">" + HttpUtility.HtmlEncode(missing["AssetName"] + " (" + missing["Name"] + ")") + "</option>");
                }
                return html.Append("</select></td></tr></table></form>").ToString();
            case "getsqlorders":
                html.Append(TableScript("sqlorders")).Append(AddLink("addsqlorder", id, "sqlorders", "Add order"))
                    .Append("<table id=\"sqlorders\" class=\"configtable editabletable\"><thead><tr><th width=\"16\"></th><th>Order date</th><th>Order number</th><th>Servers</th><th>Units</th><th>Price</th><th class=\"dummy\"></th><th width=\"16\"></th></tr></thead><tbody>");
                foreach (DataRow order in Orders(id, null).Rows)
                {
                    html.Append(OrderRow(OrderCells(order), order["OrderID"].ToString()));
                }
                return html.Append(OrderRow(new string[5], "").Replace("<tr>", "<tr class=\"dummy\">")).Append("</tbody></table>").ToString();
            case "addsqlorder":
                return "<form id=\"frmaddsqlorder\"><table>" + Field("Order date", "OrderDate", "datepicker") + Field("Order number", "OrderNumber", "") + Field("Servers purchased", "ServersPurchased", "") +
                    Field("Units purchased", "UnitsPurchased", "") + Field("Price", "Price", "") + "</table></form>";
            default:
                return "";
        }
    }

    private DataTable Servers(string license, string asset)
    {
        return DB.ExecuteDataset("SELECT s.AssetID, tblAssets.AssetName, ISNULL((SELECT TOP 1 " + SqlServerName + @" FROM sql_server WHERE sql_server.AssetId = s.AssetID), '') AS Name
FROM tblSQLLicenseServers s INNER JOIN tblAssets ON tblAssets.AssetID = s.AssetID WHERE s.LicenseID = @id AND (@asset IS NULL OR s.AssetID = @asset) ORDER BY tblAssets.AssetName",
            DB.NewDBParameter("@id", Number(license)), DB.NewDBParameter("@asset", asset == null ? null : (object)Number(asset)));
    }

    private static DataTable Orders(string license, object order)
    {
        return DB.ExecuteDataset("SELECT * FROM tblSQLLicenseOrders WHERE LicenseID = @id AND (@order IS NULL OR OrderID = @order) ORDER BY OrderDate, OrderID",
            DB.NewDBParameter("@id", Number(license)), DB.NewDBParameter("@order", order));
    }

    private static string[] OrderCells(DataRow order)
    {
        return new[]
        {
            order["OrderDate"] == DBNull.Value ? "" : ((DateTime)order["OrderDate"]).ToString(User.Current().DateFormat, CultureInfo.InvariantCulture),
            HttpUtility.HtmlEncode(order["OrderNumber"]), order["ServersPurchased"].ToString(), order["UnitsPurchased"].ToString(),
            Convert.ToString(order["Price"], CultureInfo.InvariantCulture)
        };
    }

    private string ServerRow(string asset, string name, string assetId, string license)
    {
        return "<tr><td><img src=\"" + _prefix + "images/sqlserver16.png\" width=\"16\" height=\"16\" /></td><td class=\"lock\">" + asset + "</td><td class=\"lock\">" + name +
            "</td><td class=\"dummy\" axis=\"AssetID\">" + assetId + "</td><td class=\"dummy\" axis=\"LicenseID\">" + license + "</td><td>" + DeleteLink("delsqlserver") + "</td></tr>";
    }

    private string OrderRow(string[] cells, string orderId)
    {
        return "<tr><td><img src=\"" + _prefix + "images/license.png\" /></td>" + string.Concat(cells.Select((c, i) => "<td axis=\"" + OrderColumns[i] + "\"" + (i == 0 ? " class=\"date\"" : "") + ">" + c + "</td>")) +
            "<td class=\"dummy\" axis=\"OrderID\">" + orderId + "</td><td>" + DeleteLink("delsqlorder") + "</td></tr>";
    }

    private string DeleteLink(string action)
    {
        return "<a href=\"#\" rel=\"" + action + "\" class=\"table-action-deletelink\"><img src=\"" + _prefix + "images/delete16.png\" /></a>";
    }

    private string AddLink(string action, string id, string table, string title)
    {
        return "<a href=\"" + _prefix + "Software/licenses/LicenseActions.aspx?action=" + action + "&amp;id=" + HttpUtility.UrlEncode(id) + "\" title=\"" + title + "\" class=\"btn AddForm\" rel=\"" + table +
            "\"><img src=\"" + _prefix + "images/plus.png\" width=\"10\" height=\"10\" />&nbsp;" + title + "</a>";
    }

    /// <summary>
    /// A tab's table becomes a configuration table of the page's (edits, deletes and its add dialog post here).
    /// </summary>
    private static string TableScript(string table)
    {
        return "<script type=\"text/javascript\">$(document).ready(function () { window.tables[\"" + table + "\"] = MakeConfigtablesArray(\"#" + table + "\", \"LicenseActions.aspx\")[\"" + table + "\"]; });</script>";
    }

    private static string DummyRow(int cells)
    {
        return "<tr class=\"dummy\">" + string.Concat(Enumerable.Repeat("<td></td>", cells)) + "</tr>";
    }

    private static string Field(string label, string name, string cssClass)
    {
        return "<tr><td>" + label + ":</td><td><input type=\"text\" name=\"" + name + "\" class=\"" + cssClass + "\" /></td></tr>";
    }

    private static string TypeOptions(string selected)
    {
        return string.Concat(LS.Software.GetLicenseTypes(3, false).Rows.Cast<DataRow>().Select(t => "<option value=\"" + t["TypeID"] + "\"" +
            (t["TypeID"].ToString() == selected ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(t["LicenseTypeName"]) + "</option>"));
    }

    private static int Number(string value)
    {
        int number;
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0;
    }

    private static decimal Amount(string value)
    {
        decimal amount;
        return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? amount : 0m;
    }

    private static object Date(string value)
    {
        DateTime date;
        return DateTime.TryParseExact(value, User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
            || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : DBNull.Value;
    }
}
