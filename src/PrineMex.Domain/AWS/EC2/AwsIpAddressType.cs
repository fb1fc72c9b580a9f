namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// The family of an address of an EC2 network interface.
    /// </summary>
    public enum AwsIpAddressType
    {
        Ipv4,
        Ipv6
    }
}
