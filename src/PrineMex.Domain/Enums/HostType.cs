namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Where an asset lives (tblAssets.HostTypeId).
    /// </summary>
    public enum HostType
    {
        Unknown = 0,
        Scanned = 1,
        Virtual = 2,
        ComputerWorkstation = 3,
        MemberServer = 4,
        MobileDevice = 5,
        UserAsset = 6,
        Azure = 7,
        AzureVM = 8,
        AwsEc2 = 9,
        IntuneWindowsPC = 10,
        AirWatchAndroid = 11
    }
}
