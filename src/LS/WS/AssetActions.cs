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
                    if (posted)
                    {
                        response.Write(ChangeFields(request, true).GetJson());
                        break;
                    }
                    // The fields the dialog offers: the state and the named custom fields, with their choices.
                    CustomFieldValues = DB.ExecuteDataset("SELECT 0 AS Sortorder, 'State' AS Customname, @state AS Displayname, 'state' AS Type, '' AS Info, '' AS [Values] UNION ALL SELECT LEN(Customname), " +
                        "Customname, Displayname, CAST(Type AS nvarchar(10)), Info, ISNULL([Values], '') FROM Tsyscustomnames WHERE Displayname IS NOT NULL AND Displayname <> '' ORDER BY Sortorder, Customname",
                        DB.NewDBParameter("@state", Tr.Do("State")));
                    break;
                case "testfieldschange":
                    response.Write(ChangeFields(request, false).GetJson());
                    break;
                case "editcustomfield":
                    response.Write(EditField(request).GetJson());
                    break;
                case "masseditinfo":
                    if (posted && request.Form["seenit"] != null)
                    {
                        // "Do not show this in the future": the list reads masseditinfo from the user's settings cookie.
                        HttpCookie cookie = General.GetUserCookie();
                        cookie.Values["masseditinfo"] = "0";
                        cookie.Expires = DateTime.Now.AddYears(1);
                        response.Cookies.Add(cookie);
                    }
                    break;
                case "labeldocs":
                    if (posted)
                    {
                        // The chosen document type goes into the QR code dialog's field as it is.
                        response.Write(request.Form["LabelDocSelect"] ?? "");
                        response.End();
                    }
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
                        response.Write(AddRelation(request));
                        response.End();
                    }
                    break;
                case "getassets":
                    response.Write(GetAssets(request).GetJson());
                    break;
                case "selectasset":
                    if (posted)
                    {
                        response.Write(SelectAsset(request));
                    }
                    break;
                case "selectuser":
                    if (posted)
                    {
                        response.Write(JSONHelper.ToJSON(SelectUser(request)));
                    }
                    break;
                case "showusers":
                case "getlocalusers":
                    // The page's user lists join each user's values with "|||"; the picker's script reads each user as an array.
                    List<string> users = JsonConvert.DeserializeObject<List<string>>(Convert.ToString(InvokePage(sender, PageQueries[action]), CultureInfo.InvariantCulture));
                    response.Write(JsonConvert.SerializeObject(users.Select((user, i) => i == 0 ? (object)user : user.Split(new[] { "|||" }, StringSplitOptions.None))));
                    break;
                case "rescanwarranty":
                    // Queued as the service's warranty scan queues an asset; its job takes it from there.
                    int queued = DB.ExecuteNonQuery("INSERT INTO TsysWarrantyQueue (AssetId) SELECT AssetId FROM tblAssets WHERE AssetId = @assetid AND NOT EXISTS (SELECT 1 FROM TsysWarrantyQueue WHERE AssetId = @assetid)",
                        DB.NewDBParameter("@assetid", request["id"]));
                    response.Write(JSONHelper.ToJSON(new { error = queued < 0 }));
                    break;
                case "removeDisconnected":
                    // The devices the switch's last scan no longer saw on a port (kept by the scan as Online 0).
                    DB.ExecuteNonQuery("DELETE FROM tblSNMPAssetMac WHERE Assetid = @assetid AND Online = 0", DB.NewDBParameter("@assetid", request["assetid"]));
                    response.Write(new JsReturnObject().GetJson());
                    break;
                case "editportname":
                    response.Write(EditPortName(request).GetJson());
                    break;
                case "savemap":
                case "savemap2":
                    response.Write(SaveMap(request, action == "savemap").GetJson());
                    break;
                case "deletemap":
                    DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ParentAssetID = @assetid AND Type = @type; DELETE FROM tblAssetCustom WHERE AssetID = @assetid AND AssetID IN (SELECT AssetID FROM tblAssets WHERE Assettype = 66); DELETE FROM tblAssets WHERE AssetID = @assetid AND Assettype = 66",
                        DB.NewDBParameter("@assetid", request["assetid"]), DB.NewDBParameter("@type", LocationRelationType));
                    response.Write(new JsReturnObject().GetJson());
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
        /// Add Relations of the asset list: relates each checked asset (AddRelation(s), their ids and names as JSON) to the asset
        /// chosen in the asset picker (assetOrUser 1, assetOrUserData its id; the checked asset is the parent), to the user, OU or
        /// AD group chosen in the user picker (2; assetUserRelationType 1 a user "user|||domain", 2 an OU, 3 an AD group's object
        /// id, 4 a local user "user|||domain") or to its own last user (-1, Top Console User), with the form's relation type,
        /// dates and comments. "ok", else the message the list shows.
        /// </summary>
        private static string AddRelation(HttpRequest request)
        {
            int type, otherAssetId = 0, adObjectId = 0;
            int.TryParse(request.Form["typeSelect"], out type);
            string mode = request.Form["assetOrUser"] ?? "", target = request.Form["assetOrUserData"] ?? "", userType = request.Form["assetUserRelationType"] ?? "";
            if ((mode == "1" && !int.TryParse(target, out otherAssetId)) || (mode == "2" && userType == "3" && !int.TryParse(target, out adObjectId)) || (mode != "1" && mode != "2" && mode != "-1"))
            {
                return Tr.Do("Please select an asset or a user.");
            }
            string[] user = target.Split(new[] { "|||" }, StringSplitOptions.None);
            object start = ParseDate(request.Form["startdate"]), end = ParseDate(request.Form["enddate"]);
            foreach (int assetId in DialogAssets(request.Form["AddRelation(s)"]))
            {
                var values = new List<IDbDataParameter>
                {
                    DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@type", type), DB.NewDBParameter("@comments", request.Form["comments"] ?? ""),
                    DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end)
                };
                if (mode == "1")
                {
                    if (otherAssetId != assetId)
                    {
                        values.Add(DB.NewDBParameter("@other", otherAssetId));
                        DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate, EndDate) VALUES (@assetid, @other, @type, @comments, @start, @end)", values.ToArray());
                    }
                    continue;
                }
                string username = null, domain = null;
                if (mode == "-1")
                {
                    DataTable last = DB.ExecuteDataset("SELECT Username, Userdomain FROM tblAssets WHERE AssetID = @assetid AND Username IS NOT NULL AND Username <> ''", DB.NewDBParameter("@assetid", assetId));
                    if (last.Rows.Count == 0)
                    {
                        continue;
                    }
                    username = last.Rows[0]["Username"].ToString();
                    domain = last.Rows[0]["Userdomain"].ToString();
                }
                else if (userType == "1" || userType == "4")
                {
                    username = user[0];
                    domain = user.Length > 1 ? user[1] : "";
                }
                values.AddRange(new IDbDataParameter[]
                {
                    DB.NewDBParameter("@user", username), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@ou", mode == "2" && userType == "2" ? target : null),
                    DB.NewDBParameter("@adobject", userType == "3" ? (object)adObjectId : null), DB.NewDBParameter("@local", mode == "2" && userType == "4")
                });
                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (AssetId, Username, Userdomain, Ou, AdObjectId, IsLocalUser, Type, Comments, StartDate, EndDate) " +
                    "VALUES (@assetid, @user, @domain, @ou, @adobject, @local, @type, @comments, @start, @end)", values.ToArray());
            }
            return "ok";
        }

        /// <summary>
        /// The assets a list dialog was opened for: the ids (keys) of its JSON object of checked assets and their names, which
        /// the dialog posts without encoding it.
        /// </summary>
        private static List<int> DialogAssets(string json)
        {
            return System.Text.RegularExpressions.Regex.Matches(json ?? "", "\"(\\d+)\"\\s*:").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>
        /// The "Select asset" picker's list (getassets): rows [id, type icon, name, domain, type, state, OU, IP address, model,
        /// manufacturer, OS] of the page-th top assets, filtered by the head's fields s0-s8 (a prefix of the column's text; s3 the
        /// state's number), sorted by the column (orderby, its index; dir=desc), without the type typeexclusion; Emsg the total.
        /// </summary>
        private static JsReturnObject GetAssets(HttpRequest request)
        {
            string[] columns =
            {
                "tblAssets.AssetID", "tsysAssetTypes.AssetTypeIcon16", "tblAssets.AssetName", "tblAssets.Domain", "tsysAssetTypes.AssetTypename", "tblState.Statename",
                "tblADComputers.Ou", "tblAssets.IPAddress", "tblAssetCustom.Model", "tblAssetCustom.Manufacturer", "tsysOS.OSname"
            };
            var result = new JsReturnObject();
            var values = new Dictionary<string, object>();
            string where = "";
            for (int s = 0; s < 9; s++)
            {
                string value = request["s" + s] ?? "";
                if (value != "")
                {
                    where += " AND " + (s == 3 ? "tblAssetCustom.State = @s3" : columns[s + 2] + " LIKE @s" + s);
                    values.Add("@s" + s, s == 3 ? value : value + "%");
                }
            }
            if (!string.IsNullOrEmpty(request["typeexclusion"]))
            {
                where += " AND tblAssets.Assettype <> @typeexclusion";
                values.Add("@typeexclusion", request["typeexclusion"]);
            }
            int orderby, page, top;
            int.TryParse(request["orderby"], out orderby);
            string order = " ORDER BY " + columns[orderby > 1 && orderby < columns.Length ? orderby : 2] + (request["dir"] == "desc" ? " DESC" : "") + ", tblAssets.AssetID";
            page = int.TryParse(request["page"], out page) && page > 0 ? page : 1;
            top = int.TryParse(request["top"], out top) && top > 0 ? top : 100;
            result.Emsg = Convert.ToString(DB.ExecuteScalar("SELECT COUNT(1)" + ListTables + where, Parameters(values)), CultureInfo.InvariantCulture);
            values.Add("@skip", (page - 1) * top);
            values.Add("@top", top);
            foreach (DataRow row in DB.ExecuteDataset("SELECT " + string.Join(", ", columns) + ListTables + where + order + " OFFSET @skip ROWS FETCH NEXT @top ROWS ONLY", Parameters(values)).Rows)
            {
                result.AddedRows.Add(row.ItemArray.Select(v => HttpUtility.HtmlEncode(Convert.ToString(v, CultureInfo.InvariantCulture))).ToArray());
            }
            return result;
        }

        /// <summary>
        /// The "Select asset" picker's Ok (addingassets: the checked ids): [id, name, type icon] of the asset, or with multiple=1
        /// AddedRows of [id, name, type icon, last user, its domain, its display name, the asset's user relations
        /// ("user|||domain|||display name|||picture version", joined by "|||||"), the last user's picture version].
        /// </summary>
        private static string SelectAsset(HttpRequest request)
        {
            var result = new JsReturnObject();
            var relations = new AssetRelationController(new AssetRelationRepository());
            foreach (string value in (request.Form["addingassets"] ?? "").Split(','))
            {
                int assetId;
                DataTable asset = int.TryParse(value, out assetId) ? DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16, tblAssets.Username, tblAssets.Userdomain, tblADusers.Displayname
FROM tblAssets LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
LEFT OUTER JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain WHERE tblAssets.AssetID = @assetid", DB.NewDBParameter("@assetid", assetId)) : new DataTable();
                if (asset.Rows.Count == 0)
                {
                    continue;
                }
                string[] row = asset.Rows[0].ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray();
                if (request["multiple"] != "1")
                {
                    return JSONHelper.ToJSON(row.Take(3));
                }
                string users = string.Join("|||||", relations.GetAssetUserRelations(assetId, (RelationType)(-1), false, "").Where(r => !string.IsNullOrEmpty(r.Username))
                    .Select(r => r.Username + "|||" + r.Userdomain + "|||" + r.User + "|||" + HelpdeskActions.GetUserImageVersion(null, r.Userdomain, r.Username)));
                result.AddedRows.Add(new[] { row[0], row[1], row[2], row[3], row[4], row[5] == "" ? row[3] : row[5], users,
                    row[3] == "" ? "" : HelpdeskActions.GetUserImageVersion(null, row[4], row[3]) });
            }
            return result.GetJson();
        }

        /// <summary>
        /// The "Select user, OU or AD group" picker's Ok, by its tab (selectedType): 1 [1, user, display name, domain], 2 [2, OU],
        /// 3 [3, the AD group's object id, its name], 4 [4, domain, user] (a local user).
        /// </summary>
        private static string[] SelectUser(HttpRequest request)
        {
            string type = request.Form["selectedType"] ?? "1";
            Func<string, string> chosen = name => (request.Form[name] ?? "").Replace("&#94;", "^");
            switch (type)
            {
                case "2":
                    return new[] { type, chosen("ouSelect") };
                case "3":
                    string[] group = chosen("adgroupSelect").Split(new[] { '#' }, 2);
                    object id = DB.ExecuteScalar("SELECT ADObjectID FROM tblADObjects WHERE DistinguishedName = @dn", DB.NewDBParameter("@dn", group[0]));
                    return new[] { type, Convert.ToString(id, CultureInfo.InvariantCulture), group.Length > 1 ? group[1] : group[0] };
                case "4":
                    string[] local = chosen("localusersSelect").Split(new[] { '\\' }, 2);
                    return new[] { type, local[0], local.Length > 1 ? local[1] : "" };
                default:
                    string[] user = chosen("userSelect").Split(new[] { "|||" }, StringSplitOptions.None);
                    string domain = user.Length > 1 ? user[1] : "";
                    object name = DB.ExecuteScalar("SELECT Displayname FROM tblADusers WHERE Username = @user AND Userdomain = @domain", DB.NewDBParameter("@user", user[0]), DB.NewDBParameter("@domain", domain));
                    string display = Convert.ToString(name, CultureInfo.InvariantCulture);
                    return new[] { "1", user[0], display == "" ? user[0] : display, domain };
            }
        }

        /// <summary>
        /// Mass Edit Assets (assetfieldschange; testfieldschange first checks the same form without saving): each chosen field
        /// (fieldSelect: State or a named custom field, Tsyscustomnames) gets its value (xx + field) on each checked asset
        /// (ChangeField(s), or assets for the check). AddedRows: [field, value as the list shows it, "", ""] per field.
        /// </summary>
        private static JsReturnObject ChangeFields(HttpRequest request, bool save)
        {
            var result = new JsReturnObject();
            DataTable customNames = DB.ExecuteDataset("SELECT Customname, CAST(Type AS nvarchar(10)) AS Type, Displayname FROM Tsyscustomnames");
            var fields = new List<KeyValuePair<string, object>>();
            foreach (string field in (request.Form.GetValues("fieldSelect") ?? new string[0]).Where(f => f != "-1").Distinct())
            {
                DataRow custom = customNames.Rows.Cast<DataRow>().FirstOrDefault(r => r["Customname"].ToString() == field);
                string type = field == "State" ? "state" : custom == null ? null : custom["Type"].ToString();
                object value;
                if (type == null || !System.Text.RegularExpressions.Regex.IsMatch(field, "^(State|Custom[0-9]{1,2})$") || !FieldValue(type, request.Form["xx" + field], out value))
                {
                    result.Error = true;
                    result.Emsg = string.Format(Tr.Do("Invalid value for {0}."), custom == null ? Tr.Do("State") : custom["Displayname"]);
                    return result;
                }
                fields.Add(new KeyValuePair<string, object>(field, value));
            }
            if (fields.Count == 0)
            {
                result.Error = true;
                result.Emsg = Tr.Do("No field selected.");
                return result;
            }
            foreach (KeyValuePair<string, object> field in fields)
            {
                if (save)
                {
                    foreach (int assetId in DialogAssets(request.Form["ChangeField(s)"]))
                    {
                        DB.ExecuteNonQuery("UPDATE tblAssetCustom SET " + field.Key + " = @value, Lastchanged = GETDATE() WHERE AssetID = @assetid",
                            DB.NewDBParameter("@value", field.Value), DB.NewDBParameter("@assetid", assetId));
                    }
                }
                string shown = field.Key == "State" ? Convert.ToString(DB.ExecuteScalar("SELECT Statename FROM tblState WHERE State = @state", DB.NewDBParameter("@state", field.Value)), CultureInfo.InvariantCulture)
                    : Convert.ToString(field.Value, CultureInfo.InvariantCulture);
                result.AddedRows.Add(new[] { field.Key, HttpUtility.HtmlEncode(shown), "", "" });
            }
            return result;
        }

        /// <summary>
        /// A field's value as stored from what a form posts, by the field's type: a state (one of tblState), a custom field's
        /// date (2, as yyyy-MM-dd), checkbox (3, "yes"/"no"), choice (4, -1 none) or number (7, 8); false when it is none of those.
        /// </summary>
        private static bool FieldValue(string type, string posted, out object value)
        {
            double number;
            value = type == "4" && posted == "-1" ? null : EditAsset.CustomValue(posted, type);
            switch (type)
            {
                case "state":
                    return DB.ExecuteScalar("SELECT State FROM tblState WHERE State = @state", DB.NewDBParameter("@state", posted ?? "")) != null;
                case "2":
                    return value != null || string.IsNullOrEmpty(posted);
                case "7":
                case "8":
                    return string.IsNullOrEmpty(posted) || double.TryParse(posted.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                default:
                    return true;
            }
        }

        /// <summary>
        /// The asset list's editing mode (editcustomfield; data: JSON of data, field, type and assetid): the column of the list's
        /// head field (data-field) on the asset. ReturnValue: the type icon after a type change.
        /// </summary>
        private static JsReturnObject EditField(HttpRequest request)
        {
            var result = new JsReturnObject();
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(request.Form["data"] ?? "{}");
            string field, type, posted, assetId;
            data.TryGetValue("field", out field);
            data.TryGetValue("type", out type);
            data.TryGetValue("data", out posted);
            data.TryGetValue("assetid", out assetId);
            var assetColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Assettype", "Assettype" }, { "Domain", "Domain" }, { "IPAddress", "IPAddress" }, { "Mac", "mac" }, { "Description", "Description" }, { "FQDN", "fqdn" },
                { "Scanserver", "Scanserver" }
            };
            var customColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Model", "Model" }, { "Manufacturer", "Manufacturer" }, { "State", "State" }, { "PurchaseDate", "PurchaseDate" }, { "WarrantyDate", "Warrantydate" },
                { "DNSName", "DnsName" }, { "LastPatched", "LastPatched" }, { "LastFullBackup", "LastFullbackup" }, { "LastFullimage", "LastFullimage" },
                { "Location", "Location" }, { "Building", "Building" }, { "Department", "Department" }, { "Branchoffice", "Branchoffice" }, { "BarCode", "BarCode" },
                { "Contact", "Contact" }, { "Serialnumber", "Serialnumber" }, { "OrderNumber", "OrderNumber" }, { "PreventCleanup", "PreventCleanup" }
            };
            for (int i = 1; i <= 20; i++)
            {
                customColumns.Add("Custom" + i, "Custom" + i);
            }
            object value = string.IsNullOrEmpty(posted) ? null : posted.Trim();
            bool valid = true;
            if (field == "PreventCleanup")
            {
                value = posted == "on";
            }
            else if (type == "mac" && value != null)
            {
                value = posted.ToUpperInvariant();
            }
            else if (type == "2" && !(field ?? "").StartsWith("Custom", StringComparison.Ordinal))
            {
                value = ParseDate(posted);
                valid = value != null || string.IsNullOrEmpty(posted);
            }
            else if ((field ?? "").StartsWith("Custom", StringComparison.Ordinal))
            {
                valid = FieldValue(type, type == "3" && posted != "on" ? null : posted, out value);
            }
            string column;
            bool custom = customColumns.TryGetValue(field ?? "", out column);
            if (!valid || (!custom && !assetColumns.TryGetValue(field ?? "", out column)))
            {
                result.Error = true;
                result.Emsg = Tr.Do(valid ? "This field can not be edited." : "Invalid value.");
                return result;
            }
            DB.ExecuteNonQuery("UPDATE " + (custom ? "tblAssetCustom" : "tblAssets") + " SET " + column + " = @value, Lastchanged = GETDATE() WHERE AssetID = @assetid",
                DB.NewDBParameter("@value", value), DB.NewDBParameter("@assetid", assetId));
            if (type == "assettype")
            {
                result.ReturnValue = DB.ExecuteScalar("SELECT AssetTypeIcon10 FROM tsysAssetTypes WHERE AssetType = @type", DB.NewDBParameter("@type", value));
            }
            return result;
        }

        /// <summary>
        /// A switch port's name (editportname; ports: JSON of interface index and name), kept in tblSNMPInfo where the SNMP scan
        /// keeps it across rescans. AddedRows[0][0]: the name.
        /// </summary>
        private static JsReturnObject EditPortName(HttpRequest request)
        {
            var result = new JsReturnObject();
            foreach (KeyValuePair<string, string> port in JsonConvert.DeserializeObject<Dictionary<string, string>>(request.Form["ports"] ?? "{}"))
            {
                DB.ExecuteNonQuery("UPDATE tblSNMPInfo SET PortName = @name WHERE Assetid = @assetid AND IfIndex = @ifindex",
                    DB.NewDBParameter("@name", port.Value), DB.NewDBParameter("@assetid", request["assetid"]), DB.NewDBParameter("@ifindex", port.Key));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(port.Value) });
            }
            return result;
        }

        /// <summary>
        /// Saves a location map: Map.aspx (savemap, also the location itself: a new one for an id below 1, an asset of type 66
        /// named location with description and the picture uploaded under that id) and the location tab (savemap2). The pins are
        /// relations of type 63 from the location: relationsadd adds them ("pin|asset" joined by ";", the pin a number below 0 until
        /// saved; an asset has one location), delete removes them (JSON list of pins) and Relations places them (JSON of pin and
        /// "x;y"). AddedRows[0][0]: the location's id.
        /// </summary>
        private static JsReturnObject SaveMap(HttpRequest request, bool location)
        {
            var result = new JsReturnObject();
            int locationId;
            int.TryParse(request["assetid"], out locationId);
            if (location)
            {
                if (string.IsNullOrWhiteSpace(request.Form["location"]))
                {
                    result.Error = true;
                    result.Emsg = Tr.Do("No location name entered.");
                    return result;
                }
                IDbDataParameter[] details = { DB.NewDBParameter("@assetid", locationId), DB.NewDBParameter("@name", request.Form["location"].Trim()),
                    DB.NewDBParameter("@description", request.Form["description"] ?? ""), DB.NewDBParameter("@unique", Guid.NewGuid().ToString()) };
                if (DB.ExecuteNonQuery("UPDATE tblAssets SET AssetName = @name, Description = @description, Lastchanged = GETDATE() WHERE AssetID = @assetid AND Assettype = 66", details) < 1)
                {
                    locationId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Description, Firstseen, Lastseen) VALUES (@unique, @name, 66, @description, GETDATE(), GETDATE());
INSERT INTO tblAssetCustom (AssetID, State) VALUES (SCOPE_IDENTITY(), 1);
SELECT CAST(SCOPE_IDENTITY() AS int)", details), CultureInfo.InvariantCulture);
                }
                EditAsset.SavePicture(request["assetid"], false, locationId);
            }
            List<string> deleted = JsonConvert.DeserializeObject<List<string>>(request.Form["delete"] ?? "[]");
            var pins = new Dictionary<string, object>();
            foreach (string[] pin in (request.Form["relationsadd"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('|')))
            {
                int assetId;
                if (pin.Length == 2 && int.TryParse(pin[1], out assetId) && !deleted.Contains(pin[0]) && assetId != locationId)
                {
                    IDbDataParameter[] relation = { DB.NewDBParameter("@location", locationId), DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@type", LocationRelationType) };
                    pins[pin[0]] = DB.ExecuteScalar(@"DELETE FROM tblAssetRelations WHERE ChildAssetID = @assetid AND Type = @type;
INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type) VALUES (@location, @assetid, @type);
SELECT CAST(SCOPE_IDENTITY() AS int)", relation);
                }
            }
            foreach (string pin in deleted)
            {
                DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ID = @id AND ParentAssetID = @location AND Type = @type",
                    DB.NewDBParameter("@id", pin), DB.NewDBParameter("@location", locationId), DB.NewDBParameter("@type", LocationRelationType));
            }
            foreach (KeyValuePair<string, string> place in JsonConvert.DeserializeObject<Dictionary<string, string>>(request.Form["Relations"] ?? "{}"))
            {
                object id;
                string[] position = (place.Value ?? "").Split(';');
                int x, y;
                if (position.Length == 2 && int.TryParse(position[0], out x) && int.TryParse(position[1], out y))
                {
                    DB.ExecuteNonQuery("UPDATE tblAssetRelations SET posX = @x, posY = @y WHERE ID = @id AND ParentAssetID = @location AND Type = @type",
                        DB.NewDBParameter("@x", x), DB.NewDBParameter("@y", y), DB.NewDBParameter("@id", pins.TryGetValue(place.Key, out id) ? id : place.Key),
                        DB.NewDBParameter("@location", locationId), DB.NewDBParameter("@type", LocationRelationType));
                }
            }
            result.AddedRows.Add(new[] { locationId.ToString(CultureInfo.InvariantCulture) });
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
