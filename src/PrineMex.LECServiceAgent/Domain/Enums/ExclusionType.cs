namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// The kind of exclusion a generic exclusion message carries.
    /// </summary>
    public enum ExclusionType
    {
        AssetType = 0,
        Ip = 1,
        WindowsComputer = 2,
        WindowsEvent = 3,
        WorkgroupOrDomain = 4
    }
}
