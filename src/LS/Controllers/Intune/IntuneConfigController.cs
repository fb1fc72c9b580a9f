using System.Collections.Generic;
using LS.DAL;
using LS.Models.Intune;

namespace LS.Controllers.Intune
{
    /// <summary>
    /// The Intune scanning targets as the scanning configuration pages list them.
    /// </summary>
    public class IntuneConfigController
    {
        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public List<IntuneScanningTarget> GetAllScanningTargets(string server)
        {
            return ScanningTargetLoader.Load<IntuneScanningTarget>(ScanningTargetRepository.Intune, server);
        }
    }
}
