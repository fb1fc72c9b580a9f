using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Collections.Chains;

namespace PrineMex.Utilities.MacAddresses
{
    /// <summary>
    /// A device's MAC addresses, held in a chain that normalises, filters and de-duplicates them.
    /// </summary>
    public class MacAddressCollection : IMacAddressCollection
    {
        private readonly IChain<string> _chain;

        public MacAddressCollection(IChain<string> chain)
        {
            _chain = chain;
        }

        public void AddFirst(string macAddress)
        {
            _chain.AddFirst(macAddress);
        }

        public void AddLast(string macAddress)
        {
            _chain.AddLast(macAddress);
        }

        public void Remove(string macAddress)
        {
            _chain.Remove(macAddress);
        }

        public string GetFirst()
        {
            return _chain.FirstOrDefault();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _chain.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
