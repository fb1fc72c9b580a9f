namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// A manager that a cloud-sync job switches on or off, and that records whether the job got
    /// past its enabled check on its last run.
    /// </summary>
    public interface IJobManager
    {
        bool IsEnabled { get; set; }

        bool IsJobExecuted { get; set; }
    }
}
