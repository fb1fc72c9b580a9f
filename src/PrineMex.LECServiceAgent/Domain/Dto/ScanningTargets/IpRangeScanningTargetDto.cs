/*
 * Describes an address range from Ipstart to Ipend, both held as unparsed strings. It carries
 * ping, SSH, SIP and Windows-skip options, a last-scan time and a recurring schedule.
 */
using System;
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class IpRangeScanningTargetDto : ScanningTargetDto<RecurringScanSchedule>
    {

        public IpRangeScanningTargetDto()

        {
        }
        public override int ScanningTargetId { get; set; }
        public string Ipstart { get; set; }
        public string Ipend { get; set; }
        public int PingTimeout { get; set; }
        public bool IpIgnoreWindows { get; set; }
        public bool DontPing { get; set; }
        public DateTime? LastIPscan { get; set; }
        public bool NoSsh { get; set; }
        /// <summary>
        /// Nullable, unlike SipPort, so an unset SSH port stays distinct from any port number.
        /// </summary>
        public int? SshPort { get; set; }
        public bool SavePingedIp { get; set; }
        public bool IpIgnoreKnownWindows { get; set; }
        public int SipPort { get; set; }
        public override RecurringScanSchedule ScanSchedule { get; set; }
    }
}
