/*
 * Declares reading an asset's last-scan records and replacing the record for one asset and
 * definition pair, both through the caller's context.
 */
using System.Collections.Generic;
using PrineMex.Domain.Powershell;

namespace PrineMex.IDL.Powershell
{
    public interface IPowershellResultLastscanRepository
    {
        IList<PowershellResultLastscan> GetLastScansByAssetId(int assetId, EntityFramework.Toolkit.IDbContext context);
        void Replace(int assetId, int powershellDefinitionId, double milliseconds, EntityFramework.Toolkit.IDbContext context);
    }
}
