namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Asset type codes, as stored in the assettype column of an asset (tsysAssetTypes).
    /// </summary>
    public enum AssetTypes
    {
        Windows = -1,
        UnknownNetworkDevice = 1,
        Unknown = 0,
        Server = 2,
        Computer = 4,
        Laptop = 5,
        Mobile = 6,
        Printer = 8,
        Router = 9,
        Switch = 10,
        SAN = 12,
        Camera = 13,
        VirtualMachine = 14,
        VMwareVM = 16,
    }
}
