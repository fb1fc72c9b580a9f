/*
 * Holds a target with a last-update time and a schedule. The schedule is kept both as a ScheduleId
 * number and as a ScanSchedule object, and the two are set independently.
 */
using System;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class Office365ScanningTargetDto: ScanningTargetDto<ScanSchedule>
    {    
        public Office365ScanningTargetDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
