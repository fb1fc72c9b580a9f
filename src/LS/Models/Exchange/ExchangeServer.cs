using System;

namespace LS.Models.Exchange
{
    /// <summary>
    /// A scanned Exchange server (ExchangeServers): the asset it runs on, its name, version,
    /// edition and roles, and when it was created and last scanned.
    /// </summary>
    public class ExchangeServer
    {
        public int Id { get; set; }

        public int ServerId
        {
            get { return Id; }
        }

        public int AssetId { get; set; }
        public string Name { get; set; }
        public string AdminDisplayVersion { get; set; }
        public string ExchangeVersion { get; set; }
        public string Edition { get; set; }
        public string ServerRole { get; set; }
        public string ProductId { get; set; }
        public string DataPath { get; set; }
        public DateTime WhenCreatedUTC { get; set; }
        public DateTime LastScanned { get; set; }

        /// <summary>
        /// How many groups, client access licences, users, mailboxes and ActiveSync devices the
        /// server has.
        /// </summary>
        public int GroupCount { get; set; }
        public int CalCount { get; set; }
        public int UserCount { get; set; }
        public int MailboxCount { get; set; }
        public int DeviceCount { get; set; }
    }
}
