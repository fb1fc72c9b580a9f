using System.Collections.Generic;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// What one scan of an AWS EC2 region returned.
    /// </summary>
    public class Ec2ScannedData
    {
        public List<Container> Containers { get; set; }

        public List<Ami> Amis { get; set; }

        public List<Host> Hosts { get; set; }
    }
}
