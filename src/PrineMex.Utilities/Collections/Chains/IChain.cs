using System.Collections.Generic;

namespace PrineMex.Utilities.Collections.Chains
{
    /// <summary>
    /// A list that values reach through a row of stages (convert, filter, de-duplicate); enumerating gives what the
    /// last stage holds.
    /// </summary>
    public interface IChain<T> : IEnumerable<T>
    {
        void AddFirst(T item);

        void AddLast(T item);

        void Remove(T item);
    }
}
