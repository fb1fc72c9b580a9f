namespace PrineMex.BL.AutoUpdater
{
    /// <summary>
    /// The components the update jobs update.
    /// </summary>
    internal static class ServerConfiguration
    {
        public static class AsServer
        {
            /// <summary>The scanning service.</summary>
            public const string AsServerService = "PrineMex";
        }
    }
}
