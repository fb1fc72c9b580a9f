namespace LS.Enums
{
    /// <summary>
    /// The kinds of scanning exclusion the add and edit forms of the scanning methods offer (the
    /// "ExclusionType" and "type" request values).
    /// </summary>
    public enum ExclusionType
    {
        Windows = 1,
        DomainOrWorkgroup = 2,
        AssetType = 3,
        IpRange = 4,
        WindowsEvent = 5
    }
}
