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
    }
}
