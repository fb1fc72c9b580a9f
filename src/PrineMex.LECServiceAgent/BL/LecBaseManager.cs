using System;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// Manages a common enabled/disabled flag for all LEC Managers.
    /// </summary>
    public class LecBaseManager
    {
        #region Constructors

        /// <summary>
        /// Injects a common token manager which is used to set a enabled/disabled flag.
        /// </summary>
        public LecBaseManager(ILecLicenseManager lecLicenseManager)
        {
            if (lecLicenseManager == null)
            {
                throw new ArgumentNullException(nameof(lecLicenseManager));
            }

            // The event subscription keeps this manager alive as long as the license manager
            // lives, and it is never removed.
            lecLicenseManager.ChangeManagerState += ChangeManagerState;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets if the manager is active.
        /// </summary>
        public bool IsEnabled { get => _isEnabled; set => _isEnabled = value; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fire event from token manager.
        /// </summary>
        /// <param name="sender">Event sender (token manager).</param>
        /// <param name="e">Event arguments (boolean isEnabled).</param>
        public void ChangeManagerState(object sender, ChangeManagerStateEventArgs e)
        {
            // Every manager starts disabled until the license manager raises this event.
            IsEnabled = e.IsEnabled;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents the managers 'IsEnabled' property.
        /// </summary>
        private bool _isEnabled;

        #endregion
    }
}
