namespace PrineMex.BL.Citrix
{
    /// <summary>
    /// Keys of the assets the scanning agents report.
    /// </summary>
    internal static class LSClientXData
    {
        /// <summary>The prefix of the AssetUnique of an asset known by its MAC address: none, the AssetUnique is the MAC itself.</summary>
        public const string Mac_ = "";
    }
}
