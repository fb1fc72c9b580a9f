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
        EntityFrameworkPlus = 7
    }
}
