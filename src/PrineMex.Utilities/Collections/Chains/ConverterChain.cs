using System.Collections;
using System.Collections.Generic;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// Converts each value before the next stage gets it; values that convert to null are dropped.
    /// </summary>
    public class ConverterChain<T> : IChain<T> where T : class
    {
        private readonly IConverter<T> _converter;
        private readonly IChain<T> _next;

        public ConverterChain(IConverter<T> converter, IChain<T> next)
        {
            _converter = converter;
            _next = next;
        }

        public void AddFirst(T item)
        {
            var converted = _converter.Convert(item);
            if (converted != null)
                _next.AddFirst(converted);
        }

        public void AddLast(T item)
        {
            var converted = _converter.Convert(item);
            if (converted != null)
                _next.AddLast(converted);
        }

        public void Remove(T item)
        {
            var converted = _converter.Convert(item);
            if (converted != null)
                _next.Remove(converted);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _next.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
