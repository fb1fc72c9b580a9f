using System;
using System.Threading;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// A running scan thread and the time it started, so stuck scans can be found.
    /// </summary>
    public class ScanThread
    {
        public DateTime Starttime { get; set; }

        public Thread TheThread { get; set; }
    }
}
