using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// Entity mapped by SccmServerMap.
    /// </summary>
    public class SccmServer
    {
        public int Id { get; set; }

        public int? AssetId { get; set; }

        public DateTime? LastScanDate { get; set; }

        public string ServerName { get; set; }

        public string Domain { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<SccmSite> SccmSites { get; set; } = new List<SccmSite>();

        /// <summary>
        /// A new, unsaved server of the same name, domain and asset, without sites.
        /// </summary>
        public SccmServer Clone()
        {
            return new SccmServer { AssetId = AssetId, LastScanDate = LastScanDate, ServerName = ServerName, Domain = Domain };
        }
    }
}
