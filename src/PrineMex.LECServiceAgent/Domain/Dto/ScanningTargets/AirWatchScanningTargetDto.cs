/*
 * Holds a server target with its server name and schedule. The schedule is kept both as a
 * ScheduleId number and as a ScanSchedule object, and neither is derived from the other.
 */
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AirWatchScanningTargetDto : ScanningTargetDto<ScanSchedule>
    {
        public AirWatchScanningTargetDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public override string ServerName { get; set; }
    }
}
