// Stands in for Rebex.Mime.Headers.HeaderValueCollection (Rebex components, paid): a header that holds a list of values.
using System.Collections;
using System.Collections.Generic;

namespace Rebex.Mime.Headers
{
    public abstract class HeaderValueCollection : IHeader, IEnumerable
    {
        protected readonly List<IHeader> Items = new List<IHeader>();

        public int Count => Items.Count;

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
