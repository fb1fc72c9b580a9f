namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// A scanning target with its kind of schedule.
    /// </summary>
    public abstract class ScanningTarget<TScanSchedule> : ScanningTarget
    {
        public virtual TScanSchedule ScanSchedule { get; set; }
    }
}
