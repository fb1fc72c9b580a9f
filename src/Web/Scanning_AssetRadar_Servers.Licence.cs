using LS.Controllers;
using LS.Enums;

/// <summary>
/// The rest of ~/Scanning/AssetRadar/Servers.aspx: the licence its markup checks before it
/// offers the Asset Radar actions.
/// </summary>
public partial class Scanning_AssetRadar_Servers
{
    public License Licence = (License)CacheController.GetFromCache(CacheItem.License);
}
