namespace LS.Enums
{
    /// <summary>
    /// The jobs a scan server can be chosen for after a prerequisites check: Asset Recognition
    /// (AR) and warranty tracking (TW). PreRequisiteCheckView is the general check.
    /// </summary>
    public enum PrerequisitesType
    {
        PreRequisiteCheckView = 0,
        PreRequisiteCheckView_AR = 1,
        PreRequisiteCheckView_TW = 2
    }
}
