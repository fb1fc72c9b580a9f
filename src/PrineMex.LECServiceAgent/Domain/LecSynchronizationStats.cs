using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain
{
    /// <summary>
    /// Counts of the journal records sent to the cloud platform, per table and action, kept in a
    /// statistics file per installation.
    /// </summary>
    public class LecSynchronizationStats
    {
        public DateTime CreatedOn { get; set; }

        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Records that belong to no table: acknowledgements of cloud commands.
        /// </summary>
        public long Acknowledgement { get; set; }

        public List<EntityInfo> EntityInfos { get; set; } = new List<EntityInfo>();

        public class EntityInfo
        {
            public string Name { get; set; }

            public long Insert { get; set; }

            public long Update { get; set; }

            public long Delete { get; set; }
        }
    }
}
