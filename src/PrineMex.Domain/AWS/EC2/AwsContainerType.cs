namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// The kind of network an EC2 container (the instances' network) is.
    /// </summary>
    public enum AwsContainerType
    {
        VPC
    }
}
