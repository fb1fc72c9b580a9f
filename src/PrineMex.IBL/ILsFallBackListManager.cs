/*
 * Shares a dictionary of fallback entries keyed by string, plus a lock object for callers to hold
 * while using it.
 */
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface ILsFallBackListManager {
        object LockLsFallBackList { get; }
        Dictionary<string, FallBackClass> LsFallBackProcessList { get; }
    }
}
