namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// The kind of Configuration Manager client on a system (SMS_R_System.ClientEdition).
    /// </summary>
    public enum ClientEdition
    {
        Desktop = 0,
        WinCE = 1,
        Mac = 3,
        LinuxUnix = 5,
        Windows10Mobile = 13
    }
}
