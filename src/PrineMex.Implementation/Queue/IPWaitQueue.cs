/*
 * A priority queue of IpAddressToScan items, built with 1 passed to its base.
 */
using System.Collections.Generic;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Queue
{
	public class IpWaitQueue : PriorityQueue<IpAddressToScan>, IIpWaitQueue
	{
		public IpWaitQueue()
			: base(1)
		{
		}
	}
}
