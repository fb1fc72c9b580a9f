namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// Health of a scanning server as reported to the cloud platform.
    /// </summary>
    public enum ScanServerStatus
    {
        Healthy = 0,
        Degraded = 1,
        Inactive = 2,
        Offline = 3
    }
}
