namespace LS.Models.AWS
{
    /// <summary>
    /// The machine image an instance was started from (table dbo.Ami).
    /// </summary>
    public class AwsAmi
    {
        public int AwsAmiId { get; set; }
        public string ImageId { get; set; }
        public string Name { get; set; }
    }
}
