/*
 * SCCM scanning target that holds a schedule id alongside a full `ScanSchedule` object, plus a
 * name and last-update time. It also overrides `ServerName` with its own storage.
 */
using System;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class SccmScanningTargetDto : ScanningTargetDto<ScanSchedule>
    {
        private int scanningtargetid;
        private int scheduleid;
        private ScanSchedule scanSchedule;
        private string servername;
        private string name;
        private DateTime? lastupdate;

        /// <summary>
        ///     Constructor
        /// </summary>
        public SccmScanningTargetDto()
            : base()
        {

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
        /// Stored separately from `ScanSchedule`. Nothing in this class keeps the two consistent,
        /// so callers that set one must update the other themselves.
        /// </summary>
        public int ScheduleId
        {
            get { return scheduleid; }
            set { scheduleid = value; }
        }

        public override ScanSchedule ScanSchedule
        {
            get { return scanSchedule; }
            set { scanSchedule = value; }
        }

        /// <summary>
        /// Stores the value in this class's own field. Because the property is virtual, reads
        /// through a `ScanningTargetDto` reference still return this field.
        /// </summary>
        public override string ServerName
        {
            get { return servername; }
            set { servername = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Nullable, so an unset update time is null rather than `DateTime.MinValue`.
        /// </summary>
        public DateTime? LastUpdate
        {
            get { return lastupdate; }
            set { lastupdate = value; }
        }

    }
}
