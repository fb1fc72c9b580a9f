/*
 * Carries a group record with its name and two flags, and maps AssetGroupId to OnPremId for
 * ICloudDto.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetGroupDto : ICloudDto
    {
        private int assetGroupId;
        private string name;
        private bool builtin;
        /// <summary>
        /// Nullable bool with three states: true, false or unset (null), which callers must tell
        /// apart from false.
        /// </summary>
        private bool? dynamic;
        private string cloudId;

        public AssetGroupDto() { }

        public int AssetGroupId { get => assetGroupId; set => assetGroupId = value; }
        public string Name { get => name; set => name = value; }
        public bool Builtin { get => builtin; set => builtin = value; }
        public bool? Dynamic { get => dynamic; set => dynamic = value; }

        public long? OnPremId => AssetGroupId;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
