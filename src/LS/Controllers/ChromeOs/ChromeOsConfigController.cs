using System.Collections.Generic;
using LS.DAL;
using LS.Models.ChromeOs;

namespace LS.Controllers.ChromeOs
{
    /// <summary>
    /// The ChromeOs scanning targets as the scanning configuration pages list them.
    /// </summary>
    public class ChromeOsConfigController
    {
        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public List<ChromeOsScanningTarget> GetAllScanningTargets(string server)
        {
            return ScanningTargetLoader.Load<ChromeOsScanningTarget>(ScanningTargetRepository.ChromeOs, server);
        }
    }
}
