namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// How much of an entity graph a repository query loads.
    /// </summary>
    public enum FetchType
    {
        None = 0,
        Shallow = 1,
        Deep = 2,
        LazyLoad = 3,
        IncludeAll = 4,
        OnlyIdentity = 5,
        EntityFramework = 6,
        EntityFrameworkPlus = 7,

        // The names other repositories' callers use for the same loads.
        /// <summary>AirWatch: the optimized includes.</summary>
        Default = EntityFrameworkPlus,
        /// <summary>Azure resource groups: their child collections.</summary>
        DEFAULT = IncludeAll,
        /// <summary>Azure resource groups: child collections with their service dependencies.</summary>
        DEFAULT_MAX_DEPTH = OnlyIdentity,
        /// <summary>ChromeOS devices: the rows alone.</summary>
        Basic = LazyLoad
    }
}
