/*
 * Keeps two separate lists of ScanThread objects, each paired with its own lock object, and hands
 * out both lists and locks as properties. It takes no locks itself, so any coordination between
 * threads depends on callers locking the matching object around list access.
 */
using System.Collections.Generic;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL
{
    /// <inheritdoc />
    public class ThreadListManager : IThreadListManager
    {
        private readonly List<ScanThread> myThreadList = new List<ScanThread>();
        private readonly List<ScanThread> ipThreadList = new List<ScanThread>();

        private readonly object lockMyThreadList = new object();
        private readonly object lockIpThreadList = new object();

        /// <inheritdoc />
        public List<ScanThread> MyThreadList => myThreadList;

        /// <inheritdoc />
        public List<ScanThread> IpThreadList => ipThreadList;

        /// <inheritdoc />
        public object LockMyThreadList => lockMyThreadList;

        /// <inheritdoc />
        public object LockIpThreadList => lockIpThreadList;
    }
}
