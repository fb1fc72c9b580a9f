namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    /// <summary>
    ///     Ralvorix Enterprise Cloud Installation object for resyncing installation with install key
    /// </summary>
    public class LecResyncInstallation : LecInstallation
    {
        private string clientId;
        private string clientSecret;
        private string clientKey;

        /// <summary>
        ///     Gets or sets the client id.
        /// </summary>
        /// <value>
        ///     The client id.
        /// </value>
        public string ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        /// <summary>
        ///     Gets or sets the client secret.
        /// </summary>
        /// <value>
        ///     The client secret.
        /// </value>
        public string ClientSecret
        {
            // Client secret is held as a plain string like the other fields.
            get { return clientSecret; }
            set { clientSecret = value; }
        }

        /// <summary>
        ///     Gets or sets the client key.
        /// </summary>
        /// <value>
        ///     The client key.
        /// </value>
        public string ClientKey
        {
            get { return clientKey; }
            set { clientKey = value; }
        }
    }
}
