namespace PrineMex.Domain.AssetExclusion
{
    /// <summary>
    /// Entity mapped by WindowsEventExclusionMap.
    /// </summary>
    public class WindowsEventExclusion
    {
        public int Id { get; set; }

        public string EventName { get; set; }

        public int? EventCode { get; set; }

        public string Comment { get; set; }

        public string CloudId { get; set; }
    }
}
