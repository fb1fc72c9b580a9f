namespace PrineMex.Domain.ActiveDirectory
{
    /// <summary>
    /// Entity mapped by AdDomainSiteMap.
    /// </summary>
    public class AdDomainSite
    {
        public int Id { get; set; }

        public int AdDomainId { get; set; }

        public string SiteName { get; set; }
    }
}
