using System;
using System.Data;

namespace PrineMex.Utilities.License.TrialStart
{
    /// <summary>
    /// One place the trial's start can be read from; null when it holds none.
    /// </summary>
    public interface ITrialStartLookup
    {
        DateTime? GetTrialStart(IDbConnection connection);
    }
}
