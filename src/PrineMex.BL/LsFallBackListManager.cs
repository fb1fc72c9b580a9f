/*
 * Exposes a shared dictionary of fallback entries, keyed by strings compared without case in the
 * invariant culture, along with a lock object for callers. The class itself takes no lock around
 * the dictionary.
 */
using PrineMex.IBL;
using System;
using System.Collections.Generic;

namespace PrineMex.BL
{
    public class LsFallBackListManager : ILsFallBackListManager
    {
        private readonly object _lockLsFallBackList = new object();

        private readonly Dictionary<string, FallBackClass> _lsFallBackProcessList =
            new Dictionary<string, FallBackClass>(StringComparer.InvariantCultureIgnoreCase);

        public object LockLsFallBackList => _lockLsFallBackList;
        public Dictionary<string, FallBackClass> LsFallBackProcessList => _lsFallBackProcessList;
    }
}
