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
    }
}
