using System.Collections.Generic;
using PrineMex.Domain.Oid;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetGroupMap.
    /// </summary>
    public class AssetGroup
    {
        public int AssetGroupId { get; set; }

        public string Name { get; set; }

        public bool Builtin { get; set; }

        public bool? Dynamic { get; set; }

        public virtual List<Asset> Assets { get; set; } = new List<Asset>();

        public virtual ICollection<AssetGroupFilter> AssetGroupFilters { get; set; } = new List<AssetGroupFilter>();
    }
}
