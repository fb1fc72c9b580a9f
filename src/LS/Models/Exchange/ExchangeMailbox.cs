namespace LS.Models.Exchange
{
    /// <summary>
    /// A mailbox of a scanned Exchange server with its size (bytes) and the server it is on.
    /// </summary>
    public class ExchangeMailbox
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Alias { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
        public string EmailAddress { get; set; }
        public long TotalBytes { get; set; }
        public int ServerAssetId { get; set; }
        public string ExchangeServer { get; set; }
    }
}
