namespace LS.Utility
{
    /// <summary>
    /// Names the console shows for the products it works with, and the link protocols an asset
    /// action may open besides "://" URLs.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The cloud platform the installation syncs to (the scanning service's name for it).
        /// </summary>
        public static readonly string CloudPlatform = @"LEC";

        public static readonly string AssetRecognition = "Asset Recognition";

        public static readonly string[] UrlProtocols = { "mailto:", "tel:", "callto:", "sip:", "file:", "ssh:", "rdp:", "vnc:", "telnet:" };
    }
}
