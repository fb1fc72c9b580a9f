/*
 * Counts the asset rows the license charges for by running a COUNT over Tblassets, limited to the
 * asset types in DiscoverdAssets. Count adds a WHERE clause from GetFilter and a parameter list
 * from GetFilterParameters. Both build their parameter names from the same type values, so they
 * must stay in step.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Counters;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;

namespace PrineMex.BL.Licenses.Counters
{
    /// <summary>
    /// Licensecounter for agentless discoverd assets
    /// </summary>
    public class LicensedAssetCounter : ICounter
    {
        /// <summary>
        /// Each entry adds one OR condition and one parameter. An empty array would make the filter
        /// blank, and the count would then cover every asset.
        /// </summary>
        private static readonly AssetTypes[] DiscoverdAssets = { AssetTypes.AD_DEVICE };

        private readonly object _lock = new object();

        public int Count(IDbConnection connection)
        {
            var sql = @"SELECT COUNT(Tblassets.assetid) FROM Tblassets";

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            string filter = GetFilter();

            // The WHERE clause and its parameters are added together, so the query never carries
            // parameters without the placeholders that use them.
            if (!string.IsNullOrWhiteSpace(filter))
            {
                sql = sql + " WHERE " + filter;
                parameters = GetFilterParameters();
            }
            int result;
            lock (_lock)
            {
                result = PrineMex.Utilities.Utils.FixDbNullInt(DB.Instance.ExecuteScalar(connection, sql, parameters.ToArray()));
            }
            return result;
        }

        private static string GetFilter()
        {
            // Types up to AZURE_APP are matched on assettype and later ones on subtypecode. Each
            // condition is wrapped in parentheses and named after the type's integer value.
            return string.Empty +
                string.Join(" OR ", DiscoverdAssets.Select(x => "(" + (x <= AssetTypes.AZURE_APP ? "Tblassets.assettype" : "Tblassets.subtypecode") + " = @filterAssetType" + (int)x + ")"));
        }

        private static List<IDbDataParameter> GetFilterParameters()
        {
            var parameters = new List<IDbDataParameter>();
            // Values follow the same split as the filter: lower types pass their integer value,
            // and later ones pass the negated XOR of that value with 0xff.
            parameters.AddRange(DiscoverdAssets.Select(x => DB.Instance.NewDBParameter("filterAssetType" + (int)x, x <= AssetTypes.AZURE_APP ? (int)x : -(0xff ^ (int)x))));
                       
            return parameters;
        }
    }
}
