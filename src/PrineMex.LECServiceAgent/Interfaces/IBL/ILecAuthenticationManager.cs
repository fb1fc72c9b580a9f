using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Keeps the machine-to-machine access token of the cloud configuration current.
    /// </summary>
    public interface ILecAuthenticationManager
    {
        void ProcessM2MToken(CloudConfiguration cloudConfig);

        bool IsValidLecM2MAccessToken(CloudConfiguration cloudConfig);
    }
}
