namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// Which servers take an update package (AutoUpdate.Severity): fetcher servers take the
    /// packages for all, the other servers the plain updates.
    /// </summary>
    public static class Severity
    {
        public const int All = 0;

        public const int Update = 1;
    }
}
