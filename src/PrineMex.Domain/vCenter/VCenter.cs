using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VcenterMap.
    /// </summary>
    public class VCenter
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual VmwareProductInfo ProductInfo { get; set; }

        public virtual ICollection<DataCenter> Datacenters { get; set; } = new List<DataCenter>();
    }
}
