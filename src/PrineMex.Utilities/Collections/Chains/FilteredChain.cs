using System.Collections;
using System.Collections.Generic;
using PrineMex.Utilities.Filters;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// Passes on only the values the filter matches. Without a next stage it keeps them itself, as a plain list.
    /// </summary>
    public class FilteredChain<T> : IChain<T>
    {
        private readonly IFilter<T> _filter;
        private readonly IChain<T> _next;
        private readonly List<T> _items = new List<T>();

        public FilteredChain(IFilter<T> filter, IChain<T> next)
        {
            _filter = filter;
            _next = next;
        }

        public void AddFirst(T item)
        {
            if (!_filter.IsMatch(item))
                return;
            if (_next != null)
                _next.AddFirst(item);
            else
                _items.Insert(0, item);
        }

        public void AddLast(T item)
        {
            if (!_filter.IsMatch(item))
                return;
            if (_next != null)
                _next.AddLast(item);
            else
                _items.Add(item);
        }

        public void Remove(T item)
        {
            if (_next != null)
                _next.Remove(item);
            else
                _items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _next != null ? _next.GetEnumerator() : _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
