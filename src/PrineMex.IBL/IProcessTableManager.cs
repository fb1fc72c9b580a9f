/*
 * Shares a string-to-string process table and the lock object that guards it.
 */
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IProcessTableManager {
        object LockProcessTable { get; }
        Dictionary<string, string> ProcessTable { get; }
    }
}
