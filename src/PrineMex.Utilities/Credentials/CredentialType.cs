namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The kinds of stored credential (the credtype column); the numbers are those of the service's own SQL
    /// (1 Windows, 2 SNMP, 3 SSH, 4 VMware, 5 SNMPv3, 6 SSH key) and of the web console's LS.Enums.CredentialType.
    /// </summary>
    public enum CredentialType
    {
        Windows = 1,
        SNMP = 2,
        SSH = 3,
        VMWARE = 4,
        /// <summary>SNMPv3 (user, auth and privacy passwords, flags for the protocols).</summary>
        SNMPv3 = 5,
        /// <summary>SSH with a private key (SSHKey, passphrase in Password).</summary>
        SSHKey = 6,
        VMWARE_CENTER = 7,
        Citrix = 8,
        Aws = 9,
        AZURE = 10,
        Azure = AZURE,
        AirWatch = 11,
        ChromeOS = 12,
        _13_MicrosoftIntune = 13,
        /// <summary>SCCM (ConfigMgr) credentials: the scanning target's and the general ones.</summary>
        CsomCredential = 15,
        LSInventory = CsomCredential,
        /// <summary>A Windows account for workgroup machines (stored as "workgroup\\user").</summary>
        Workgroup = 21,
        /// <summary>SSH whose commands run through sudo (sudo password in Password2).</summary>
        SSHSudo = 24
    }
}
