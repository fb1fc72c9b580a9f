using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by ProductCodeMap.
    /// </summary>
    public class ProductCode
    {
        public int Id { get; set; }

        public int AwsInstanceId { get; set; }

        public string ProductCodeId { get; set; }

        public string ProductCodeType { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
