/*
 * Carries one interface's id and its EnabledForAssetRadar flag, with the ICloudDto identifiers.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRadarInterfaceDto : ICloudDto
    {
        private int? id;
        private bool enabledForAssetRadar;
        private string cloudId;

        public AssetRadarInterfaceDto() { }

        public int? Id { get => id; set => id = value; }
        public bool EnabledForAssetRadar { get => enabledForAssetRadar; set => enabledForAssetRadar = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }

        /// <summary>
        /// Follows Id, so it is null while Id is null and 5 yields 5.
        /// </summary>
        public long? OnPremId => Id;
    }
}
