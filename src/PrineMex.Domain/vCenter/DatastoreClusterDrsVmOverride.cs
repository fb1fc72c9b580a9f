using System.Collections.Generic;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by DatastoreClusterDrsVmOverrideMap.
    /// </summary>
    public class DatastoreClusterDrsVmOverride
    {
        public int Id { get; set; }

        public int DatastoreClusterId { get; set; }

        public bool? Enabled { get; set; }

        public string Behaviour { get; set; }

        public bool? IntraVmAffinity { get; set; }

        public string IntraVmAntiAffinity { get; set; }

        public virtual ICollection<VirtualMachine> VirtualMachines { get; set; } = new List<VirtualMachine>();
    }
}
