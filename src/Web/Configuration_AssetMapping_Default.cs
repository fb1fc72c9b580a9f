using System;
using System.Collections.Generic;
using System.Data;
using LS;

/// <summary>
/// Code-behind of the asset type mapping page: the asset types (tsysAssetTypes) and the ones
/// the scanning service assigns itself, which cannot be changed or removed.
/// </summary>
public class Configuration_AssetMapping_Default : NoViewStatePage
{
    public DataTable TsysAssetTypes;

    /// <summary>
    /// The scanning service's own asset types (its AssetTypes: Windows, unknown, server,
    /// computer, laptop, mobile, printer, router, switch, SAN, camera and virtual machines).
    /// </summary>
    public List<int> Lockeditems = new List<int> { -1, 0, 1, 2, 4, 5, 6, 8, 9, 10, 12, 13, 14, 16 };

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        TsysAssetTypes = DB.ExecuteDataset("SELECT * FROM tsysAssetTypes ORDER BY AssetTypename");
    }
}
