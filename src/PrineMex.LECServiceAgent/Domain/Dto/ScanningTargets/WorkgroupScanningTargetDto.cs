/*
 * Workgroup scanning target bound to `EmptyScanSchedule`. It keeps a workgroup name and a separate
 * `AsWorkgroupsId` next to the `ScanningTargetId` that the base uses for `OnPremId`.
 */
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class WorkgroupScanningTargetDto : ScanningTargetDto<EmptyScanSchedule>
    {
        private EmptyScanSchedule scanSchedule;
        private int scanningtargetid;
        private int asworkgroupsid;
        private string workgroup;
        /// <summary>
        ///     Constructor
        /// </summary>
        public WorkgroupScanningTargetDto()
            : base()
        {

        }

        /// <summary>
        /// Typed as `EmptyScanSchedule`. The field starts null and is filled only when a caller
        /// assigns it.
        /// </summary>
        public override EmptyScanSchedule ScanSchedule
        {
            get { return scanSchedule; }
            set { scanSchedule = value; }
        }

        /// <summary>
        ///     ScanningTargetId
        /// </summary>
        public override int ScanningTargetId
        {
            get { return scanningtargetid; }
            set { scanningtargetid = value; }
        }

        /// <summary>
        /// Kept apart from `ScanningTargetId`. The base's `OnPremId` is derived from
        /// `ScanningTargetId`, not from this value.
        /// </summary>
        public int AsWorkgroupsId
        {
            get { return asworkgroupsid; }
            set { asworkgroupsid = value; }
        }

        public string Workgroup
        {
            get { return workgroup; }
            set { workgroup = value; }
        }
    }
}
