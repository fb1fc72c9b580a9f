using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Configuration
{
    public class LicenseTokenRepository : RepositoryBase<LicenseToken>, ILicenseTokenRepository
    {
        public LicenseTokenRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// The token of this type for the environment, or null.
        /// </summary>
        public LicenseToken GetLicenseTokenByEnvironmentAndTokenType(ConfigurationEnvironment environment, TokenType tokenType, IDbContext context)
        {
            int environmentValue = (int)environment;
            int tokenTypeValue = (int)tokenType;
            return FirstOrDefault(t => t.Environment == environmentValue && t.TokenType == tokenTypeValue, context);
        }
    }
}
