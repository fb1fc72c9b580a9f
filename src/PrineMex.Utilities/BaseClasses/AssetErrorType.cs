namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// The kinds of scan error stored per asset.
    /// </summary>
    public enum AssetErrorType
    {
        CredentialError = 0,
        ConnectionError = 1,
        VmwareError = 2,
        VMWARE_FAIL = 3,
        CitrixSystemNotSupported = 4,
        CannotCreateCitrixPoolInfo = 5,
        WindowsClusterLogsScan = 6,
        HyperVLogScan = 7,
        ExchangeScanningError = 8,
        DUPLICATE_SNMP_RESULTS = 9,
        ADD_OID_TO_CISCO_NETWORK_DEVICE = 10,
        UNIX_SSH = 11,
        NO_WIN_RPC = 12,
        MAC_SSH = 13,
        LINUX_SSH = 14,
        CREDENTIALS_FAILURE = 15,
        ASSET_CREDENTIALS = 16,
        AssetErrorLogin = 17,
        AssetErrorPowershell = 18,
        AssetErrorPowershellFailed = 19,
        // The codes the computer scan writes, named with their numbers.
        _0_Unknown = 0,
        _1_FailedToConnectWithWMI = 1,
        _2_RPC_Connection_Failed = 2,
        _3_IP_Unresolvable = 3,
        _4_NoPort135 = 4,
        _21_WMIError = 21
    }
}
