namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The kinds of stored credential (the credtype column).
    /// </summary>
    public enum CredentialType
    {
        Windows = 0,
        SSH = 1,
        SNMP = 2,
        VMWARE = 3,
        VMWARE_CENTER = 4,
        Citrix = 5,
        Aws = 6,
        AZURE = 7,
        Azure = AZURE,
        AirWatch = 8,
        ChromeOS = 9,
        LSInventory = 10,
        CsomCredential = 11,
        _13_MicrosoftIntune = 13,
        /// <summary>A Windows account for workgroup machines (stored as "workgroup\\user").</summary>
        Workgroup = 21
    }
}
