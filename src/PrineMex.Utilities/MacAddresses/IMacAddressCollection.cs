using System.Collections.Generic;

namespace PrineMex.Utilities.MacAddresses
{
    /// <summary>
    /// The MAC addresses of one device in order of preference; the first is the primary address.
    /// </summary>
    public interface IMacAddressCollection : IEnumerable<string>
    {
        void AddFirst(string macAddress);

        void AddLast(string macAddress);

        void Remove(string macAddress);

        /// <summary>
        /// The primary address, or null when the collection is empty.
        /// </summary>
        string GetFirst();
    }
}
