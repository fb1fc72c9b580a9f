namespace LS.Models.Office365
{
    /// <summary>
    /// A licence (SKU) of an Office 365 tenant (Office365License). DisplayName is the SKU's part
    /// number.
    /// </summary>
    public class Office365License
    {
        public int LicenseId { get; set; }
        public string SkuPartNumber { get; set; }
        public string DisplayName { get { return SkuPartNumber; } }
        public int ConsumedUnits { get; set; }
        public int PrepaidUnitsEnabled { get; set; }
        public int PrepaidUnitsSuspended { get; set; }
        public int PrepaidUnitsWarning { get; set; }
        public string AppliesTo { get; set; }
        public string CapabilityStatus { get; set; }
    }
}
