using System;
using System.Data;
using System.Globalization;
using System.Web;
using LS.Controllers;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The small AJAX calls every page makes (GlobalActions.aspx?action=...): closing the new
    /// feature and explanation blocks, the licence warning and notifications, building an asset or
    /// user action's command line, a user's picture URL, and logging script errors. The
    /// shortcut and browser dialogs are the page's own markup.
    /// </summary>
    public static class GlobalActions
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            User user = User.Current();
            int id;
            switch ((request["action"] ?? "").ToLowerInvariant())
            {
                case "closefeatureinfo":
                    if (int.TryParse(request["featureid"], out id) && !user.DismissedFeatures.Contains(id))
                    {
                        user.DismissedFeatures.Add(id);
                    }
                    break;
                case "closeinfoblock":
                    if (int.TryParse(request["infoblockid"], out id) && !user.ClosedInfoBlocks.Contains(id))
                    {
                        user.ClosedInfoBlocks.Add(id);
                    }
                    break;
                case "hidelicensewarning":
                    context.Session["hidelicensewarning"] = true;
                    break;
                case "browserdeprecationshown":
                    context.Session["browserdeprecationshown"] = true;
                    break;
                case "deletenotification":
                    if (int.TryParse(request["id"], out id))
                    {
                        NotificationController.DeleteNotificationForUser(id, user.UserId);
                    }
                    break;
                case "getaction":
                    context.Response.Write(GetAction(request).GetJson());
                    break;
                case "getthumbnail":
                    int type;
                    int size;
                    int.TryParse(request["type"], out type);
                    if (!int.TryParse(request["size"], out size))
                    {
                        size = 75;
                    }
                    string username = (request["username"] ?? "").Trim();
                    string userdomain = (request["userdomain"] ?? "").Trim();
                    int slash = username.IndexOf('\\');
                    if (slash >= 0)
                    {
                        userdomain = username.Substring(0, slash);
                        username = username.Substring(slash + 1);
                    }
                    int version;
                    int.TryParse(HelpdeskActions.GetUserImageVersion(request["id"] ?? "", userdomain, username).Replace("&v=", ""), out version);
                    context.Response.Write(General.GetThumbnail(type, size, version, userdomain, username, request["assetid"] ?? ""));
                    break;
                case "jserror":
                    ErrorLogging.Info("Script error (" + user.UserDomain + "\\" + user.UserName + "): " + request["error"]);
                    break;
            }
        }

        /// <summary>
        /// The command line of an asset action (methodid 1, Tsysactions) or a user action
        /// (Tsysuseractions) with the asset's or user's values filled in, as Emsg.
        /// </summary>
        private static JsReturnObject GetAction(HttpRequest request)
        {
            var result = new JsReturnObject();
            int actionId;
            if (!int.TryParse(request["actionid"], out actionId))
            {
                result.Error = true;
                result.Emsg = Tr.Do("Unknown action");
                return result;
            }
            bool assetAction = request["methodid"] == "1";
            object action = DB.ExecuteScalar(assetAction ? "SELECT Action FROM Tsysactions WHERE ActionID = @id" : "SELECT Action FROM Tsysuseractions WHERE ActionID = @id", DB.NewDBParameter("@id", actionId));
            if (action == null || action == DBNull.Value)
            {
                result.Error = true;
                result.Emsg = Tr.Do("Unknown action");
                return result;
            }
            object actionPath = DB.ExecuteScalar("SELECT TOP 1 actionpath FROM tsysconfig");
            string path = actionPath == null || actionPath == DBNull.Value ? "" : actionPath.ToString();
            if (assetAction)
            {
                DataTable asset = DB.ExecuteDataset(@"SELECT tblAssets.AssetName, tblAssets.Domain, tblAssets.Username, tblAssets.Userdomain, tblAssetCustom.Serialnumber, tblAssets.IPAddress, tblAssets.fqdn
FROM tblAssets LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.AssetID = @assetId", DB.NewDBParameter("@assetId", request["assetid"]));
                if (asset.Rows.Count == 0)
                {
                    result.Error = true;
                    result.Emsg = Tr.Do("Asset not found");
                    return result;
                }
                DataRow row = asset.Rows[0];
                result.Emsg = General.Getaction(action.ToString(), Text(row["AssetName"]), Text(row["Domain"]), Text(row["Username"]), Text(row["Userdomain"]), Text(row["Serialnumber"]), Text(row["IPAddress"]), Text(row["fqdn"]), path);
            }
            else
            {
                result.Emsg = General.Getaction(action.ToString(), "", "", request["username"] ?? "", request["userdomain"] ?? "", "", "", "", path);
            }
            return result;
        }

        private static string Text(object value)
        {
            return value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
