/*
 * Job manager with only two settable flags and a constructor that does nothing, so all its state
 * comes from whoever sets those flags.
 */
using PrineMex.LECServiceAgent.Interfaces.IBL;

namespace PrineMex.LECServiceAgent.BL
{
    public class RefreshLicenseTokenManager : IJobManager
    {
        #region Constructors

        public RefreshLicenseTokenManager()
        {
        }

        #endregion

        #region Properties

        public bool IsEnabled { get; set; }

        public bool IsJobExecuted { get; set; }

        #endregion
    }
}
