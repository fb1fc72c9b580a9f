namespace LS.Authentication
{
    /// <summary>
    /// The lowest scanning server version the cloud platform accepts.
    /// </summary>
    public class PlatformVersion
    {
        public string Version { get; set; }
    }
}
