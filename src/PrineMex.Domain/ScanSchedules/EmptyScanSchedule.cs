namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// For targets that have no schedule of their own.
    /// </summary>
    public class EmptyScanSchedule
    {
    }
}
