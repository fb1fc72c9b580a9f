using System.Collections.Generic;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models.AWS;

namespace LS.Controllers.Aws
{
    /// <summary>
    /// The AWS regions and the regions set up for scanning.
    /// </summary>
    public static class AwsConfigController
    {
        /// <summary>
        /// The AWS regions (dbo.AwsRegion); with a server name only the regions that server
        /// does not scan yet, and with a scanning region id above 0 that scanning region's region
        /// too (when editing it).
        /// </summary>
        public static List<AwsRegion> GetAllRegions(string server, int includeScanningRegionId = -1)
        {
            List<AwsRegion> regions = LS.Models.ModelLoader.Load<AwsRegion>(new AwsRepository().GetRegions(), "RegionId=ID");
            if (string.IsNullOrEmpty(server))
            {
                return regions;
            }
            var scanned = new HashSet<int>(GetAllScanningRegions(server).Where(r => r.Id != includeScanningRegionId).Select(r => r.RegionId));
            return regions.Where(r => !scanned.Contains(r.RegionId)).ToList();
        }

        /// <summary>
        /// The icon of the region a scanning region scans.
        /// </summary>
        public static string GetIconForScanningRegionId(int scanningRegionId)
        {
            AwsScanningRegion scanningRegion = LS.Models.ModelLoader.Load<AwsScanningRegion>(ScanningTargetRepository.AwsRegions.GetTarget(scanningRegionId)).FirstOrDefault();
            AwsRegion region = scanningRegion == null ? null : GetAllRegions("").FirstOrDefault(r => r.RegionId == scanningRegion.RegionId);
            return region == null || string.IsNullOrEmpty(region.Icon) ? Enums.CredentialType.Aws.GetIcon() : region.Icon;
        }

        public static List<AwsScanningRegion> GetAllScanningRegions(string server)
        {
            return ScanningTargetLoader.Load<AwsScanningRegion>(ScanningTargetRepository.AwsRegions, server);
        }
    }
}
