using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;

namespace LS.WS
{
    /// <summary>
    /// The asset edit form (query values assetid, and new=1 for a new asset): the lists it
    /// offers (asset states, types, scanning servers, asset groups, the manufacturers and models
    /// already in use) and the asset's own groups.
    /// </summary>
    public static class EditAsset
    {
        public static void Load(object sender, EventArgs e, ref DataTable groups, ref DataTable statelist, ref DataTable allGroups, ref DataTable assetTypes,
            ref DataTable scanservers, ref int asid, ref List<string> manufacturers, ref List<string> models)
        {
            HttpRequest request = HttpContext.Current.Request;
            if (request["new"] != "1")
            {
                asid = int.Parse(request["assetid"]);
                groups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID AS assetgroupid, tblAssetGroups.AssetGroup AS assetgroup
FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tblAssetGroupLink.AssetGroupID
WHERE tblAssetGroupLink.AssetID = @assetId AND tblAssetGroups.Dynamic = 0 ORDER BY tblAssetGroups.AssetGroup", DB.NewDBParameter("@assetId", asid));
            }
            statelist = DB.ExecuteDataset("SELECT State AS state, Statename AS statename FROM tblState ORDER BY Statename");
            allGroups = DB.ExecuteDataset("SELECT AssetGroupID AS assetgroupid, AssetGroup AS assetgroup FROM tblAssetGroups WHERE Dynamic = 0 ORDER BY AssetGroup");
            assetTypes = DB.ExecuteDataset("SELECT AssetType AS assettype, AssetTypename AS assettypename FROM tsysAssetTypes ORDER BY AssetTypename");
            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            manufacturers = DB.ExecuteDataset("SELECT DISTINCT Manufacturer FROM tblAssetCustom WHERE Manufacturer IS NOT NULL AND Manufacturer <> '' ORDER BY Manufacturer")
                .Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToList();
            models = DB.ExecuteDataset("SELECT DISTINCT Model FROM tblAssetCustom WHERE Model IS NOT NULL AND Model <> '' ORDER BY Model")
                .Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToList();
        }

        /// <summary>
        /// A stored date in the user's date format, HTML-encoded for a form field; empty when the
        /// value is empty or no date.
        /// </summary>
        public static string FormatDateTime(string value)
        {
            DateTime date;
            if (string.IsNullOrWhiteSpace(value) || !DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return "";
            }
            return HttpUtility.HtmlEncode(date.ToString(User.Current().DateFormat));
        }
    }
}
