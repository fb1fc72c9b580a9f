namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions
{
    /// <summary>
    /// Ids of what the exclusion handlers open a context for, for the context factory's log.
    /// </summary>
    public enum RTContextToken
    {
        AssetTypeExclusion = 1,
        AssetTypeUpdateExclusion = 2,
        AssetTypeDeleteExclusion = 3,
        DeleteException = 4
    }
}
