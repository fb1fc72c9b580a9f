using System;
using System.Collections.Generic;

namespace LS.Models.Sccm
{
    /// <summary>
    /// An SCCM server the devices are imported from (table Sccm.SccmServers), with its sites.
    /// </summary>
    public class SccmServer
    {
        public SccmServer()
        {
            SccmSites = new List<SccmSite>();
        }

        public int SccmServerId { get; set; }
        public int? AssetId { get; set; }
        public string ServerName { get; set; }
        public string Domain { get; set; }
        public DateTime? LastScanDate { get; set; }
        public List<SccmSite> SccmSites { get; set; }
    }
}
