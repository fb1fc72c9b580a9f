namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Asset type codes, as stored in the assettype column of an asset (tsysAssetTypes).
    /// </summary>
    public enum AssetTypes
    {
        Windows = -1,
        UnknownNetworkDevice = 1,
    }
}
