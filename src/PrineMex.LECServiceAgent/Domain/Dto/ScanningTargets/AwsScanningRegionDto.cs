/*
 * Pairs a numeric RegionId with a schedule, which is held both as a ScheduleId and as a
 * ScanSchedule object.
 */
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AwsScanningRegionDto : ScanningTargetDto<ScanSchedule>
    {
        public AwsScanningRegionDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public int RegionId { get; set; }
    }
}
