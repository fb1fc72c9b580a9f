namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// Which assets a warranty scan request covers.
    /// </summary>
    public enum ScanMode
    {
        Single = 0,
        Failed = 1,
        All = 2
    }
}
