namespace PrineMex.Domain
{
    /// <summary>
    /// Database schemas of the cloud inventory tables.
    /// </summary>
    public static class Schema
    {
        public const string Azure = "Azure";
    }
}
