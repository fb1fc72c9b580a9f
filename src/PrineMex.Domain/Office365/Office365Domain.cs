namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365DomainMap.
    /// </summary>
    public class Office365Domain
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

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
