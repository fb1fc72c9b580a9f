namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// How the installation was made (TsysConfig.installationMode, stored as its number).
    /// </summary>
    public enum InstallationMode
    {
        None = 0,
        Setup,
        Package,
        Cloud,
        LanscanOnly
    }
}
