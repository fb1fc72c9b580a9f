using System;
using System.Data;
using System.Globalization;
using System.Web;

namespace LS.WS
{
    /// <summary>
    /// The data of the asset list (Assets.aspx): the custom fields, asset states and types, the
    /// scan servers and the number of assets counted against the licence.
    /// </summary>
    public static class Assets
    {
        public static void Load(ref DataTable customTypesTable, ref DataTable states, ref bool showMassEditInfo, ref bool multipleScanservers,
            ref DataTable assettypes, ref DataTable scanservers, ref int licensedAssets, ref bool containsSccmScans)
        {
            // The 20 custom fields (Custom1 ... Custom20), in their order: the list has a column for each.
            customTypesTable = DB.ExecuteDataset("SELECT Customname, Type, Displayname, [Values] FROM Tsyscustomnames ORDER BY LEN(Customname), Customname");
            states = DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY Statename ASC");
            assettypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename ASC");
            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            multipleScanservers = scanservers.Rows.Count > 1;
            licensedAssets = Reportaspx.GetActiveAssetCount();
            object sccmTargets = DB.ExecuteScalar("SELECT COUNT(1) FROM tsysSccmScanningTarget");
            containsSccmScans = sccmTargets != null && sccmTargets != DBNull.Value && Convert.ToInt32(sccmTargets, CultureInfo.InvariantCulture) > 0;
            // The mass edit explanation is shown until the user ticks "Do not show this in the
            // future" (kept in the user's settings cookie).
            HttpCookie cookie = General.GetUserCookie();
            showMassEditInfo = cookie.Values["masseditinfo"] != "0";
        }
    }
}
