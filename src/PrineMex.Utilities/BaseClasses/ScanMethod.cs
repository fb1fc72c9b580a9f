namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// How a scan of an asset was started; stored as a number in the scan history.
    /// </summary>
    public enum ScanMethod
    {
        Local,
        IP,
        IpScan,
        IpScanScheduled,
        IpScanRescan,
        ActiveDirectory,
        ActiveStandalone,
        ADSI,
        Ldap,
        Scheduled,
        ScheduleEvent,
        EventTrigger,
        LsTrigger,
        LsPush,
        LsAgentPush,
        LsFallBack,
        Workgroup,
        ScanGroup,
        Admin,
        Rescan,
        ByRescan,
        ByIPRescan,
        ByThreeBR,
        Connect,
        Application,
        Deployment,
        Discovery,
        DomainAndMac,
        Macscanner,
        Winscanner,
        Radar,
        AssetRadar,
        AssetRadarScanMethod,
        Passive,
        PassiveMonitoring,
        PhysicalAccessScan,
        ShareOnly,
        OnlyEventLog,
        Wol,
        SCCM,
        ChromeOs,
        PERFORMANCECOUNTER,
        activescan,
        Passive_AirWatch
    }
}
