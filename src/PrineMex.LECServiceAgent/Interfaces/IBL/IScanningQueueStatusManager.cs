using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Sends the scanning queue status to the cloud platform.
    /// </summary>
    public interface IScanningQueueStatusManager : IJobManager
    {
        void SendScanningQueueStatusToLec(CloudConfiguration cloudConfig);
    }
}
