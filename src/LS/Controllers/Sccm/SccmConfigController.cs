using System.Collections.Generic;
using LS.DAL;
using LS.Models.Sccm;

namespace LS.Controllers.Sccm
{
    /// <summary>
    /// The Sccm scanning targets as the scanning configuration pages list them.
    /// </summary>
    public class SccmConfigController
    {
        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public List<SccmScanningTarget> GetAllScanningTargets(string server)
        {
            return ScanningTargetLoader.Load<SccmScanningTarget>(ScanningTargetRepository.Sccm, server);
        }
    }
}
