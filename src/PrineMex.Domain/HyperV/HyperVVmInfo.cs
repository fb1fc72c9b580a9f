using System.Collections.Generic;

namespace PrineMex.Domain.HyperV
{
    /// <summary>
    /// A virtual machine found on a Hyper-V host (Msvm_ComputerSystem), with its MAC addresses and
    /// memory as the host reports them.
    /// </summary>
    public class HyperVVmInfo
    {
        public string Name { get; set; }

        /// <summary>The VM's id on the host (Msvm_ComputerSystem.Name).</summary>
        public string SystemName { get; set; }

        public int Healthstate { get; set; }

        public int Enabledstate { get; set; }

        public List<string> MacAddresses { get; set; } = new List<string>();

        /// <summary>The memory in MB, as text.</summary>
        public string TotalMemory { get; set; }
    }
}
