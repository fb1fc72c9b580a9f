using System;
using System.Collections.Generic;

namespace LS.Models.Exchange
{
    /// <summary>
    /// A mailbox of a scanned Exchange server with its size (bytes, and as Exchange writes it:
    /// "1.2 GB (1,288,490,188 bytes)"), its addresses, settings and the server it is on.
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
        public string Size { get; set; }
        public List<string> Addresses { get; set; } = new List<string>();

        /// <summary>
        /// The mailbox's addresses, separated by commas.
        /// </summary>
        public string EmailAddresses
        {
            get { return string.Join(", ", Addresses); }
        }

        public bool? IsMailboxEnabled { get; set; }
        public string JournalRecipient { get; set; }
        public bool? UMEnabled { get; set; }
        public bool? OWAEnabled { get; set; }
        public bool? ActiveSyncEnabled { get; set; }
        public DateTime? WhenMailboxCreated { get; set; }
        public int ServerAssetId { get; set; }
        public string ExchangeServer { get; set; }
    }
}
