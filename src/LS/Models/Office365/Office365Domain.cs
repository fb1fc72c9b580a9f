namespace LS.Models.Office365
{
    /// <summary>
    /// A domain of an Office 365 tenant (Office365Domains).
    /// </summary>
    public class Office365Domain
    {
        public string DomainName { get; set; }
        public string AuthenticationType { get; set; }
        public bool? IsAdminManaged { get; set; }
        public bool? IsDefault { get; set; }
        public bool? IsInitial { get; set; }
        public bool? IsRoot { get; set; }
        public bool? IsVerified { get; set; }
        public string SupportedServices { get; set; }
        public string State { get; set; }
        public string AvailabilityStatus { get; set; }
    }
}
