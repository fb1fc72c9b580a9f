/*
 * Standalone contract, outside the repository base, returning registry entries to scan through a
 * context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ISystemRegistryRepository
  {
    IList<SystemRegistry> GetRegistriesToScan([NotNull] IDbContext context);
  }
}
