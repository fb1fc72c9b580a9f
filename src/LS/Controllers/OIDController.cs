using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Oid;

namespace LS.Controllers
{
    /// <summary>
    /// The OIDs set up on any custom OID target.
    /// </summary>
    public class OIDController
    {
        /// <summary>
        /// Every OID once, with the labels it is scanned under.
        /// </summary>
        public List<OidObject> GetAllOIDObjects()
        {
            return new OidTargetRepository().GetDistinctKeys().Rows.Cast<DataRow>()
                .GroupBy(r => r.Value<string>("Key"))
                .Select(g => new OidObject { Oid = g.Key, Names = g.Select(r => r.Value<string>("Label")).Distinct().ToList() })
                .ToList();
        }
    }
}
