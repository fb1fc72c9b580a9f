namespace LS.Enums
{
    /// <summary>
    /// How the installation was set up (TscanConfig.installationMode, the scanning service's
    /// InstallationMode).
    /// </summary>
    public enum SiteMode
    {
        None = 0,
        Setup,
        Package,
        Cloud,
        LanscanOnly
    }
}
