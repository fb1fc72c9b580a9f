namespace LS.DAL
{
    /// <summary>
    /// The further MAC addresses of assets (tblAssetMacAddress).
    /// </summary>
    public class AssetMacAddressRepository
    {
    }
}
