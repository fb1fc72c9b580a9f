namespace LS.Models.AWS
{
    /// <summary>
    /// An AWS region (table dbo.AwsRegion); Code is the region's id, e.g. "eu-west-1", which the
    /// containers and instances of the region carry as RegionCode.
    /// </summary>
    public class AwsRegion
    {
        public int RegionId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }

        /// <summary>
        /// The region as the reports filter on it: its code.
        /// </summary>
        public string Region
        {
            get { return Code; }
        }
    }
}
