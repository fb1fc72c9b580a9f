using System;
using System.Collections.Generic;
using PrineMex.BaseClasses;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Queue
{
	/// <summary>
	/// The queue of computers (assets) waiting to be scanned by the computer scan threads; callers lock LockObject around every use.
	/// </summary>
	public interface IComputerWaitQueue : IEnumerable<Asset>
	{
		object LockObject { get; }

		int Count { get; }

		void Enqueue(Asset item, int priority);

		Asset Dequeue();

		void Clear();

		bool AlreadyInQueue(Func<Asset, bool> match);

		int GetCount(ActiveQueueType type);

		IEnumerable<Asset> GetEnumerator(ActiveQueueType type);
	}
}
