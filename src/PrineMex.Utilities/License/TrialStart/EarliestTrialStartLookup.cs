using System;
using System.Data;
using System.Linq;

namespace PrineMex.Utilities.License.TrialStart
{
    /// <summary>
    /// The earliest start any of the given lookups knows; null when none knows one.
    /// </summary>
    public class EarliestTrialStartLookup : ITrialStartLookup
    {
        private readonly ITrialStartLookup[] _lookups;

        public EarliestTrialStartLookup(params ITrialStartLookup[] lookups)
        {
            _lookups = lookups ?? throw new ArgumentNullException(nameof(lookups));
        }

        public DateTime? GetTrialStart(IDbConnection connection)
        {
            return _lookups.Select(l => l.GetTrialStart(connection)).Where(d => d.HasValue).OrderBy(d => d.Value).FirstOrDefault();
        }
    }
}
