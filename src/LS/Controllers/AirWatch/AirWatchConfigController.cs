using System.Collections.Generic;
using LS.DAL;
using LS.Models.AirWatch;

namespace LS.Controllers.AirWatch
{
    /// <summary>
    /// The AirWatch scanning targets as the scanning configuration pages list them.
    /// </summary>
    public class AirWatchConfigController
    {
        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public List<AirWatchScanningTarget> GetAllScanningTargets(string server)
        {
            return ScanningTargetLoader.Load<AirWatchScanningTarget>(ScanningTargetRepository.AirWatch, server);
        }
    }
}
