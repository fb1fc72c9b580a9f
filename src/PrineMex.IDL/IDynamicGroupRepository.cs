using System.Data;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  /// <summary>
  /// Returns raw DataTable results, not entities, and takes no EF context.
  /// </summary>
  public interface IDynamicGroupRepository
  {
    /// <summary>
    /// Querybuilders the group.
    /// </summary>
    /// <param name="assetGroupId">The asset group id.</param>
    /// <param name="scanServer">The scan server.</param>
    /// <returns>The resulting DataTable</returns>
    DataTable Querybuilder(int assetGroupId, [NotNull] string scanServer, int assetId = 0, bool thisScanServer = true);

    /// <summary>
    /// Querybuilder method that does not use a database connection from the pool. It used the given connection. 
    /// </summary>
    DataTable Querybuilder(int assetGroupId, [NotNull] string scanServer, [NotNull] IDbConnection connection,
      int assetId = 0, bool thisScanServer = true);
  }
}
