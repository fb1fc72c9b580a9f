namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    /// <summary>
    /// Ids of what the scheduled-target handlers open a context for, for the context factory's
    /// log.
    /// </summary>
    public enum SchedulerProviderDbContextEnum
    {
        LecMessageHandler = 1,
        AirWatchScanningTargetMessageHandler = 2,
        AirWatchScanningTargetSchedule = 3,
        AwsRegionScanningTargetMessageHandler = 4,
        AssetGroupScanningTargetMessageHandler = 5
    }
}
