using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPoolMap.
    /// </summary>
    public class CitrixPool
    {
        public int PoolId { get; set; }

        public int AssetId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int? CpuCount { get; set; }

        public int? SocketCount { get; set; }

        public string CpuVendor { get; set; }

        public int? DefaultStorageId { get; set; }

        public int? CrashDumpStorageId { get; set; }

        public bool? LivePatching { get; set; }

        public bool? PolicyNoVendorDevice { get; set; }

        public bool? RedoLog { get; set; }

        public int? SuspendImageStorageId { get; set; }

        public string Tags { get; set; }

        public string VSwitchController { get; set; }

        public bool? HighAvailability { get; set; }

        public bool? HighAvailabilityAllowOvercommit { get; set; }

        public bool? HighAvailabilityOvercommitted { get; set; }

        public long? HighAvailabilityHostFailuresToTolerate { get; set; }

        public long? HighAvailabilityPlanExistsFor { get; set; }

        public string HighAvailabilityClusterStack { get; set; }

        public bool? WorkloadBalancing { get; set; }

        public string WorkloadBalancingUrl { get; set; }

        public string WorkloadBalancingUsername { get; set; }

        public bool? WorkloadBalancingVerifyCert { get; set; }

        public string MasterHostUuid { get; set; }

        public string CrashDumpStorageRef { get; set; }

        public string SuspendImageStorageRef { get; set; }

        public string DefaultStorageRef { get; set; }

        public Asset Asset { get; set; }

        public virtual ICollection<CitrixHost> Hosts { get; set; } = new List<CitrixHost>();

        public virtual List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; } = new List<CitrixPhysicalInterface>();

        public virtual List<CitrixVirtualInterface> VirtualInterfaces { get; set; } = new List<CitrixVirtualInterface>();

        public virtual ICollection<CitrixNetwork> Networks { get; set; } = new List<CitrixNetwork>();

        public virtual ICollection<CitrixPoolOtherConfiguration> OtherConfigurations { get; set; } = new List<CitrixPoolOtherConfiguration>();

        public virtual ICollection<CitrixPoolRestriction> Restrictions { get; set; } = new List<CitrixPoolRestriction>();

        public virtual ICollection<CitrixPoolPatch> Patches { get; set; } = new List<CitrixPoolPatch>();

        public virtual ICollection<CitrixUser> Users { get; set; } = new List<CitrixUser>();

        public virtual ICollection<CitrixTemplate> Templates { get; set; } = new List<CitrixTemplate>();

        /// <summary>
        /// The vApps of the pool as read during a scan (not stored with the pool).
        /// </summary>
        [NotMapped]
        public List<CitrixAppliance> Appliances { get; set; } = new List<CitrixAppliance>();

        /// <summary>
        /// The pool's hosts with a physical interface of this MAC address (compared without case).
        /// </summary>
        public IEnumerable<CitrixHost> GetHostsByMac(string macAddress)
        {
            return System.Linq.Enumerable.Where(Hosts, h => h.PhysicalInterfaces != null
                && System.Linq.Enumerable.Any(h.PhysicalInterfaces, pi => string.Equals(pi.Mac, macAddress, System.StringComparison.OrdinalIgnoreCase)));
        }
    }
}
