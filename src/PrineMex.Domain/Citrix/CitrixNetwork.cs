using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixNetworkMap.
    /// </summary>
    public class CitrixNetwork
    {
        public int NetworkId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Bridge { get; set; }

        public long? Mtu { get; set; }

        public string Tags { get; set; }

        public virtual ICollection<CitrixPhysicalInterface> PhysicalInterfaces { get; set; } = new List<CitrixPhysicalInterface>();

        public virtual ICollection<CitrixVirtualInterface> VirtualInterfaces { get; set; } = new List<CitrixVirtualInterface>();

        public virtual CitrixPool Pool { get; set; }
    }
}
