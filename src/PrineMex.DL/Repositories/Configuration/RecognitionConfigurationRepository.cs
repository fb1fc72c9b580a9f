using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories.Configuration
{
    /// <summary>
    /// This looks up RecognitionConfiguration rows by environment, and the caller passes in the
    /// context to use.
    /// </summary>
    public class RecognitionConfigurationRepository : RepositoryBase<RecognitionConfiguration>, IRecognitionConfigurationRepository
    {
        public RecognitionConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Get configuration from a specific environment.
        /// </summary>
        /// <param name="environment">Definition of the environment.</param>
        /// <param name="context">the database context.</param>
        /// <returns>A <see cref="RecognitionConfiguration"/> object which contains the required information from the database.</returns>
        public RecognitionConfiguration GetConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            // Both sides are cast to int so the comparison is made on the numeric enum value. If
            // the table holds several rows for one environment, only the first is returned, and
            // null is returned when there is none.
            return FirstOrDefault(x => (int)x.Environment == (int) environment, context);
        }
    }
}
