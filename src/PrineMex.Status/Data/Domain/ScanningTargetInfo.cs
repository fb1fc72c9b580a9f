/*
 * Names the last scanned item and its optional time. A null time becomes an empty LastScannedAt
 * string.
 */
using System;

namespace PrineMex.Status.Data.Domain
{
    public class ScanningTargetInfo
    {
        public string Name { get; set; }

        public DateTime? LastScanned { get; set; }
    }
}
