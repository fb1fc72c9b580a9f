/*
 * A user path target given as a scan target string plus a NetBIOS domain, typed with the general
 * schedule base rather than with a specific schedule.
 */
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AdUserPathScanningTargetDto : ScanningTargetDto<ScanScheduleBase>
    {
        public AdUserPathScanningTargetDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        public override ScanScheduleBase ScanSchedule { get; set; }

        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
    }
}
