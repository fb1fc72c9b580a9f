namespace PrineMex.BL.Mailing
{
    public partial class MailConfig
    {
        /// <summary>
        /// The source named in the connection counter for the mail polling thread's connections.
        /// </summary>
        public const string LogSource = "MailReceiver.cs";

        /// <summary>
        /// The htblTeams_Data item that holds a team's mail footer; other items of a team are its
        /// agent links.
        /// </summary>
        public const int TeamFooterDataItemId = 302;

        public partial class EmailAccountAlias
        {
            public EmailAccountAlias()
            {
            }

            public int ID { get; set; }

            public int EmailAccountID { get; set; }

            /// <summary>
            /// The alias address; the same value as Email.
            /// </summary>
            public string Address
            {
                get { return Email; }
                set { Email = value; }
            }

            /// <summary>
            /// Set for an alias of a domain used for system mail: senders with that address never
            /// become helpdesk users.
            /// </summary>
            public bool SystemEmailDomain { get; set; }
        }
    }
}
