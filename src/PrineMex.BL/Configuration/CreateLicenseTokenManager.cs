using System;
using System.Threading.Tasks;
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IDL;
using PrineMex.ISA.CreateLicenseToken;

namespace PrineMex.BL.Configuration
{
    /// <summary>
    /// Asks the licence token service for a token for this installation: its licence key, order reference,
    /// asset state and service version.
    /// </summary>
    public class CreateLicenseTokenManager : ICreateLicenseTokenManager
    {
        private readonly ICreateLicenseTokenServiceAgent _createLicenseTokenServiceAgent;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly IScanConfig _scanConfig;

        public CreateLicenseTokenManager(ICreateLicenseTokenServiceAgent createLicenseTokenServiceAgent, ISystemConfigRepository systemConfigRepository, IScanConfig scanConfig)
        {
            _createLicenseTokenServiceAgent = createLicenseTokenServiceAgent ?? throw new ArgumentNullException(nameof(createLicenseTokenServiceAgent));
            _systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public Task<CreateLicenseTokenResponse> FetchNewToken(ConfigurationEnvironment environment, IDbContext context, TokenType tokenType)
        {
            var systemConfig = _systemConfigRepository.GetConfig(context);
            var request = new CreateLicenseTokenRequest
            {
                License = systemConfig.Licensekey,
                Version = _scanConfig.ServiceVersion,
                Environment = (int)environment,
                OrderReference = _scanConfig.LicenseCache?.License?.OrderReference,
                TokenType = (int)tokenType,
                AssetState = systemConfig.AssetState
            };
            return _createLicenseTokenServiceAgent.PostRequest(request);
        }
    }
}
