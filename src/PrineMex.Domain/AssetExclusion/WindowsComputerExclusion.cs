namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// Entity mapped by WindowsComputerExclusionMap.
    /// </summary>
    public class WindowsComputerExclusion
    {
        public int Id { get; set; }

        public string AssetName { get; set; }

        public string Comment { get; set; }

        public string ServerName { get; set; }

        public int? AssetExclusionReasonId { get; set; }

        public string CloudId { get; set; }
    }
}
