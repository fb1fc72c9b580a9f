/*
 * Asynchronously fetches a new license token of a given type for a configuration environment,
 * using a caller-supplied context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.ISA.CreateLicenseToken;
using System.Threading.Tasks;

namespace PrineMex.IBL.Configuration {
    public interface ICreateLicenseTokenManager {
        Task<CreateLicenseTokenResponse> FetchNewToken(ConfigurationEnvironment environment, IDbContext context, TokenType tokenType);
    }
}
