using System.Collections.Generic;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL
{
    /// <summary>
    /// This manages the queue used to hold push requests
    /// </summary>
    public class PushWaitQueueManager : IPushWaitQueueManager
    {
        /// <summary>
        /// Callers lock on this object before enqueueing or dequeueing, since Queue is not
        /// synchronized.
        /// </summary>
        private readonly object _LockPushWaitQueue = new object();
        private readonly Queue<LSScanInfo> m_PushWaitQueue = new Queue<LSScanInfo>();

        /// <summary>
        /// Instantiates the <see cref="PushWaitQueueManager"/> class
        /// </summary>
        public PushWaitQueueManager() { }
        #region IPushWaitQueueManager Members

        public object LockPushWaitQueue
        {
            get { return _LockPushWaitQueue; }
        }

        /// <summary>
        /// Returns the shared queue itself; requests come out in the order they were added. Hold
        /// LockPushWaitQueue for every access.
        /// </summary>
        public Queue<LSScanInfo> PushWaitQueue
        {
            get { return m_PushWaitQueue; }
        }

        #endregion
    }
}
