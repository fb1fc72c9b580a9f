namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// Marks the schedule kinds a scanning target can carry.
    /// </summary>
    public interface IScanSchedule
    {
    }
}
