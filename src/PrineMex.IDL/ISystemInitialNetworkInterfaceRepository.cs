/*
 * Declares data access for SystemInitialNetworkInterface entities. It counts interfaces for a scan
 * server and lists the entities for one server name.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL
{
  public interface ISystemInitialNetworkInterfaceRepository : IRepositoryBase<SystemInitialNetworkInterface>, ILsGenericRepository<SystemInitialNetworkInterface>, ILsRepository
  {
    /// <summary>
    /// Uses an IDB and a raw IDbConnection instead of an IDbContext, and returns a count rather
    /// than entities.
    /// </summary>
    int GetNumberOfInitialNetworkInterfacesForServer(IDB db, [NotNull] System.Data.IDbConnection connection, string scanServer);

    List<SystemInitialNetworkInterface> GetByServerName([NotNull] string serverName, [NotNull] IDbContext context);
  }
}
