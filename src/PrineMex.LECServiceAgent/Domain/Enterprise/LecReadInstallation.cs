namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    /// <summary>
    ///     Ralvorix Enterprise Cloud Installation object for getting installation with install key
    /// </summary>
    public class LecReadInstallation : LecInstallation
    {
        private string status;
        private string fqdn;

        /// <summary>
        ///     Gets or sets the status.
        /// </summary>
        /// <value>
        ///     The status.
        /// </value>
        public string Status
        {
            // A free-form string, not an enum, so any value the cloud sends is kept.
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        ///     Gets or sets the FQDN.
        /// </summary>
        /// <value>
        ///     The FQDN.
        /// </value>
        public string Fqdn
        {
            get { return fqdn; }
            set { fqdn = value; }
        }
    }
}
