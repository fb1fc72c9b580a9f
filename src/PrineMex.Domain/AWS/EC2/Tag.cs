namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by TagMap.
    /// </summary>
    public class Tag
    {
        public int Id { get; set; }

        public int AwsInstanceId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
