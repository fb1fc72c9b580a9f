namespace PrineMex.Domain.Oid
{
    /// <summary>
    /// Entity mapped by AssetGroupFilterMap.
    /// </summary>
    public class AssetGroupFilter
    {
        public int Compare { get; set; }

        public int Operator { get; set; }

        public string Comparevalue { get; set; }

        public string VersionCompareValue { get; set; }

        public int FilterId { get; set; }

        public int AssetGroupId { get; set; }
    }
}
