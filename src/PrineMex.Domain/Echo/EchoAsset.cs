using System;
using PrineMex.Domain;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Entity mapped by EchoAssetMap.
    /// </summary>
    public class EchoAsset
    {
        public Guid Id { get; set; }

        public int Status { get; set; }

        public string ComputerUnique { get; set; }

        public DateTime Created { get; set; }

        public DateTime LastChanged { get; set; }

        public DateTime? DeletedDate { get; set; }

        public Guid EchoGroupID { get; set; }

        public int? AssetID { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
