/*
 * Cleans up Active Directory data, and deletes a list of assets using both a raw connection and a
 * context.
 */
using EntityFramework.Toolkit;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IBL {
    public interface ICleanup {
        void CleanUpActiveDirectory();

        void DeleteAssetList(IDbConnection cleanupSqlcon, IDbContext context, List<int> assetIds);
    }
}
