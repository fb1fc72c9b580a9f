using System;
using LS;
using LS.Controllers;
using LS.Enums;

/// <summary>
/// Code-behind of ~/AssetExchange.aspx, the Exchange tab of an asset: the server data comes
/// from the asset master, the licence decides whether the details are shown.
/// </summary>
public class AssetExchange : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
    public License License;

    protected void Page_Load(object sender, EventArgs e)
    {
        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
