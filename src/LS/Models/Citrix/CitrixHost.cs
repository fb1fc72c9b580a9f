using System.Collections.Generic;

namespace LS.Models.Citrix
{
    /// <summary>
    /// A XenServer host (_CitrixHosts, an asset of its own) and the guests running on it.
    /// </summary>
    public class CitrixHost
    {
        public CitrixHost()
        {
            Guests = new List<CitrixGuest>();
        }

        public int HostId { get; set; }
        public int? PoolId { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Whether the host is its pool's master.
        /// </summary>
        public bool IsMaster { get; set; }

        /// <summary>
        /// The host's address, through which its pool is scanned.
        /// </summary>
        public string Address { get; set; }
        public List<CitrixGuest> Guests { get; set; }
    }
}
