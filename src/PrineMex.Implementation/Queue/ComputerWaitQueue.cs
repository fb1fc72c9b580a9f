/*
 * A priority queue of Asset items, built with 1 passed to its base.
 */
using System.Collections.Generic;
using PrineMex.BaseClasses;
using PrineMex.Utilities.Collections;

namespace PrineMex.Queue
{
	public class ComputerWaitQueue : PriorityQueue<Asset>, IComputerWaitQueue
	{
		public ComputerWaitQueue()
			: base(1)
		{
		}
	}
}
