using System.Collections;
using System.Collections.Generic;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// The last stage: keeps each value once, in the order added (AddFirst puts a value in front, moving it there
    /// when it is already held).
    /// </summary>
    public class OrderedSetChain<T> : IChain<T>
    {
        private readonly List<T> _items = new List<T>();

        public void AddFirst(T item)
        {
            _items.Remove(item);
            _items.Insert(0, item);
        }

        public void AddLast(T item)
        {
            if (!_items.Contains(item))
                _items.Add(item);
        }

        public void Remove(T item)
        {
            _items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
