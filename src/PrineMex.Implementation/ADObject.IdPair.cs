using System;
using System.Collections.Generic;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        /// <summary>
        /// An ordered pair compared first by first id, then by second id.
        /// </summary>
        private sealed class IdPair<T0> : IComparable where T0 : IComparable
        {
            private readonly T0 _1st;
            private readonly T0 _2nd;

            public IdPair(KeyValuePair<T0, T0> kvp)
            {
                _1st = kvp.Key;
                _2nd = kvp.Value;
            }

            public IdPair(T0 key, T0 value)
            {
                _1st = key;
                _2nd = value;
            }

            public T0 GetFirst()
            {
                return _1st;
            }

            public T0 GetSecond()
            {
                return _2nd;
            }

            public int CompareTo(object obj)
            {
                var other = (IdPair<T0>) obj;
                var comparison = GetFirst().CompareTo(other.GetFirst());
                if (comparison == 0) comparison = GetSecond().CompareTo(other.GetSecond());
                return comparison;
            }

            public override string ToString()
            {
                return string.Format("{0} - {1}", GetFirst(), GetSecond());
            }
        }
    }
}
