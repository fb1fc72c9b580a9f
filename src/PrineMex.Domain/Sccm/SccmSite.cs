using System.Collections.Generic;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// Entity mapped by SccmSiteMap.
    /// </summary>
    public class SccmSite
    {
        public int Id { get; set; }

        public int SccmServerId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public int? BuildNumber { get; set; }

        public string Status { get; set; }

        public virtual List<SccmAsset> SccmAssets { get; set; } = new List<SccmAsset>();

        public virtual SccmServer SccmServer { get; set; }

        /// <summary>
        /// The number of clients (assets) the scan found on the site.
        /// </summary>
        public int ClientAmount => SccmAssets?.Count ?? 0;

        /// <summary>
        /// A new, unsaved site of the same code, name, version and status, without assets.
        /// </summary>
        public SccmSite Clone()
        {
            return new SccmSite { SccmServerId = SccmServerId, Code = Code, Name = Name, Version = Version, BuildNumber = BuildNumber, Status = Status };
        }
    }
}
