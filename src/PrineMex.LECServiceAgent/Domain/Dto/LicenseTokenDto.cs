/*
 * Holds site key, install key and token strings for exchange as an ICloudDto, with no logic beyond
 * property access.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class LicenseTokenDto : ICloudDto
    {
        private string siteKey;
        private string installKey;
        private string token;
        /// <summary>
        /// Static and fixed at 0, so OnPremId is 0 for every instance.
        /// </summary>
        private static readonly long onPremId = 0;
        private string cloudId;

        public LicenseTokenDto() { }

        public string SiteKey { get => siteKey; set => siteKey = value; }
        public string InstallKey { get => installKey; set => installKey = value; }
        public string Token { get => token; set => token = value; }

        public long? OnPremId => onPremId;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
