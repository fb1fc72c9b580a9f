using System.Net;
namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Class containing an ip address and its subnet mask
    /// </summary>
    public class IPv4AndMask
    {
        /// <summary>
        /// Both fields are public and may be null; nothing here checks that they belong together.
        /// </summary>
        public IPAddress IPv4Address;

        public IPAddress SubnetMask;
    }
}
