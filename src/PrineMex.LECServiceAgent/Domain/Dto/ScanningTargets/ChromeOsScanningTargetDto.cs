/*
 * Holds a server target with a server name, a last-update time and a schedule. The schedule is
 * kept both as a ScheduleId and as a ScanSchedule object.
 */
using System;
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class ChromeOsScanningTargetDto : ScanningTargetDto<ScanSchedule>
    {
        public ChromeOsScanningTargetDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public override string ServerName { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
