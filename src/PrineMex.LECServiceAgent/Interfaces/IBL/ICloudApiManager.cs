using PrineMex.Domain;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain.Enterprise;

namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Cloud configuration and dynamic credential calls for the rest of the service.
    /// </summary>
    public interface ICloudApiManager
    {
        SystemCredential GetScanningCredentialByCloudId(string id);

        IpLocation GetIpLocationByCloudId(string id);

        AssetGroup GetAssetGroupByCloudId(string id);

        CloudConfiguration GetCloudConfiguration(string serverName);

        void RemoveRemoteConfiguration();

        void SetCloudConfigurationSyncingWithErrors(CloudConfiguration cloudConfig, string feedbackMessage);

        void CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(CloudConfiguration cloudConfig);

        LecLastChanged AreNewDynamicCredentialsAvailable(CloudConfiguration cloudConfig);

        LecDynamicCredentials RequestNewDynamicCredentials(CloudConfiguration cloudConfig);
    }
}
