using LS.IDAL.AirWatch;

namespace LS.DAL.AirWatch
{
    /// <summary>
    /// The AirWatch devices the scanning service imports (its EF map of AirWatchDevice).
    /// </summary>
    public class AirWatchRepository : IAirWatchRepository
    {
    }
}
