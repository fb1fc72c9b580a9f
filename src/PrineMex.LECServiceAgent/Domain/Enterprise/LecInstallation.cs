using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    /// <summary>
    ///     Ralvorix Enterprise Cloud Installation object
    /// </summary>
    public class LecInstallation : ILecRequest
    {
        private string siteid;
        private string installkey;
        private string displayName;
        private string description;
        private bool requestResult;
        /// <summary>
        /// Initialised empty; the setter may replace it with null, so readers after deserialisation
        /// should not assume non-null.
        /// </summary>
        private List<string> errorMessages = new List<string>();
        private ErrorCode errorCode;

        /// <summary>
        ///     Gets or sets the SiteID.
        /// </summary>
        /// <value>
        ///     The SiteID.
        /// </value>
        public string SiteId
        {
            get { return siteid; }
            set { siteid = value; }
        }

        /// <summary>
        ///     Gets or sets the install key.
        /// </summary>
        /// <value>
        ///     The install key.
        /// </value>
        public string InstallKey
        {
            // The install key identifies the installation when reading or resyncing it.
            get { return installkey; }
            set { installkey = value; }
        }

        /// <summary>
        ///     Gets or sets the display name.
        /// </summary>
        /// <value>
        ///     The display name.
        /// </value>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>
        ///     The description.
        /// </value>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <inheritdoc />
        public bool RequestResult
        {
            // Defaults to false, so an unset result reads as a failure.
            get => requestResult;
            set => requestResult = value;
        }

        /// <inheritdoc />
        public List<string> ErrorMessages
        {
            get => errorMessages;
            set => errorMessages = value;
        }

        /// <inheritdoc />
        public ErrorCode ErrorCode
        {
            get => errorCode;
            set => errorCode = value;
        }
    }
}
