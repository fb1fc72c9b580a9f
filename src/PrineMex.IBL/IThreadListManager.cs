/*
 * Shares two scan thread lists, each with its own lock object for callers to hold while using it.
 */
using System.Collections.Generic;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL {
    public interface IThreadListManager {
        List<ScanThread> MyThreadList { get; }
        List<ScanThread> IpThreadList { get; }
        object LockMyThreadList { get; }
        object LockIpThreadList { get; }
    }
}
