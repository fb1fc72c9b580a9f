using System;
using PrineMex.Domain;

namespace PrineMex.Domain.Oid
{
    /// <summary>
    /// Entity mapped by OidDataMap.
    /// </summary>
    public class OidData
    {
        public int OidDataId { get; set; }

        public int AssetId { get; set; }

        public int TargetId { get; set; }

        public string Label { get; set; }

        public string Key { get; set; }

        public string Data { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
