using System;
using System.Collections.Generic;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Queue
{
	/// <summary>
	/// The queue of addresses waiting to be scanned by the IP scan; callers lock LockObject around every use.
	/// </summary>
	public interface IIpWaitQueue : IEnumerable<IpAddressToScan>
	{
		object LockObject { get; }

		int Count { get; }

		void Enqueue(IpAddressToScan item, int priority);

		IpAddressToScan Dequeue();

		void Clear();

		bool AlreadyInQueue(Func<IpAddressToScan, bool> match);

		int GetCount(ActiveQueueType type);

		IEnumerable<IpAddressToScan> GetEnumerator(ActiveQueueType type);
	}
}
