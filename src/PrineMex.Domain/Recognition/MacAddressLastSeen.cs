using System;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// When a MAC address was last seen.
    /// </summary>
    public class MacAddressLastSeen
    {
        public string MacAddress { get; set; }

        public DateTime LastSeen { get; set; }
    }
}
