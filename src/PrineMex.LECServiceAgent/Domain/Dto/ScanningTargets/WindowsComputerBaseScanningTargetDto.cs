/*
 * Windows computer scanning target that adds a numeric scan type, a scan target string and a
 * NetBIOS domain. It is bound to `ScanScheduleBase` as its schedule type and keeps its id and
 * schedule in its own fields.
 */
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    ///     Windows computer scanning target with a scan type, target and NetBIOS domain
    /// </summary>
    public class WindowsComputerBaseScanningTargetDto : ScanningTargetDto<ScanScheduleBase>
    {
        private int scanningtargetid;
        private int scantype;
        private string scantarget;
        private string netbiosdomain;
        private ScanScheduleBase scanSchedule;

        /// <summary>
        /// Empty constructor chaining to the base, so every field starts at its default: 0 for the
        /// ints and null for the strings and schedule.
        /// </summary>
        public WindowsComputerBaseScanningTargetDto()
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
        ///     ScanType
        /// </summary>
        public int Scantype
        {
            // Plain int with no range check or enum conversion here, so any value set is stored as
            // given.
            get { return scantype; }
            set { scantype = value; }
        }


        /// <summary>
        ///     Scantarget
        /// </summary>
        public string Scantarget
        {
            get { return scantarget; }
            set { scantarget = value; }
        }

        /// <summary>
        ///     NetBiosDomain
        /// </summary>
        public string Netbiosdomain
        {
            get { return netbiosdomain; }
            set { netbiosdomain = value; }
        }

        /// <inheritdoc />
        public override ScanScheduleBase ScanSchedule 
        { 
            // Declared as `ScanScheduleBase`, so any schedule assignable to that type can be
            // stored here.
            get => scanSchedule; 
            set => scanSchedule = value; 
        }
    }
}
