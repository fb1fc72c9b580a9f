namespace LS.Enums
{
    /// <summary>
    /// Asset types (tblAssets.Assettype, tsysAssetTypes.AssetType) that the pages treat apart.
    /// Windows, Unknown, Computer, Printer, Mac (the scanning service's own numbers), CitrixServer
    /// (a XenServer pool, scanned through its master host) and Location are the numbers the code
    /// itself uses; the
    /// others are numbered here and must match the asset types the database is filled with.
    /// </summary>
    public enum AssetType
    {
        Windows = -1,
        Unknown = 0,
        Computer = 4,
        Printer = 8,
        Mac = 105,
        Linux = 11,
        CitrixServer = 71,
        Location = 66,
        CiscoSwitch = 201,
        VMwareVCenter = 202,
        VoIPGateway = 203,
        PhoneSystem = 207,
        ExchangeMailbox = 208
    }
}
