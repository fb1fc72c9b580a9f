namespace PrineMex.BL.Echo
{
    /// <summary>
    /// What starts an LsAgent scan (the agent configuration's TriggerType setting).
    /// </summary>
    internal enum TriggerType
    {
        /// <summary>The schedule of the agent's group (tsysSchedule).</summary>
        TsysSchedules
    }
}
