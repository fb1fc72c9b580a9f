namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// What a packet sent to Kinesis holds; journal records are the default.
    /// </summary>
    public enum AwsPacketType
    {
        AssetJournal = 0,
        ScanningQueueStatus = 1,
        InstallationData = 2,
        UserDefinedReportData = 3
    }
}
