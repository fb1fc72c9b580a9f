namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by DatastoreClusterStorageDrsMap.
    /// </summary>
    public class DatastoreClusterStorageDrs
    {
        /// <summary>
        /// The id of the cluster whose row these settings share.
        /// </summary>
        public int Id { get; set; }

        public bool? Enabled { get; set; }

        public bool? IoLoadBalanceEnabled { get; set; }

        public bool? DefaultIntraVmAffinity { get; set; }

        public string DefaultVmBehaviour { get; set; }

        public int? LoadBalanceInterval { get; set; }

        public int? SpaceUtilizationThreshold { get; set; }

        public int? MinSpaceUtilizationDifference { get; set; }

        public int? IoLatencyThreshold { get; set; }

        public int? IoLoadImbalanceThreshold { get; set; }
    }
}
