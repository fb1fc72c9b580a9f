/*
 * Asynchronously returns the auto-update license token for an environment. Its context parameter
 * is optional and defaults to null.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using System.Threading.Tasks;

namespace PrineMex.IBL.Configuration {
    public interface ILicenseTokenManager {
        Task<LicenseToken> GetAutoUpdateLicenseToken(ConfigurationEnvironment environment, IDbContext context = null);
    }
}
