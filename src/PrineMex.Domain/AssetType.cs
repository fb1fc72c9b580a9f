using System;
using System.Collections.Generic;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AssetTypeMap.
    /// </summary>
    public class AssetType
    {
        public int Id { get; set; }

        public string AssetTypename { get; set; }

        public string AssetTypeIcon10 { get; set; }

        public string AssetTypeIcon16 { get; set; }

        public string AssetTypeIcon48 { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual ICollection<AssetTypesFieldsConnection> AssetTypesFieldsConnections { get; set; } = new List<AssetTypesFieldsConnection>();
    }
}
