/*
 * Carries a license key and a cloud id. `OnPremId` is the constant 0, so every instance reports
 * the same on-prem id whatever its contents.
 */
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SystemConfigDto : ICloudDto
    {
        private string licensekey;

        /// <summary>
        ///     Constructor
        /// </summary>
        public SystemConfigDto()
            : base()
        {

        }

        /// <summary>
        ///     LicenseKey
        /// </summary>
        public string LicenseKey
        {
            // Stored exactly as assigned, with no format check. It starts null.
            get { return licensekey; }
            set { licensekey = value; }
        }

        /// <inheritdoc />
        public long? OnPremId => 0;

        /// <inheritdoc />
        public string CloudId { get; set; }
        
    }
}
