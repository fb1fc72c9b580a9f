namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Where the asset configuration tables live.
    /// </summary>
    public static class ConfigClass
    {
        public static string GetAssetConfigSchema()
        {
            return "dbo";
        }
    }
}
