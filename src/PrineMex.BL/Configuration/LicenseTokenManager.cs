using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Configuration
{
    /// <summary>
    /// Keeps the auto-update licence token in tsysLicenseToken: the stored one while it is valid, else a new
    /// one from the token service (an error from the service is stored as the row's error message).
    /// </summary>
    public class LicenseTokenManager : ILicenseTokenManager
    {
        private readonly ILicenseTokenRepository _licenseTokenRepository;
        private readonly ICreateLicenseTokenManager _createLicenseTokenManager;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;

        public LicenseTokenManager(ILicenseTokenRepository licenseTokenRepository, ICreateLicenseTokenManager createLicenseTokenManager, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            _licenseTokenRepository = licenseTokenRepository ?? throw new ArgumentNullException(nameof(licenseTokenRepository));
            _createLicenseTokenManager = createLicenseTokenManager ?? throw new ArgumentNullException(nameof(createLicenseTokenManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public async Task<LicenseToken> GetAutoUpdateLicenseToken(ConfigurationEnvironment environment, IDbContext context = null)
        {
            using (var contextManager = new ContextManager(_dbContextFactory, context))
            {
                var licenseToken = _licenseTokenRepository.GetLicenseTokenByEnvironmentAndTokenType(environment, TokenType.AutoUpdate, contextManager.Context);
                if (licenseToken != null && IsValid(licenseToken.Token))
                    return licenseToken;

                licenseToken = licenseToken ?? new LicenseToken { Environment = (int)environment, TokenType = (int)TokenType.AutoUpdate };
                try
                {
                    var response = await _createLicenseTokenManager.FetchNewToken(environment, contextManager.Context, TokenType.AutoUpdate).ConfigureAwait(false);
                    licenseToken.Token = response?.Token;
                    licenseToken.ErrorMessage = string.IsNullOrEmpty(response?.Token) ? response?.Message : null;
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.AutoUpdate, LogLevel.Error, ex, "Fetching the auto-update licence token failed");
                    licenseToken.Token = null;
                    licenseToken.ErrorMessage = ex.Message;
                }

                licenseToken.LastChanged = _dateTimeService.GetUtcDateTime();
                return _licenseTokenRepository.AddOrUpdateAndSave(licenseToken, contextManager.Context);
            }
        }

        /// <summary>
        /// A token is valid until the expiry it carries.
        /// </summary>
        private bool IsValid(string token)
        {
            if (string.IsNullOrEmpty(token))
                return false;
            try
            {
                return new JwtSecurityToken(token).ValidTo > _dateTimeService.GetUtcDateTime();
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
