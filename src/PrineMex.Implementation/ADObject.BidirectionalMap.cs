using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        /// <summary>
        /// Keeps each link indexed both ways: _childParent is keyed on the first id of a pair,
        /// _parentChild on the second. Adding or removing a link updates both so lookups from
        /// either end agree.
        /// </summary>
        private sealed class BidirectionalMap<T0> where T0: IComparable
        {
            private readonly SortedList<T0, SortedList<T0, T0>> _childParent = new SortedList<T0, SortedList<T0, T0>>();
            private readonly SortedList<T0, SortedList<T0, T0>> _parentChild = new SortedList<T0, SortedList<T0, T0>>();

            /// <summary>
            /// Returns every pair in which the id appears on either side, keeping the pair's
            /// original order.
            /// </summary>
            public IEnumerable<IdPair<T0>> GetRelated(T0 parent)
            {
                var related = new List<IdPair<T0>>();
                if (_childParent.ContainsKey(parent))
                {
                    related.AddRange(_childParent[parent].Select(a => new IdPair<T0>(parent, a.Key)));
                }
                if (_parentChild.ContainsKey(parent))
                {
                    related.AddRange(_parentChild[parent].Select(a => new IdPair<T0>(a.Key, parent)));
                }
                return related;
            }
            public void Add(IdPair<T0> pair)
            {
                Add(pair.GetFirst(), pair.GetSecond());
            }
            public void Add(T0 parent, T0 child)
            {
                if (!_childParent.ContainsKey(parent))
                {
                    _childParent.Add(parent, new SortedList<T0, T0>(){{child ,child }});
                }
                else if (!_childParent[parent].ContainsKey(child))
                {
                    _childParent[parent].Add(child, child);
                }
                if (!_parentChild.ContainsKey(child))
                {
                    _parentChild.Add(child, new SortedList<T0, T0>() {{parent, parent}});
                }
                else
                {
                    if (!_parentChild[child].ContainsKey(parent))
                        _parentChild[child].Add(parent, parent);
                }
            }
            public void Remove(IdPair<T0> pair)
            {
                Remove(pair.GetFirst(), pair.GetSecond());
            }
            /// <summary>
            /// Inner lists may end up empty; the outer keys stay.
            /// </summary>
            public void Remove(T0 parent, T0 child)
            {
                if (_childParent.ContainsKey(parent) && _childParent[parent].ContainsKey(child))
                {
                    _childParent[parent].Remove(child);
                }
                if (_parentChild.ContainsKey(child) && _parentChild[child].ContainsKey(parent))
                {
                    _parentChild[child].Remove(parent);
                }
            }

            public bool Contains(IdPair<T0> pair)
            {
                return Contains(pair.GetFirst(), pair.GetSecond());
            }

            public bool Contains(T0 parent, T0 child)
            {
                return _childParent.ContainsKey(parent) && _childParent[parent].ContainsKey(child);
            }
        }
    }
}
