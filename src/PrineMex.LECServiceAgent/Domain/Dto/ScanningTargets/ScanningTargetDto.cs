/*
 * Abstract base for scanning targets that stores the state every target shares: server name,
 * enabled and scan-now flags, last scan time, description, error text and cloud id. Each subclass
 * supplies `ScanningTargetId` from its own backing field. `OnPremId` is computed from that id,
 * widening the int to `long?`, so it is never null. The generic subclass adds a `ScanSchedule`
 * typed by `T`, and concrete targets pick their schedule type there.
 */
using System;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    ///     Base class for all scanningtargets
    /// </summary>
    public abstract class ScanningTargetDto : ICloudDto
    {
        /// <summary>
        /// Backing field for `ServerName`. A subclass that overrides the property with its own
        /// field, as `SccmScanningTargetDto` does, never reaches this one through the property.
        /// </summary>
        private string servername;
        private bool enabled;
        private bool scannow;
        /// <summary>
        /// Nullable, so a target that never had a scan time assigned reads as null rather than
        /// `DateTime.MinValue`.
        /// </summary>
        private DateTime? lastscanned;
        private string description;
        private string errortext;
        private string cloudId;

        /// <summary>
        ///     ScanningTargetId
        /// </summary>
        public abstract int ScanningTargetId
        {
            // Abstract with no backing field here. Each concrete target stores the id itself, and
            // `OnPremId` reads it through this property.
            get;
            set;
        }

        /// <summary>
        ///     ServerName
        /// </summary>
        public virtual string ServerName
        {
            get { return servername; }
            set { servername = value; }
        }

        /// <summary>
        ///     Enabled
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        ///     ScanNow
        /// </summary>
        public bool ScanNow
        {
            get { return scannow; }
            set { scannow = value; }
        }

        /// <summary>
        ///     LastScanned
        /// </summary>
        public virtual DateTime? LastScanned
        {
            get { return lastscanned; }
            set { lastscanned = value; }
        }

        /// <summary>
        ///     Description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        ///     ErrorText
        /// </summary>
        public virtual string ErrorText
        {
            get { return errortext; }
            set { errortext = value; }
        }

        /// <inheritdoc />
        public string CloudId
        {
            get => cloudId;
            set => cloudId = value;
        }

        /// <inheritdoc />
        public long? OnPremId => ScanningTargetId;
    }


    /// <summary>
    ///     base class for ScanningTargetDto with a typed scan schedule
    /// </summary>
    public abstract class ScanningTargetDto<T> : ScanningTargetDto
        where T : IScanSchedule
    {
        /// <summary>
        /// Typed by `T`, which must implement `IScanSchedule`. Overrides keep the schedule in their
        /// own field, so no schedule state lives in the base.
        /// </summary>
        public abstract T ScanSchedule
        {
            get;
            set;
        }
    }
}
