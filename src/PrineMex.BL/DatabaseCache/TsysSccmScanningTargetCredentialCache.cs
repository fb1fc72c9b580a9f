/*
 * Supplies the table for an integer-to-integer RelationsCache from the
 * cgetTsysSccmScanningTargetCredential procedure. Only LoadData is overridden here.
 */
using System.Data;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysSccmScanningTargetCredentialCache : RelationsCache<int, int>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cgetTsysSccmScanningTargetCredential";
            return DL.Infrastructure.DB.Instance.ExecuteDataset(conn, Procedure);
        }
    }
}
