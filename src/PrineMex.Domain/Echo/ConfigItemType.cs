namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// The kind of one item in an agent's configuration.
    /// </summary>
    public enum ConfigItemType
    {
        Settings,
        File,
        Registry,
        Serial,
        Agent,
        AssetService
    }
}
