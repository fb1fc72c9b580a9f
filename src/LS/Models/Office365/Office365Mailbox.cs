namespace LS.Models.Office365
{
    /// <summary>
    /// An Exchange Online mailbox of an Office 365 tenant (Office365Mailboxes).
    /// </summary>
    public class Office365Mailbox
    {
        public string DisplayName { get; set; }
        public string PrimaryEmail { get; set; }
        public string EmailAddresses { get; set; }
        public string Alias { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
        public string UserPrincipalName { get; set; }
    }
}
