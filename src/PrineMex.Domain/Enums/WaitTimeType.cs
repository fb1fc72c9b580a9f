namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The kinds of scan whose last run is kept per asset (the code of a last-scan row).
    /// </summary>
    public enum WaitTimeType
    {
        Unknown = 0,
        Hypervscan = 1,
        HyperVLog = 2,
        HyperVLogs = 3,
        Exchange = 4,
        WindowsClusterLogsScan = 5
    }
}
