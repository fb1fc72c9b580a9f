namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Outcome of connecting to a Citrix XenServer pool.
    /// </summary>
    public enum CitrixConnectionResult
    {
        Unknown,
        Success,
        FailedAuthentication,
        FailedNoBody,
        NoCpuVirtualization,
        IsSlave,
        Error
    }
}
