using System.Collections.Generic;

namespace LS.Models.Citrix
{
    /// <summary>
    /// A scanned Citrix XenServer pool (citrix.Pool, an asset of its own) with its hosts and the
    /// storages, networks, virtual disk images and templates found in it.
    /// </summary>
    public class CitrixPool
    {
        public CitrixPool()
        {
            Hosts = new List<CitrixHost>();
            Storages = new List<CitrixStorage>();
            Networks = new List<CitrixNetwork>();
            VirtualDiskImages = new List<CitrixVirtualDiskImage>();
            Templates = new List<CitrixTemplate>();
        }

        public int PoolId { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public List<CitrixHost> Hosts { get; set; }
        public List<CitrixStorage> Storages { get; set; }
        public List<CitrixNetwork> Networks { get; set; }
        public List<CitrixVirtualDiskImage> VirtualDiskImages { get; set; }
        public List<CitrixTemplate> Templates { get; set; }
    }
}
