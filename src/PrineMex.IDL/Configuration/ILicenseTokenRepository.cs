/*
 * Declares data access for LicenseToken records, adding one lookup keyed by the pair of
 * ConfigurationEnvironment and TokenType.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Configuration
{
		public interface ILicenseTokenRepository : IRepositoryBase<LicenseToken>, ILsGenericRepository<LicenseToken>
		{
        LicenseToken GetLicenseTokenByEnvironmentAndTokenType(ConfigurationEnvironment environment, TokenType tokenType, IDbContext context);
		}
}
