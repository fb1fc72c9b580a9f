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
        Assetstandardgroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Builtin = 1 ORDER BY AssetGroup");
        Assetgroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE Builtin = 0 AND (Dynamic = 0 OR Dynamic IS NULL) ORDER BY AssetGroup");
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
