/*
 * Pairs a server name with an AssetRadarMode and a cloud id for exchange as an ICloudDto.
 */
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRadarDto : ICloudDto
    {
        private string serverName;
        private AssetRadarMode assetRadarMode;
        private string cloudId;
        /// <summary>
        /// No code assigns this readonly field, so OnPremId is null for every instance.
        /// </summary>
        private readonly long? onPremId;

        public AssetRadarDto() { }

        public string ServerName { get => serverName; set => serverName = value; }
        public AssetRadarMode AssetRadarMode { get => assetRadarMode; set => assetRadarMode = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }

        public long? OnPremId => onPremId;
    }
}
