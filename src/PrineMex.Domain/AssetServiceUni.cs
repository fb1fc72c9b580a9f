using System.Collections.Generic;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetServiceUniMap.
    /// </summary>
    public class AssetServiceUni
    {
        public int ServiceUniqueId { get; set; }

        public string Caption { get; set; }

        public string Name { get; set; }

        public string PathName { get; set; }

        public string StartName { get; set; }

        public string Hash { get; set; }

        public virtual ICollection<AssetService> AssetServices { get; set; } = new List<AssetService>();
    }
}
