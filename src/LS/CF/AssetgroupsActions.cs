using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>
    /// Names and types the asset group filters show for stored values: asset types
    /// (tsysAssetTypes), states (Tstates), domain roles (tsysDomainRoles), chassis types
    /// (tsysChassisTypes), and the custom fields (Tsyscustomnames: filter numbers from 19 on are
    /// Custom1, Custom2, …). And the posts of the asset groups page (AssetgroupsActions.aspx):
    /// static and dynamic groups (tblAssetGroups), a dynamic group's filters (tsysAssetGroupFilter)
    /// and the IP locations (IPLocations, read as tsysIPLocations), each change moving the
    /// tsysupdate mark the service reloads it by (AssetGroups, IPAddrLocations).
    /// </summary>
    public static class AssetgroupsActions
    {
        public const int FirstCustomField = 19;

        /// <summary>
        /// The filter types the filter dialog's script gives an input for (its numbers are the service's dynamic
        /// group compare numbers: 3 software with a version, 5 an IP location, 7 an asset type, 8 an operating
        /// system, 10 a scan server, 11 an architecture, 12 a state, 14 a domain role, 18 a chassis, the others
        /// text); the custom fields follow from FirstCustomField on.
        /// </summary>
        public static readonly Dictionary<int, string> FilterTypes = new Dictionary<int, string>
        {
            { 1, "Asset name" }, { 2, "Domain" }, { 3, "Software" }, { 5, "IP location" }, { 6, "Computer OU" },
            { 7, "Asset type" }, { 8, "Operating system" }, { 9, "Service pack" }, { 10, "Scan server" },
            { 11, "Architecture" }, { 12, "State" }, { 13, "Memory" }, { 14, "Domain role" }, { 15, "Location" },
            { 16, "Model" }, { 17, "Manufacturer" }, { 18, "Chassis" }
        };

        private static readonly string[] PostActions =
        {
            "frmAddGroup", "addDynamicGroup", "assetgrouptable", "dynAssetGroupTbl", "delassetgroup", "deldynassetgroup",
            "addFilter", "editFilter", "delFilter", "getCustomType", "frmaddiprangelocation", "editIPLocation", "deliplocation", "importiplocation"
        };

        public static string GetAssetTypeByID(int id)
        {
            return Lookup("SELECT AssetTypename FROM tsysAssetTypes WHERE AssetType = @id", id);
        }

        public static string GetStateByID(int id)
        {
            return Lookup("SELECT Statename FROM Tstates WHERE State = @id", id);
        }

        public static string GetDomainRoleByID(int id)
        {
            return Lookup("SELECT Domainrolename FROM tsysDomainRoles WHERE Domainrole = @id", id);
        }

        public static string GetChassisByID(int id)
        {
            return Lookup("SELECT ChassisName FROM tsysChassisTypes WHERE Chassistype = @id", id);
        }

        /// <summary>
        /// The custom field name (Custom1, Custom2, …) of a filter number from 19 on.
        /// </summary>
        public static string GetCustomName(int compare)
        {
            return "Custom" + (compare - FirstCustomField + 1);
        }

        /// <summary>
        /// The type of a custom field filter's field (Tsyscustomnames.Type; 2 is a date).
        /// </summary>
        public static int GetCustomType(int compare)
        {
            object type = DB.ExecuteScalar("SELECT Type FROM Tsyscustomnames WHERE Customname = @name", DB.NewDBParameter("@name", GetCustomName(compare)));
            return type == null || type == DBNull.Value ? 0 : Convert.ToInt32(type);
        }

        /// <summary>
        /// Whether a post of this action is one of the page's changes (the other posts load a list).
        /// </summary>
        public static bool Answers(string action)
        {
            return PostActions.Contains(action);
        }

        /// <summary>
        /// The reply to a post of the page, as its script reads it: {Error, Emsg, AddedRows} (getCustomType:
        /// {type, values}).
        /// </summary>
        public static string Run(HttpContext context)
        {
            HttpRequest request = context.Request;
            var result = new JsReturnObject();
            string action = request["action"];
            int groupId;
            int.TryParse(request["assetGroupID"], out groupId);
            switch (action)
            {
                case "frmAddGroup":
                case "addDynamicGroup":
                    AddGroup((request.Form["groupname"] ?? "").Trim(), action == "addDynamicGroup", result);
                    break;
                case "assetgrouptable":
                case "dynAssetGroupTbl":
                    RenameGroup(Cell(request, "groupID"), (request.Form["value"] ?? "").Trim(), result);
                    break;
                case "delassetgroup":
                case "deldynassetgroup":
                    DB.ExecuteNonQuery(@"DELETE FROM tblAssetGroupLink WHERE AssetGroupID = @id; DELETE FROM tsysAssetGroupFilter WHERE AssetGroupID = @id;
DELETE FROM tblAssetGroups WHERE AssetGroupID = @id AND ISNULL(Builtin, 0) = 0", DB.NewDBParameter("@id", Cell(request, "groupID")));
                    Mark("AssetGroups");
                    break;
                case "addFilter":
                case "editFilter":
                    SaveFilter(request, groupId, action == "editFilter" ? request["filterID"] : null, result);
                    break;
                case "delFilter":
                    DB.ExecuteNonQuery("DELETE FROM tsysAssetGroupFilter WHERE FilterID = @id", DB.NewDBParameter("@id", Cell(request, "filterID")));
                    Mark("AssetGroups");
                    break;
                case "getCustomType":
                    int compare;
                    int.TryParse(request["compare"], out compare);
                    DataTable field = DB.ExecuteDataset("SELECT Type, [Values] FROM Tsyscustomnames WHERE Customname = @name", DB.NewDBParameter("@name", GetCustomName(compare)));
                    return JsonConvert.SerializeObject(new Dictionary<string, string>
                    {
                        { "type", field.Rows.Count == 0 ? "0" : Convert.ToString(field.Rows[0]["Type"], CultureInfo.InvariantCulture) },
                        { "values", field.Rows.Count == 0 ? "" : Convert.ToString(field.Rows[0]["Values"], CultureInfo.InvariantCulture) }
                    });
                case "frmaddiprangelocation":
                case "editIPLocation":
                    SaveLocation(context, action == "editIPLocation" ? request.Form["LocationID"] : null, request.Form["IPLocation"], request.Form["Realstart"],
                        request.Form["Realend"], request.Form["PackageShare"], request.Form["ShareUsername"], request.Form["SharePassword"], result);
                    break;
                case "deliplocation":
                    DB.ExecuteNonQuery("DELETE FROM IPLocations WHERE RTRIM(realstart) = @start AND RTRIM(realend) = @end",
                        DB.NewDBParameter("@start", Cell(request, "Realstart")), DB.NewDBParameter("@end", Cell(request, "Realend")));
                    Mark("IPAddrLocations");
                    break;
                case "importiplocation":
                    General.ValidateCsrf();
                    ImportLocations(context, result);
                    // The reply is read from the upload frame's body: no characters that HTML would change.
                    return JsonConvert.SerializeObject(result, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
            }
            return result.GetJson();
        }

        private static void AddGroup(string name, bool dynamic, JsReturnObject result)
        {
            if (name == "")
            {
                Fail(result, "Please enter a group name.");
                return;
            }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM tblAssetGroups WHERE AssetGroup = @name", DB.NewDBParameter("@name", name))) > 0)
            {
                Fail(result, "An asset group with this name already exists.");
                return;
            }
            object id = DB.ExecuteScalar(@"DECLARE @id int; SELECT @id = ISNULL(MAX(AssetGroupID), 0) + 1 FROM tblAssetGroups;
INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Dynamic, Builtin) VALUES (@id, @name, @dynamic, 0); SELECT @id",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@dynamic", dynamic));
            string groupId = Convert.ToString(id, CultureInfo.InvariantCulture);
            Mark("AssetGroups");
            result.AddedRows.Add(dynamic ? new[] { HttpUtility.HtmlEncode(name), groupId, groupId } : new[] { HttpUtility.HtmlEncode(name), "0", groupId });
        }

        private static void RenameGroup(string groupId, string name, JsReturnObject result)
        {
            if (name == "")
            {
                Fail(result, "Please enter a group name.");
                return;
            }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM tblAssetGroups WHERE AssetGroup = @name AND AssetGroupID <> @id",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", groupId))) > 0)
            {
                Fail(result, "An asset group with this name already exists.");
                return;
            }
            DB.ExecuteNonQuery("UPDATE tblAssetGroups SET AssetGroup = @name WHERE AssetGroupID = @id AND ISNULL(Builtin, 0) = 0",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", groupId));
            Mark("AssetGroups");
            result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(name) });
        }

        /// <summary>
        /// Adds or changes a filter of the dialog (filterType, operator, filter, and the version of a software
        /// filter); the reply's row is the filter list's row.
        /// </summary>
        private static void SaveFilter(HttpRequest request, int groupId, string filterId, JsReturnObject result)
        {
            int compare, op;
            if (!int.TryParse(request.Form["filterType"], out compare) || !int.TryParse(request.Form["operator"], out op))
            {
                Fail(result, "Please choose a filter.");
                return;
            }
            string value = (request.Form["filter"] ?? "").Trim();
            DateTime date;
            if (compare >= FirstCustomField && GetCustomType(compare) == 2 && DateTime.TryParseExact(value, User.Current().DateFormat.Split(' ')[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                value = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            string version = compare == 3 ? (request.Form["version"] ?? "").Trim() : "";
            var parameters = new Func<IDbDataParameter[]>(() => new IDbDataParameter[]
            {
                DB.NewDBParameter("@group", groupId), DB.NewDBParameter("@compare", compare), DB.NewDBParameter("@operator", op),
                DB.NewDBParameter("@value", value), DB.NewDBParameter("@version", version), DB.NewDBParameter("@id", filterId)
            });
            object id = filterId == null
                ? DB.ExecuteScalar(@"INSERT INTO tsysAssetGroupFilter (AssetGroupID, Compare, Operator, Comparevalue, VersionComparevalue)
VALUES (@group, @compare, @operator, @value, @version); SELECT CAST(SCOPE_IDENTITY() AS int)", parameters())
                : DB.ExecuteNonQuery("UPDATE tsysAssetGroupFilter SET Compare = @compare, Operator = @operator, Comparevalue = @value, VersionComparevalue = @version WHERE FilterID = @id", parameters()) >= 0 ? filterId : null;
            Mark("AssetGroups");
            // The row as the filter list shows it.
            string[] operators = { "", "Equal To", "Not Equal To", "Like", "Not Like", ">=", "<=" };
            string title;
            if (!FilterTypes.TryGetValue(compare, out title))
            {
                title = Convert.ToString(DB.ExecuteScalar("SELECT Displayname FROM Tsyscustomnames WHERE Customname = @name", DB.NewDBParameter("@name", GetCustomName(compare))));
            }
            int number;
            int.TryParse(value, out number);
            string shown = compare == 3 ? value + " " + version : compare == 7 ? GetAssetTypeByID(number) : compare == 12 ? GetStateByID(number)
                : compare == 14 ? GetDomainRoleByID(number) : compare == 18 ? GetChassisByID(number) : value;
            result.AddedRows.Add(new[] { Convert.ToString(id, CultureInfo.InvariantCulture), compare.ToString(CultureInfo.InvariantCulture),
                HttpUtility.HtmlEncode(title), op > 0 && op < operators.Length ? operators[op] : "", HttpUtility.HtmlEncode(shown), "" });
        }

        /// <summary>
        /// Adds or (with its id) changes an IP location; "*****" keeps the stored share password. The password goes
        /// in under the scanning service's key, as the service reads it.
        /// </summary>
        private static string SaveLocation(HttpContext context, string locationId, string name, string start, string end, string share, string username, string password, JsReturnObject result)
        {
            name = (name ?? "").Trim();
            start = (start ?? "").Trim();
            end = (end ?? "").Trim();
            long? startIp = ToNumber(start), endIp = ToNumber(end);
            int id;
            bool edit = int.TryParse(locationId, out id);
            string error = name == "" ? "Please enter a location name."
                : startIp == null || endIp == null ? "Please enter valid IPv4 start and end addresses."
                : startIp > endIp ? "The start address lies after the end address."
                : Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM IPLocations WHERE StartIP <= @end AND EndIP >= @start AND Id <> @id",
                    DB.NewDBParameter("@start", startIp), DB.NewDBParameter("@end", endIp), DB.NewDBParameter("@id", edit ? id : -2))) > 0
                    ? "The range " + start + " - " + end + " overlaps with an IP location already present, which is not allowed." : null;
            if (error != null)
            {
                Fail(result, error);
                return error;
            }
            bool keep = password == "*****";
            int? keyHash = null;
            string encoded = null;
            if (!keep && !string.IsNullOrEmpty(password))
            {
                var encryption = context.Application["CredentialEncryption"] as CredentialEncryption ?? new CredentialEncryption();
                encoded = encryption.EncodePassword(password, out keyHash);
            }
            var parameters = new IDbDataParameter[]
            {
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@startip", startIp), DB.NewDBParameter("@endip", endIp),
                DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end), DB.NewDBParameter("@share", (share ?? "").Trim()),
                DB.NewDBParameter("@user", (username ?? "").Trim()), DB.NewDBParameter("@password", encoded), DB.NewDBParameter("@hash", keyHash),
                DB.NewDBParameter("@keep", keep), DB.NewDBParameter("@id", id)
            };
            DB.ExecuteNonQuery(edit
                ? @"UPDATE IPLocations SET IPLocation = @name, StartIP = @startip, EndIP = @endip, realstart = @start, realend = @end, PackageShare = @share,
ShareUsername = @user, SharePassword = CASE WHEN @keep = 1 THEN SharePassword ELSE @password END, ShareKeyHash = CASE WHEN @keep = 1 THEN ShareKeyHash ELSE @hash END WHERE Id = @id"
                : @"INSERT INTO IPLocations (IPLocation, StartIP, EndIP, realstart, realend, PackageShare, ShareUsername, SharePassword, ShareKeyHash)
VALUES (@name, @startip, @endip, @start, @end, @share, @user, @password, @hash)", parameters);
            Mark("IPAddrLocations");
            result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(name), start, end, HttpUtility.HtmlEncode(share ?? ""), HttpUtility.HtmlEncode(username ?? ""), "" });
            return null;
        }

        /// <summary>
        /// The CSV file's lines (FileText): location name, start address, end address, and optionally package
        /// share, share username and share password, separated by commas or semicolons; a first line that names
        /// the columns is skipped. Lines that cannot be added are reported with their reason.
        /// </summary>
        private static void ImportLocations(HttpContext context, JsReturnObject result)
        {
            HttpPostedFile file = context.Request.Files["FileText"];
            var skipped = new List<string>();
            int number = 0;
            using (var reader = new StreamReader(file == null ? Stream.Null : file.InputStream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    number++;
                    if (line.Trim() == "")
                    {
                        continue;
                    }
                    string[] cells = line.Split(line.Contains(";") ? ';' : ',').Select(c => c.Trim().Trim('"')).ToArray();
                    if (number == 1 && (cells.Length < 2 || ToNumber(cells[1]) == null))
                    {
                        continue;
                    }
                    var row = new JsReturnObject();
                    string error = cells.Length < 3 ? "it has no start and end address"
                        : SaveLocation(context, null, cells[0], cells[1], cells[2], cells.ElementAtOrDefault(3), cells.ElementAtOrDefault(4), cells.ElementAtOrDefault(5), row);
                    if (error != null)
                    {
                        skipped.Add("line " + number + ": " + error);
                    }
                    else
                    {
                        result.AddedRows.AddRange(row.AddedRows);
                    }
                }
            }
            result.Error = result.AddedRows.Count == 0;
            result.Emsg = result.AddedRows.Count + " IP locations imported." + (skipped.Count > 0 ? " Not imported: " + string.Join("; ", skipped) : "");
        }

        /// <summary>
        /// An IPv4 address (four numbers) as a number, as tsysIPLocations holds its ranges; null for anything else.
        /// </summary>
        private static long? ToNumber(string text)
        {
            IPAddress address;
            if (text == null || text.Split('.').Length != 4 || !IPAddress.TryParse(text, out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }
            byte[] bytes = address.GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }

        private static void Mark(string column)
        {
            // Only the names of this class's calls are put in the statement.
            DB.ExecuteNonQuery("UPDATE tsysupdate SET [" + column + "] = GETDATE()");
        }

        private static void Fail(JsReturnObject result, string message)
        {
            result.Error = true;
            result.Emsg = message;
        }

        /// <summary>
        /// A posted cell of a config table row: the script posts the cells' HTML.
        /// </summary>
        private static string Cell(HttpRequest request, string name)
        {
            return HttpUtility.HtmlDecode(request.Form[name] ?? "").Trim();
        }

        private static string Lookup(string query, int id)
        {
            object name = DB.ExecuteScalar(query, DB.NewDBParameter("@id", id));
            return name == null || name == DBNull.Value ? id.ToString() : name.ToString();
        }
    }
}
