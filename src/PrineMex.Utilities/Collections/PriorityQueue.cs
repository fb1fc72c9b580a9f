using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Utilities.Collections
{
    /// <summary>
    /// A first-in first-out queue per priority, 0 the highest; Dequeue takes from the highest
    /// priority that holds items. Not thread-safe: callers lock LockObject.
    /// </summary>
    public class PriorityQueue<T> : IEnumerable<T>
    {
        private readonly Queue<T>[] _queues;

        /// <param name="lowestPriority">The lowest priority (highest number) items may get.</param>
        public PriorityQueue(int lowestPriority)
        {
            _queues = new Queue<T>[lowestPriority + 1];
            for (int i = 0; i < _queues.Length; i++)
            {
                _queues[i] = new Queue<T>();
            }
        }

        public object LockObject { get; } = new object();

        public int Count => _queues.Sum(q => q.Count);

        /// <summary>
        /// Adds the item at the given priority; priorities beyond the lowest count as the lowest.
        /// </summary>
        public void Enqueue(T item, int priority)
        {
            _queues[Math.Max(0, Math.Min(priority, _queues.Length - 1))].Enqueue(item);
        }

        /// <summary>
        /// Takes the oldest item of the highest priority; throws when the queue is empty.
        /// </summary>
        public T Dequeue()
        {
            foreach (var queue in _queues)
            {
                if (queue.Count > 0)
                {
                    return queue.Dequeue();
                }
            }

            throw new InvalidOperationException("The queue is empty.");
        }

        public void Clear()
        {
            foreach (var queue in _queues)
            {
                queue.Clear();
            }
        }

        public bool AlreadyInQueue(Func<T, bool> match)
        {
            return _queues.Any(q => q.Any(match));
        }

        /// <summary>
        /// The number of items in a lane: Prio is priority 0, Normal all others.
        /// </summary>
        public int GetCount(ActiveQueueType type)
        {
            return Lane(type).Sum(q => q.Count);
        }

        public IEnumerable<T> GetEnumerator(ActiveQueueType type)
        {
            return Lane(type).SelectMany(q => q).ToList();
        }

        /// <summary>
        /// All items, the highest priority first, each priority in queue order.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _queues.SelectMany(q => q).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<Queue<T>> Lane(ActiveQueueType type)
        {
            return type == ActiveQueueType.Prio ? _queues.Take(1) : _queues.Skip(1);
        }
    }
}
