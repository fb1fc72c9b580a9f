using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Sends the installation's database and scanning server status to the cloud platform.
    /// </summary>
    public interface IInstallationDataManager : IJobManager
    {
        void SendInstallationDataToLec(CloudConfiguration cloudConfig, bool sendOnlyServerStatus);

        InstallationDataMessage ReadInstallationDataToSend(CloudConfiguration cloudConfig, bool sendOnlyServerStatus);
    }
}
