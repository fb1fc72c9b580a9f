using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LS;
using LS.Controllers;
using LS.Controllers.ChromeOs;
using LS.DAL;
using LS.Enums;

/// <summary>
/// Code-behind of ~/Asset/ChromeOs/ConfigObjectView.aspx: one Chrome OS record of an asset
/// (assetid), one row per property that has a value: the device, or its TPM for subdet
/// "chromeostpm".
/// </summary>
public class Asset_ChromeOs_ConfigDataTableRowView : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
    public License Licence;
    public object Data;
    public IEnumerable<PropertyInfo> Properties = new PropertyInfo[0];

    /// <summary>
    /// Lower-case names of the properties that are not listed: keys and the user the annotated
    /// user links to.
    /// </summary>
    public List<string> ExcludedColumns = new List<string> { "id", "assetid", "chromeosid", "username", "userdomain", "displayname" };

    /// <summary>
    /// Lower-case names of the properties shown as memory sizes (values in bytes).
    /// </summary>
    public List<string> MemoryColumns = new List<string> { "systemramtotal" };

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (License)CacheController.GetFromCache(CacheItem.License);

        int assetId = int.Parse(Request["assetid"]);
        var chromeOsController = new ChromeOsController(new ChromeOsRepository());
        if (Strings.LCase(Request["subdet"]) == "chromeostpm")
        {
            Data = chromeOsController.GetTpmByAssetId(assetId);
        }
        else
        {
            Data = chromeOsController.GetChromeOsByAssetId(assetId);
        }
        if (Data != null)
        {
            Properties = Data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(x => x.Name).ToList();
        }
    }
}
