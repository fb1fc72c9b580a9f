namespace LS.Authentication
{
    /// <summary>
    /// A site of the cloud platform an installation can be linked to.
    /// </summary>
    public class CloudSite
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
