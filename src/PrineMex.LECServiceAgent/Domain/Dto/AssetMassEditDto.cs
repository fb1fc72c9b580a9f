/*
 * Describes one edit applied to many assets: SetFields holds values by key and AssetList names the
 * target assets.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    /// <summary>
    /// A struct, so items read from AssetList are copies; to change one, replace the list element
    /// rather than setting a property on the copy.
    /// </summary>
    public struct AssetInfo
    {
        private int assetId;
        private string cloudId;

        public int AssetId { get => assetId; set => assetId = value; }
        public string CloudId { get => cloudId; set => cloudId = value; }
    }

    public class AssetMassEditDto : ICloudDto
    {
        private Dictionary<string, object> setFields;
        private List<AssetInfo> assetList;
        private string cloudId;
        /// <summary>
        /// Static and fixed at 0, so every instance reports OnPremId 0 whatever it holds.
        /// </summary>
        private static readonly long onPremId = 0;

        public AssetMassEditDto() { }

        public Dictionary<string, object> SetFields { get => setFields; set => setFields = value; }
        public List<AssetInfo> AssetList { get => assetList; set => assetList = value; }
        public long? OnPremId => onPremId;
        public string CloudId { get => cloudId; set => cloudId = value; }
    }
}
