using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.WS
{
    /// <summary>
    /// AssetActions.aspx: its markup shows the dialogs; this handles what they post and the AJAX
    /// calls of the asset pages and lists: comments (tblAssetComments), documents (tblAssetDocs,
    /// files under assetdocuments/asset id), the picture of the asset being edited
    /// (assetpictures/asset id(temp).jpg, which saving the edit form keeps), deleting,
    /// rescanning and waking assets (AssetIDS: the selected assets as JSON), asset
    /// groups, locations and relations (tblAssetRelations), the user and asset pickers (the
    /// page's own queries), the banner and asset limit flags and the QR code dialogs (for QRCodes.aspx).
    /// </summary>
    public static class AssetActions
    {
        /// <summary>
        /// The relation type of an asset placed at a location (the location is the parent).
        /// </summary>
        private const int LocationRelationType = 63;

        private static readonly Dictionary<string, string> PageQueries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "showusers", "Showusers" }, { "getous", "AdGetous" }, { "getadgroups", "AdGetadgroups" }, { "getlocalusers", "Showlocalusers" }
        };

        /// <summary>
        /// The columns of the asset list (Assets.aspx) at the index its script reads each row's cell:
        /// id, type icon, name, type, domain, OS, model, manufacturer, IP address, IP location, MAC, OU,
        /// state, first and last seen, last tried, description, the asset's dates, names and places
        /// (17-30), its key (31, the check box's name), the custom fields (32-51), the type and state
        /// codes (57, 60), whether cleanup passes it by (65), its scan server (66), order number (67) and
        /// last user (68-70). NULL where the list reads nothing, and for the SCCM scan and server
        /// (71-73), whose tables are hidden-string markers.
        /// </summary>
        private static readonly string[] ListColumns =
        {
            "tblAssets.AssetID", "tsysAssetTypes.AssetTypeIcon10", "tblAssets.AssetName", "tsysAssetTypes.AssetTypename", "tblAssets.Domain", "tsysOS.OSname",
            "tblAssetCustom.Model", "tblAssetCustom.Manufacturer", "tblAssets.IPAddress", "tsysIPLocations.IPLocation", "tblAssets.mac", "tblADComputers.Ou",
            "tblState.Statename", "tblAssets.Firstseen", "tblAssets.Lastseen", "tblAssets.Lasttried", "tblAssets.Description", "tblAssetCustom.PurchaseDate",
            "tblAssetCustom.Warrantydate", "tblAssets.fqdn", "tblAssetCustom.DnsName", "tblAssetCustom.LastPatched", "tblAssetCustom.LastFullbackup",
            "tblAssetCustom.LastFullimage", "tblAssetCustom.Location", "tblAssetCustom.Building", "tblAssetCustom.Department", "tblAssetCustom.Branchoffice",
            "tblAssetCustom.BarCode", "tblAssetCustom.Contact", "tblAssetCustom.Serialnumber", "tblAssets.AssetUnique",
            "tblAssetCustom.Custom1", "tblAssetCustom.Custom2", "tblAssetCustom.Custom3", "tblAssetCustom.Custom4", "tblAssetCustom.Custom5", "tblAssetCustom.Custom6",
            "tblAssetCustom.Custom7", "tblAssetCustom.Custom8", "tblAssetCustom.Custom9", "tblAssetCustom.Custom10", "tblAssetCustom.Custom11", "tblAssetCustom.Custom12",
            "tblAssetCustom.Custom13", "tblAssetCustom.Custom14", "tblAssetCustom.Custom15", "tblAssetCustom.Custom16", "tblAssetCustom.Custom17", "tblAssetCustom.Custom18",
            "tblAssetCustom.Custom19", "tblAssetCustom.Custom20", null, null, null, null, null, "tblAssets.Assettype", null, null, "tblAssetCustom.State", null, null, null, null,
            "CASE WHEN tblAssetCustom.PreventCleanup = 1 THEN 'yes' ELSE 'no' END", "tblAssets.Scanserver", "tblAssetCustom.OrderNumber", "tblAssets.Username",
            "tblAssets.Userdomain", "tblAssets.Userdomain + '\\' + tblAssets.Username", null, null, null
        };

        /// <summary>
        /// The column (in ListColumns) of each of the list's filters and sort orders, s1 (the name) to
        /// s55 (the scan server), in the order of its head.
        /// </summary>
        private static readonly int[] FilterColumns =
        {
            -1, 2, 3, 4, 70, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 67,
            32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 71, 72, 65, 66
        };

        private static readonly int[] DateColumns = { 13, 14, 15, 17, 18, 21, 22, 23 };

        private const string ListTables = @" FROM tblAssets
LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
LEFT OUTER JOIN tsysIPLocations ON tsysIPLocations.LocationID = tblAssets.LocationID
LEFT OUTER JOIN tblADComputers ON tblADComputers.AssetId = tblAssets.AssetID
WHERE 1 = 1";

        public static void Load(object sender, EventArgs e, FileUpload fileup, TextBox txtdocname, ref string comment, ref DataTable CustomFieldValues)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            bool posted = request.HttpMethod == "POST";
            string action = request["action"] ?? "";
            switch (action)
            {
                case "addcomment":
                    if (posted)
                    {
                        response.Write(SaveComment(request, 0).GetJson());
                    }
                    break;
                case "editcomment":
                    int commentId;
                    int.TryParse(request["commentId"], out commentId);
                    if (posted)
                    {
                        response.Write(SaveComment(request, commentId).GetJson());
                    }
                    else
                    {
                        object text = DB.ExecuteScalar("SELECT Comment FROM tblAssetComments WHERE commentid = @id", DB.NewDBParameter("@id", commentId));
                        comment = text == null || text == DBNull.Value ? "" : text.ToString();
                    }
                    break;
                case "delcomment":
                    DB.ExecuteNonQuery("DELETE FROM tblAssetComments WHERE commentid = @id", DB.NewDBParameter("@id", request["commentId"]));
                    response.Write(new JsReturnObject().GetJson());
                    break;
                case "addDoc":
                    if (posted && fileup != null && fileup.HasFile)
                    {
                        response.Write(SaveDocument(context, fileup, txtdocname).GetJson());
                    }
                    break;
                case "imgupload":
                    if (posted && request.Files.Count > 0)
                    {
                        response.Write(SavePicture(context).GetJson());
                    }
                    break;
                case "assetfieldschange":
                    CustomFieldValues = DB.ExecuteDataset("SELECT Customname, Displayname, Type, Info, '' AS [Values] FROM Tsyscustomnames WHERE Displayname IS NOT NULL AND Displayname <> '' ORDER BY Customname");
                    break;
                case "qrcodesingle":
                case "qrcodes":
                    if (posted)
                    {
                        // The dialog's choices go on to QRCodes.aspx in its query string, in the order the callers read
                        // them; the assets (the extra value Ok: their ids as JSON) and the hostname stay in the session.
                        context.Session["qrcodeassets"] = JsonConvert.DeserializeObject<List<int>>(request.Form["Ok"] ?? "[]");
                        context.Session["qrcodehostname"] = request.Form["hostname"] ?? "";
                        Func<string, string> check = name => request.Form[name] == null ? "0" : "1";
                        response.Write(JSONHelper.ToJSON(action == "qrcodesingle"
                            ? new[] { request.Form["typeselect"], request.Form["color"], request.Form["sizeselect"], check("showname") }
                            : new[] { request.Form["typeselect"], request.Form["orientation"], request.Form["ToAppend"], request.Form["color"], request.Form["papertype"],
                                check("url"), check("textalign"), check("titleposition") }));
                    }
                    break;
                case "bannershown":
                    context.Session["bannershown"] = true;
                    break;
                case "aboveassetlimit":
                    var license = (License)CacheController.GetFromCache(CacheItem.License);
                    response.Write(JSONHelper.ToJSON(license.AboveAssetLimit(Reportaspx.GetActiveAssetCount())));
                    break;
                case "checkAssetValidity":
                    response.Write(CheckAssetValidity(request.Params).GetJson());
                    break;
                case "delete":
                case "remove":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    foreach (int assetId in SelectedAssets(request))
                    {
                        DB.ExecuteNonQuery("DELETE FROM tblAssets WHERE AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
                    }
                    response.Write(new JsReturnObject().GetJson());
                    break;
                case "rescans":
                case "wol":
                    var queue = new ScanningTargetRepository();
                    foreach (int assetId in SelectedAssets(request))
                    {
                        object server = DB.ExecuteScalar("SELECT Scanserver FROM tblAssets WHERE AssetID = @assetid", DB.NewDBParameter("@assetid", assetId));
                        queue.QueueScan(server == null || server == DBNull.Value ? "" : server.ToString(), action == "wol" ? 5 : 1, assetId.ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case "addtogroup":
                    if (posted)
                    {
                        // The list's dialog posts the checked assets as AddToGroup ({id: name}) and the chosen groups
                        // in AddToGroupSelect (several).
                        var groupAssets = JsonConvert.DeserializeObject<Dictionary<string, object>>(request.Form["AddToGroup"] ?? "{}").Keys;
                        foreach (string group in (request.Form["AddToGroupSelect"] ?? "").Split(','))
                        {
                            int groupId, assetId;
                            foreach (string asset in groupAssets)
                            {
                                if (int.TryParse(group, out groupId) && int.TryParse(asset, out assetId))
                                {
                                    DB.ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetID = @assetid AND AssetGroupID = @groupid) INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@assetid, @groupid)",
                                        DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@groupid", groupId));
                                }
                            }
                        }
                        response.Write(new JsReturnObject().GetJson());
                    }
                    break;
                case "setassetsexport":
                    context.Session["assetsexport"] = SelectedAssets(request);
                    break;
                case "addtolocation":
                    if (posted)
                    {
                        int locationId;
                        if (int.TryParse(request.Form["locationSelect"], out locationId))
                        {
                            foreach (int assetId in AssetsOfRequest(request))
                            {
                                DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ChildAssetID = @assetid AND Type = @type", DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@type", LocationRelationType));
                                DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type) VALUES (@location, @assetid, @type)",
                                    DB.NewDBParameter("@location", locationId), DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@type", LocationRelationType));
                            }
                        }
                        response.Write(new JsReturnObject().GetJson());
                    }
                    break;
                case "removelocation":
                    DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ChildAssetID = @assetid AND Type = @type", DB.NewDBParameter("@assetid", request["assetid"]), DB.NewDBParameter("@type", LocationRelationType));
                    response.Write(new JsReturnObject().GetJson());
                    break;
                case "addrelation":
                    if (posted)
                    {
                        response.Write(AddRelation(request).GetJson());
                    }
                    break;
                case "getassets":
                    response.Write(JsonConvert.SerializeObject(InvokePage(sender, "GetAssetsNotInGroup")));
                    break;
                case "getallassets":
                    response.Write(GetAllAssets(request).GetJson());
                    break;
                default:
                    string method;
                    if (PageQueries.TryGetValue(action, out method))
                    {
                        response.Write(InvokePage(sender, method));
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds (commentId 0, for assetId) or changes a comment; ReturnValues hold its id, text,
        /// date and author for the comments table.
        /// </summary>
        private static JsReturnObject SaveComment(HttpRequest request, int commentId)
        {
            var result = new JsReturnObject();
            string text = (request.Form["txtcomment"] ?? "").Trim();
            if (text == "")
            {
                result.Error = true;
                result.Emsg = Tr.Do("Please fill in a comment.");
                return result;
            }
            User user = User.Current();
            string encoded = HttpUtility.HtmlEncode(text);
            if (commentId == 0)
            {
                object id = DB.ExecuteScalar("INSERT INTO tblAssetComments (AssetID, Comment, Added, UserID, AddedBy) VALUES (@assetid, @comment, GETDATE(), @userid, @addedby); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    DB.NewDBParameter("@assetid", request["assetId"]), DB.NewDBParameter("@comment", encoded), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@addedby", user.Displayname));
                commentId = id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id, CultureInfo.InvariantCulture);
            }
            else
            {
                DB.ExecuteNonQuery("UPDATE tblAssetComments SET Comment = @comment, Added = GETDATE(), UserID = @userid, AddedBy = @addedby WHERE commentid = @id",
                    DB.NewDBParameter("@comment", encoded), DB.NewDBParameter("@userid", user.UserId), DB.NewDBParameter("@addedby", user.Displayname), DB.NewDBParameter("@id", commentId));
            }
            result.ReturnValues = new Dictionary<string, object>
            {
                { "id", commentId },
                { "comment", General.FixMessage(encoded) },
                { "date", DateTime.Now.ToString(user.DateTimeFormat, CultureInfo.InvariantCulture) },
                { "addedby", HttpUtility.HtmlEncode(user.Displayname) }
            };
            return result;
        }

        private static JsReturnObject SaveDocument(HttpContext context, FileUpload fileup, TextBox txtdocname)
        {
            var result = new JsReturnObject();
            int assetId;
            if (!int.TryParse(context.Request["assetid"], out assetId))
            {
                result.Error = true;
                result.Emsg = Tr.Do("Unknown asset");
                return result;
            }
            string fileName = Path.GetFileName(fileup.FileName);
            string folder = context.Server.MapPath("~/assetdocuments/" + assetId);
            Directory.CreateDirectory(folder);
            fileup.SaveAs(Path.Combine(folder, fileName));
            string name = txtdocname == null || string.IsNullOrWhiteSpace(txtdocname.Text) ? fileName : txtdocname.Text.Trim();
            DB.ExecuteNonQuery("INSERT INTO tblAssetDocs (AssetId, Name, Path, UserID, DateEntered) VALUES (@assetid, @name, @path, @userid, GETDATE())",
                DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@name", name), DB.NewDBParameter("@path", "assetdocuments/" + assetId + "/" + fileName), DB.NewDBParameter("@userid", User.Current().UserId));
            return result;
        }

        private static JsReturnObject SavePicture(HttpContext context)
        {
            var result = new JsReturnObject();
            int assetId;
            HttpPostedFile file = context.Request.Files[0];
            if (!int.TryParse(context.Request["assetid"], out assetId) || !(file.ContentType ?? "").StartsWith("image/", StringComparison.OrdinalIgnoreCase))
            {
                result.Error = true;
                result.Emsg = Tr.Do("Please choose an image.");
                return result;
            }
            string folder = context.Server.MapPath("~/assetpictures");
            Directory.CreateDirectory(folder);
            file.SaveAs(Path.Combine(folder, assetId + "(temp).jpg"));
            return result;
        }

        /// <summary>
        /// Error when another asset has the same unique name (assetunique) and type
        /// (AssetUniqueExisting), or the same MAC address (MacExisting); ReturnValue is that
        /// asset's id. Else ReturnValues hold the Checksum the edit form posts with a new asset:
        /// the char codes of assetunique as one number, divided by 15, its first 10 digits.
        /// </summary>
        internal static JsReturnObject CheckAssetValidity(NameValueCollection request)
        {
            var result = new JsReturnObject();
            int assetId;
            int.TryParse(request["assetid"], out assetId);
            string unique = request["assetunique"] ?? "";
            string mac = request["mac"] ?? "";
            DataTable other = DB.ExecuteDataset(@"SELECT TOP 1 AssetID, CASE WHEN AssetUnique = @assetunique AND Assettype = @assettype THEN 1 ELSE 0 END AS SameUnique
FROM tblAssets WHERE AssetID <> @assetid AND ((AssetUnique = @assetunique AND Assettype = @assettype) OR (@mac <> '' AND mac = @mac)) ORDER BY SameUnique DESC",
                DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@assetunique", unique), DB.NewDBParameter("@assettype", request["assettype"] ?? ""),
                DB.NewDBParameter("@mac", mac));
            if (other.Rows.Count > 0)
            {
                result.Error = true;
                result.ErrorType = Convert.ToInt32(other.Rows[0]["SameUnique"], CultureInfo.InvariantCulture) == 1 ? "AssetUniqueExisting" : "MacExisting";
                result.ReturnValue = other.Rows[0]["AssetID"];
                return result;
            }
            string codes = string.Concat(unique.Select(c => ((int)c).ToString(CultureInfo.InvariantCulture)));
            string checksum = (double.Parse(codes == "" ? "0" : codes, CultureInfo.InvariantCulture) / 15).ToString("R", CultureInfo.InvariantCulture).Replace(".", "");
            result.ReturnValues = new Dictionary<string, object> { { "Checksum", checksum.Substring(0, Math.Min(10, checksum.Length)) } };
            return result;
        }

        /// <summary>
        /// Relates the asset (assetid) to the chosen asset (assetOrUser "asset") or user, OU or
        /// AD group, with the relation type, dates and comments of the form.
        /// </summary>
        private static JsReturnObject AddRelation(HttpRequest request)
        {
            var result = new JsReturnObject();
            int assetId;
            int type;
            int.TryParse(request["assetid"], out assetId);
            int.TryParse(request.Form["typeSelect"], out type);
            string target = request.Form["assetOrUserData"] ?? "";
            object start = ParseDate(request.Form["startdate"]);
            object end = ParseDate(request.Form["enddate"]);
            if (request.Form["assetOrUser"] == "asset")
            {
                int otherAssetId;
                if (!int.TryParse(target, out otherAssetId))
                {
                    result.Error = true;
                    result.Emsg = Tr.Do("Please select an asset.");
                    return result;
                }
                DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate, EndDate) VALUES (@parent, @child, @type, @comments, @start, @end)",
                    DB.NewDBParameter("@parent", assetId), DB.NewDBParameter("@child", otherAssetId), DB.NewDBParameter("@type", type),
                    DB.NewDBParameter("@comments", request.Form["comments"] ?? ""), DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end));
            }
            else
            {
                string[] user = target.Split('\\');
                int.TryParse(request.Form["assetUserRelationType"], out type);
                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (AssetID, Userdomain, Username, Type, Comments, StartDate, EndDate) VALUES (@assetid, @domain, @user, @type, @comments, @start, @end)",
                    DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@domain", user.Length > 1 ? user[0] : ""), DB.NewDBParameter("@user", user[user.Length - 1]),
                    DB.NewDBParameter("@type", type), DB.NewDBParameter("@comments", request.Form["comments"] ?? ""), DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end));
            }
            return result;
        }

        internal static object ParseDate(string value)
        {
            DateTime date;
            return DateTime.TryParseExact(value ?? "", User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : null;
        }

        /// <summary>
        /// The assets selected in a list (AssetIDS: a JSON object with the asset ids as keys),
        /// else the request's asset (assetid).
        /// </summary>
        private static List<int> SelectedAssets(HttpRequest request)
        {
            string json = request.Form["AssetIDS"];
            if (string.IsNullOrEmpty(json))
            {
                return AssetsOfRequest(request);
            }
            var ids = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            var assets = new List<int>();
            foreach (string key in ids.Keys)
            {
                int id;
                if (int.TryParse(key, out id))
                {
                    assets.Add(id);
                }
            }
            return assets;
        }

        private static List<int> AssetsOfRequest(HttpRequest request)
        {
            var assets = new List<int>();
            foreach (string value in (request["assetid"] ?? "").Split(','))
            {
                int id;
                if (int.TryParse(value, out id))
                {
                    assets.Add(id);
                }
            }
            return assets;
        }

        /// <summary>
        /// A page of the asset list (getallassets): the assets whose column starts with each filter's
        /// value (s1-s55 as FilterColumns; dates as yyyy-MM-dd HH:mm:ss; s54 1 or 0 for yes or no, -1
        /// for all), sorted by the column of filter orderby in order (asc, desc), the page-th top rows;
        /// Emsg holds how many assets the filters leave.
        /// </summary>
        private static JsReturnObject GetAllAssets(HttpRequest request)
        {
            var result = new JsReturnObject();
            var values = new Dictionary<string, object>();
            string where = "";
            for (int s = 1; s < FilterColumns.Length; s++)
            {
                string value = s == 54 ? (request["s54"] == "1" ? "yes" : request["s54"] == "0" ? "no" : "") : request["s" + s] ?? "";
                string column = ListColumns[FilterColumns[s]];
                if (value != "" && column != null)
                {
                    where += " AND " + (DateColumns.Contains(FilterColumns[s]) ? "CONVERT(nvarchar(30), " + column + ", 120)" : column) + " LIKE @s" + s;
                    values.Add("@s" + s, value + "%");
                }
            }
            int orderby, page, top;
            int.TryParse(request["orderby"], out orderby);
            string sort = orderby > 0 && orderby < FilterColumns.Length ? ListColumns[FilterColumns[orderby]] : null;
            string order = " ORDER BY " + (sort ?? ListColumns[2]) + (request["order"] == "desc" ? " DESC" : "") + ", tblAssets.AssetID";
            page = int.TryParse(request["page"], out page) ? page : 1;
            top = int.TryParse(request["top"], out top) ? top : 250;
            try
            {
                result.Emsg = Convert.ToString(DB.ExecuteScalarNoErrorHandling("SELECT COUNT(1)" + ListTables + where, Parameters(values)), CultureInfo.InvariantCulture);
                values.Add("@skip", (page - 1) * top);
                values.Add("@top", top);
                DataTable assets = DB.ExecuteDataset("SELECT " + string.Join(", ", ListColumns.Select((c, i) => (c ?? "NULL") + " AS c" + i)) + ListTables + where + order
                    + " OFFSET @skip ROWS FETCH NEXT @top ROWS ONLY", true, Parameters(values));
                User user = User.Current();
                foreach (DataRow row in assets.Rows)
                {
                    result.AddedRows.Add(row.ItemArray.Select((v, i) => v is DateTime ? ((DateTime)v).ToString(i > 15 ? user.DateFormat : user.DateTimeFormat, CultureInfo.InvariantCulture)
                        : HttpUtility.HtmlEncode(Convert.ToString(v, CultureInfo.InvariantCulture))).ToArray());
                }
            }
            catch (Exception ex)
            {
                result.Error = true;
                result.Emsg = ex.Message;
            }
            return result;
        }

        private static IDbDataParameter[] Parameters(Dictionary<string, object> values)
        {
            return values.Select(v => (IDbDataParameter)DB.NewDBParameter(v.Key, v.Value)).ToArray();
        }

        /// <summary>
        /// Runs one of the page's own queries (a protected method without parameters).
        /// </summary>
        private static object InvokePage(object page, string method)
        {
            MethodInfo query = page.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return query == null ? null : query.Invoke(page, null);
        }
    }
}
