namespace LS.Models.AWS
{
    /// <summary>
    /// An AWS region scanned for EC2 instances (dbo.AWSScanningRegions); RegionId is the region's id
    /// in dbo.AwsRegion.
    /// </summary>
    public class AwsScanningRegion : ScanningTarget
    {
        /// <summary>
        /// The region's code, e.g. "eu-west-1" (dbo.AwsRegion.Code).
        /// </summary>
        public string Code { get; set; }

        public string Name { get; set; }

        public int RegionId { get; set; }

        public int ScanningRegionId
        {
            get { return Id; }
        }
    }
}
