namespace LS.Models.Exchange
{
    /// <summary>
    /// A scanned Exchange server (ExchangeServers): the asset it runs on and its name.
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
