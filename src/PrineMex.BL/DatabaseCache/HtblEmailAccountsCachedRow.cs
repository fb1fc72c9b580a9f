/*
 * Holds one email account entry for the account cache. It implements ICachedData<int> through ID,
 * and its constructor copies each argument unchanged into a settable property.
 */
using PrineMex.Utilities.Caching;
using System.Collections.Generic;
using static PrineMex.BL.Mailing.MailConfig;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailAccountsCachedRow : ICachedData<int>
    {
        public int ID { get; set; }
        public string Address { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Kept as an int read from the SSLIncoming column rather than as a flag; the same goes for
        /// SslOutgoing.
        /// </summary>
        public int SslIncoming { get; set; }
        public bool AuthenticationIncoming { get; set; }
        public string UsernameIncoming { get; set; }
        /// <summary>
        /// Holds the stored value from the database until the cache's IsValid replaces it with the
        /// decoded password, but only when AuthenticationIncoming is set. PasswordOutgoing follows
        /// the same rule, gated by AuthenticationOutgoing.
        /// </summary>
        public string PasswordIncoming { get; set; }
        public string ServerIncoming { get; set; }
        public int ServerPortIncoming { get; set; }
        public int SslOutgoing { get; set; }
        public bool AuthenticationOutgoing { get; set; }
        public string UsernameOutgoing { get; set; }
        public string UsernameOutgoingReal { get; set; }
        public string PasswordOutgoing { get; set; }
        public string ServerOutgoing { get; set; }
        public int ServerPortOutgoing { get; set; }
        /// <summary>
        /// Nullable because the column may be null. The cache compares it with the configured key
        /// hash before any password is decoded.
        /// </summary>
        public int? PasswordKeyHash { get; set; }
        public bool Default { get; set; }
        public bool NoIncoming { get; set; }
        public bool NoOutgoing { get; set; }
        /// <summary>
        /// Filled by the cache with a deferred Select over the alias table, so the
        /// EmailAccountAlias objects are created anew each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<EmailAccountAlias> Aliases { get; set; }
        /// <summary>
        /// Each folder sequence comes from splitting one ';'-separated column, so it has at least
        /// one entry even when the text has no separator.
        /// </summary>
        public IEnumerable<string> InboxFolders { get; set; }
        public IEnumerable<string> ArchiveFolders { get; set; }
        public IEnumerable<string> TrashFolders { get; set; }
        public EmailAccount.MailProtocol Protocol { get; set; }
        public EmailAccount.OutgoingMailProtocol ProtocolOutgoing { get; set; }

        /// <summary>
        /// The parameter def is stored in Default.
        /// </summary>
        public HtblEmailAccountsCachedRow(int id, string address, string displayName, int sslIncoming, bool authenticationIncoming, string usernameIncoming, string passwordIncoming, string serverIncoming, int serverPortIncoming, int sslOutgoing, bool authenticationOutgoing, string usernameOutgoing, string usernameOutgoingReal, string passwordOutgoing, string serverOutgoing, int serverPortOutgoing, int? passwordKeyHash, bool def, bool noincoming, bool nooutgoing, IEnumerable<EmailAccountAlias> aliases, IEnumerable<string> inboxFolders, IEnumerable<string> archiveFolders, IEnumerable<string> trashFolders, EmailAccount.MailProtocol protocol, EmailAccount.OutgoingMailProtocol protocoloutgoing)
        {
            ID = id;
            Address = address;
            DisplayName = displayName;
            SslIncoming = sslIncoming;
            AuthenticationIncoming = authenticationIncoming;
            UsernameIncoming = usernameIncoming;
            PasswordIncoming = passwordIncoming;
            ServerIncoming = serverIncoming;
            ServerPortIncoming = serverPortIncoming;
            SslOutgoing = sslOutgoing;
            AuthenticationOutgoing = authenticationOutgoing;
            UsernameOutgoing = usernameOutgoing;
            UsernameOutgoingReal = usernameOutgoingReal;
            PasswordOutgoing = passwordOutgoing;
            ServerOutgoing = serverOutgoing;
            ServerPortOutgoing = serverPortOutgoing;
            PasswordKeyHash = passwordKeyHash;
            Default = def;
            NoIncoming = noincoming;
            NoOutgoing = nooutgoing;
            Aliases = aliases;
            InboxFolders = inboxFolders;
            ArchiveFolders = archiveFolders;
            TrashFolders = trashFolders;
            Protocol = protocol;
            ProtocolOutgoing = protocoloutgoing;
        }
    }
}
