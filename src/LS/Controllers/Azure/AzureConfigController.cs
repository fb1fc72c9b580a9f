using System.Collections.Generic;
using LS.DAL;
using LS.Models.Azure;

namespace LS.Controllers.Azure
{
    /// <summary>
    /// The Azure scanning targets as the scanning configuration pages list them.
    /// </summary>
    public class AzureConfigController
    {
        /// <summary>
        /// The targets scanned by the given scanning server; all targets when server is empty.
        /// </summary>
        public List<AzureScanningTarget> GetAllScanningTargets(string server)
        {
            return ScanningTargetLoader.Load<AzureScanningTarget>(ScanningTargetRepository.Azure, server);
        }
    }
}
