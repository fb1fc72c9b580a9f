using System.Collections.Generic;

namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// The addresses of one IP version of a Mac network service.
    /// </summary>
    public class MacNetworkAddresses
    {
        public List<string> Addresses { get; set; }

        public List<string> SubnetMasks { get; set; }

        public string Router { get; set; }
    }
}
