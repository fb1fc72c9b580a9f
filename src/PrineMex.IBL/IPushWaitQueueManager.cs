/*
 * Shares a queue of pending scan info records and the lock object that guards it.
 */
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IPushWaitQueueManager {
        object LockPushWaitQueue { get; }
        Queue<LSScanInfo> PushWaitQueue { get; }
    }
}
