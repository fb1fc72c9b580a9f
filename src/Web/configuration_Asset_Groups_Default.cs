using System;
using System.Data;
using LS;

/// <summary>
/// Code-behind of the asset groups page: the built-in groups, the static groups users made,
/// the dynamic groups (tblAssetGroups), the asset types and the scanning server the IP
/// location import runs on (request "servername"; the first server when none).
/// </summary>
public class configuration_Asset_Groups_Default : NoViewStatePage
{
    public DataTable Assetstandardgroups;
    public DataTable Assetgroups;
    public DataTable AssetgroupsDynamic;
    public DataTable Assettypes;
    public string servername;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ModConfigAssetgroups);
        // The static groups with the number of their assets (tblAssetGroupLink), as the page lists them.
        const string groups = "SELECT AssetGroupID, AssetGroup, (SELECT COUNT(1) FROM tblAssetGroupLink WHERE tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID) AS NumberOfAssets FROM tblAssetGroups";
        Assetstandardgroups = DB.ExecuteDataset(groups + " WHERE Builtin = 1 ORDER BY AssetGroup");
        Assetgroups = DB.ExecuteDataset(groups + " WHERE Builtin = 0 AND (Dynamic = 0 OR Dynamic IS NULL) ORDER BY AssetGroup");
        AssetgroupsDynamic = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Dynamic = 1 ORDER BY AssetGroup");
        Assettypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename");
        servername = Request["servername"];
        if (string.IsNullOrEmpty(servername))
        {
            object first = DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername");
            servername = first == null ? "" : first.ToString();
        }
    }
}
