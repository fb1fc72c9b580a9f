using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>
    /// An ESXi host in the vCenter tree with its guests, networks and datastores.
    /// </summary>
    public class VCenterHost
    {
        public VCenterHost()
        {
            VirtualMachines = new List<VirtualMachine>();
            Networks = new List<VmwareNetwork>();
            Datastores = new List<Datastore>();
        }

        public int EsxiId { get; set; }
        public int AssetId { get; set; }
        public string Hostname { get; set; }
        public List<VirtualMachine> VirtualMachines { get; set; }
        public List<VmwareNetwork> Networks { get; set; }
        public List<Datastore> Datastores { get; set; }
    }
}
