using System;

namespace Ralvorix.PassiveScanning.SharedClasses
{
    /// <summary>
    /// Kinds of event log content a scan reads, as flags.
    /// </summary>
    [Flags]
    internal enum EventLogContent
    {
        Active = 1,
        PerfMon = 2
    }
}
