namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The families a credential is tried for; the credential manager remembers the working
    /// credential per family. Several names stand for the same family.
    /// </summary>
    public enum CredentialFamily
    {
        WINDOWS = 1,
        _1_Wmi = WINDOWS,
        WMIAndShare = WINDOWS,
        WindowsSystem = WINDOWS,
        Active_Directory = 2,
        ActiveDirectory = Active_Directory,
        Ad = Active_Directory,
        Domain = Active_Directory,
        SNMP = 3,
        SSH = 4,
        VMWARE = 5
    }
}
