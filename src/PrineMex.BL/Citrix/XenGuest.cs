namespace PrineMex.BL.Citrix
{
    /// <summary>
    /// Keys of the assets the Citrix (XenServer database) scan makes.
    /// </summary>
    internal static class XenGuest
    {
        /// <summary>The suffix of the AssetUnique of a Citrix asset known by its IP address alone.</summary>
        public const string ASSET_UNIQUE_XDB = "\\XDB";
    }
}
