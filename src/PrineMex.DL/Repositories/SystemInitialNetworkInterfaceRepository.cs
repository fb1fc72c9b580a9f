/*
 * Reads network interface rows for a scan server in two ways, by raw SQL through IDB or by an
 * entity query through the context.
 */
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Repositories
{
    public class SystemInitialNetworkInterfaceRepository : RepositoryBase<SystemInitialNetworkInterface>, ISystemInitialNetworkInterfaceRepository
    {
        public SystemInitialNetworkInterfaceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public virtual int GetNumberOfInitialNetworkInterfacesForServer(IDB db, System.Data.IDbConnection connection, string scanServer) => Utils.FixDbNullInt(
            db.ExecuteScalar(connection, "SELECT COUNT(initial_network_interface_id) FROM system_initial_network_interface WHERE scan_server = @ScanServer",
                db.NewDBParameter("ScanServer", scanServer)));

        /// <inheritdoc />
        public List<SystemInitialNetworkInterface> GetByServerName(string scanServer, IDbContext context)
        {
            // The Where is applied to the DbSet before ToList, so only the matching interfaces are
            // materialized.
            return GetDbSet(context).Where(i => i.ScanServer == scanServer).ToList();
        }
    }
}
