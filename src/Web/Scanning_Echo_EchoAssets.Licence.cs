using LS.Controllers;
using LS.Enums;

/// <summary>
/// The rest of Scanning_Echo_EchoAssets for ~/Assets/Echo/EchoAssets.aspx, which inherits it too:
/// the licence its markup checks before it lists the LsAgent assets (as in the copy of
/// the class Scanning_Echo_EchoAssets.PermissionCheck.cs, which the build leaves out).
/// </summary>
public partial class Scanning_Echo_EchoAssets
{
    public License License = (License)CacheController.GetFromCache(CacheItem.License);
}
