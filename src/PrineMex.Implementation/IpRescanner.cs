/*
 * Queues the given IP address for a rescan through AssetRescanner, passing fixed arguments that
 * include the text "Asset Radar".
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;

namespace PrineMex
{
    public class IpRescanner : IIpRescanner
    {
        public IpRescanner()
        {

        }

        public void RescanIP(string ipAddress)
        {
            AssetRescanner.EnqueueIpScan(ipAddress, ScanMethod.Rescan, "Asset Radar", true, false, true, false, 22, true, true, 5);
        }

    }
}
