using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Aligns the stored cloud configuration with the journal sync settings and the installation
    /// details held by the cloud platform.
    /// </summary>
    public interface ICloudSyncStatusManager
    {
        void AlignJournalSyncSettings(IDbContext context = null);

        void AlignJournalSyncSettings(CloudConfiguration cloudConfig, IDbContext context = null);

        void AlignInstallationDetails(CloudConfiguration cloudConfig, IDbContext context = null);
    }
}
