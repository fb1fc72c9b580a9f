/*
 * Base for the event log targets, using the EveryXTimeScanSchedule type. It holds a decimal scan
 * type, a scan target string, a NetBIOS domain and an overridden ErrorText.
 * AdPathEventLogScanningTargetDto derives from it unchanged.
 */
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class BaseEventLogScanningTargetDto : ScanningTargetDto<EveryXTimeScanSchedule>
    {
        public BaseEventLogScanningTargetDto()
        {
        }


        public override EveryXTimeScanSchedule ScanSchedule { get; set; }

        public override int ScanningTargetId { get; set; }
        public decimal Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public override string ErrorText { get; set; }

    }
}
