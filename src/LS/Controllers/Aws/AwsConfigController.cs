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
        /// does not scan yet, and with a region id above 0 that region too (when editing it).
        /// </summary>
        public static List<AwsRegion> GetAllRegions(string server, int includeRegionId)
        {
            List<AwsRegion> regions = LS.Models.ModelLoader.Load<AwsRegion>(new AwsRepository().GetRegions(), "RegionId=ID");
            if (string.IsNullOrEmpty(server))
            {
                return regions;
            }
            var scanned = new HashSet<int>(GetAllScanningRegions(server).Select(r => r.Id));
            return regions.Where(r => !scanned.Contains(r.RegionId) || r.RegionId == includeRegionId).ToList();
        }

        /// <summary>
        /// The icon of the region a scanning region scans (its id is the region's id).
        /// </summary>
        public static string GetIconForScanningRegionId(int scanningRegionId)
        {
            AwsRegion region = GetAllRegions("", -1).FirstOrDefault(r => r.RegionId == scanningRegionId);
            return region == null || string.IsNullOrEmpty(region.Icon) ? Enums.CredentialType.Aws.GetIcon() : region.Icon;
        }

        public static List<AwsScanningRegion> GetAllScanningRegions(string server)
        {
            return ScanningTargetLoader.Load<AwsScanningRegion>(ScanningTargetRepository.AwsRegions, server);
        }
    }
}
