namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// For targets that have no schedule of their own; nothing of it is stored.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public class EmptyScanSchedule : IScanSchedule
    {
    }
}
