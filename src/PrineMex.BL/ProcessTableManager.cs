/*
 * Holds one string-to-string table and one lock object, each created once and returned by
 * reference, so every caller gets the same instances.
 */
using System.Collections.Generic;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL
{
    /// <summary>
    /// This class manages the process table
    /// </summary>
    public class ProcessTableManager : IProcessTableManager
    {
        private readonly object _LockProcessTable = new object();
        /// <summary>
        /// Dictionary is not thread-safe and this class never locks it; LockProcessTable is exposed
        /// for callers to synchronize on.
        /// </summary>
        private readonly Dictionary<string, string> m_ProcessTable = new Dictionary<string, string>();
        /// <summary>
        /// Instantiates the <see cref="ProcessTableManager"/> class.
        /// </summary>
        public ProcessTableManager() { }

        #region IProcessTableManager Members


        public object LockProcessTable
        {
            get { return _LockProcessTable; }
        }

        public Dictionary<string, string> ProcessTable
        {
            get { return m_ProcessTable; }
        }

        #endregion
    }
}
