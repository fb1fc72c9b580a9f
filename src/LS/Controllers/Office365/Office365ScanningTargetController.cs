using System.Collections.Generic;
using LS.DAL;
using LS.Models.Office365;

namespace LS.Controllers.Office365
{
    /// <summary>
    /// The Office365 scanning targets as the scanning configuration pages list them.
    /// </summary>
    public static class Office365ScanningTargetController
    {
        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public static List<Office365ScanningTarget> GetAllScanningTargets(string server)
        {
            return ScanningTargetLoader.Load<Office365ScanningTarget>(ScanningTargetRepository.Office365, server);
        }
    }
}
