/*
 * Declares data access for RecognitionConfiguration records, adding a lookup of the configuration
 * for a single ConfigurationEnvironment value.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Configuration
{
    public interface IRecognitionConfigurationRepository : IRepositoryBase<RecognitionConfiguration>, ILsGenericRepository<RecognitionConfiguration>
    {
        RecognitionConfiguration GetConfiguration(ConfigurationEnvironment environment, IDbContext context);
    }
}
