namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The status of an LsAgent group (tblEchoGroup.Status), numbered like EchoAssetStatus: the
    /// agents of a disabled group are reported as disabled whatever their own status.
    /// </summary>
    public enum EchoAssetGroupStatus
    {
        Enabled = 1,
        Disabled = 2
    }
}
