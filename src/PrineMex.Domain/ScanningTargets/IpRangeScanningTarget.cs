using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Oid;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by IpRangeScanningTargetMap.
    /// </summary>
    public class IpRangeScanningTarget : ScanningTarget<RecurringScanSchedule>
    {
        public string Ipstart { get; set; }

        public string Ipend { get; set; }

        public int PingTimeout { get; set; }

        public bool IpIgnoreWindows { get; set; }

        public bool DontPing { get; set; }

        public DateTime? LastIPscan { get; set; }

        public bool NoSsh { get; set; }

        public int? SshPort { get; set; }

        public bool SavePingedIp { get; set; }

        public bool IpIgnoreKnownWindows { get; set; }

        public int SipPort { get; set; }

        public virtual AsServer ScanningServer { get; set; }

        public virtual ICollection<OidTarget> OidTargets { get; set; } = new List<OidTarget>();
    }
}
