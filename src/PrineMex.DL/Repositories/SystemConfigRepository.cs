/*
 * Reads and changes the single configuration row that the rest of the code expects to exist in the
 * SystemConfig table.
 */
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemConfigRepository : RepositoryBase<SystemConfig>, ISystemConfigRepository
    {
        public SystemConfigRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <inheritdoc />
        public SystemConfig GetConfig(IDbContext context)
        {
            // Only the first row counts as the configuration, and First throws
            // InvalidOperationException when the table is empty.
            return GetAll(context).First();
        }

        /// <summary>
        /// Clears both flags on one row and saves them in one UpdateAndSave call through the
        /// caller's context.
        /// </summary>
        public void DisableFirstRunAndUpdate(IDbContext context)
        {
            var config = GetConfig(context);
            config.Firstrun = false;
            config.UpdateCheck = false;
            UpdateAndSave(config, context);
        }
    }
}
