namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The part of the product a remote configuration is for.
    /// </summary>
    public enum ConfigurationCategory
    {
        Cloud = 0,
        Agent = 1
    }
}
