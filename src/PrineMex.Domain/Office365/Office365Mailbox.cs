namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// Entity mapped by Office365MailboxMap.
    /// </summary>
    public class Office365Mailbox
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public string DisplayName { get; set; }

        public string PrimaryEmail { get; set; }

        public string EmailAddresses { get; set; }

        public string Alias { get; set; }

        public string RecipientType { get; set; }

        public string RecipientTypeDetails { get; set; }

        public string UserPrincipalName { get; set; }

        public string Identity { get; set; }
    }
}
