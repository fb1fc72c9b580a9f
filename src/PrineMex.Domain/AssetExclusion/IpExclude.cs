namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// Entity mapped by IpExcludeMap.
    /// </summary>
    public class IpExclude
    {
        public int Id { get; set; }

        public string IpAddress { get; set; }

        public string Comment { get; set; }

        public string ServerName { get; set; }

        public int? AssetExclusionReasonId { get; set; }

        public string CloudId { get; set; }
    }
}
