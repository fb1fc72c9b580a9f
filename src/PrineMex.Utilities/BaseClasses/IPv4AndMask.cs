using System.Net;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// An IPv4 address of a local interface together with its subnet mask.
    /// </summary>
    public class IPv4AndMask
    {
        public IPAddress IPv4Address;

        public IPAddress SubnetMask;
    }
}
