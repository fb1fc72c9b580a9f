namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// Entity mapped by WorkgroupOrDomainExclusionMap.
    /// </summary>
    public class WorkgroupOrDomainExclusion
    {
        public int Id { get; set; }

        public string DomainName { get; set; }

        public string ServerName { get; set; }

        public string Comment { get; set; }

        public int? AssetExclusionReasonId { get; set; }

        public string CloudId { get; set; }
    }
}
