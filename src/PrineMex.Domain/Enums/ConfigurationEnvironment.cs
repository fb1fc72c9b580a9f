namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The environment a remote configuration belongs to.
    /// </summary>
    public enum ConfigurationEnvironment
    {
        Unknown = 0,
        Development = 1,
        Integration = 2,
        Staging = 3,
        Release = 4,
        Production = 5,
        Prod = Production,
        Debug = 6
    }
}
