/*
 * Builds a new StatusDbContext from the stored integration configuration on each call.
 * StatusInfoRepository disposes each context it gets from here with a using block.
 */
using System.Linq.Expressions;
using PrineMex.Status.Data.Database;
using PrineMex.Status.Data.Database.Model;

namespace PrineMex.Status.Data.Database
{
    public class DatabaseContextProvider
    {
        private readonly IStatusServiceIntegrationConfiguration _config;

        /// <summary>
        /// Leaves _config null, so subclasses built through this constructor pass a null
        /// configuration to StatusDbContext unless they override GetStatusDbContext.
        /// </summary>
        protected DatabaseContextProvider()
        {
        }

        public DatabaseContextProvider(IStatusServiceIntegrationConfiguration config)
        {
            _config = config;
        }

        public virtual StatusDbContext GetStatusDbContext()
        {
            return new StatusDbContext(_config);
        }
    }
}
