namespace LS.Enums
{
    public static class CredentialTypeMethods
    {
        /// <summary>
        /// The icon (under images/) of a credential type.
        /// </summary>
        public static string GetIcon(this CredentialType type)
        {
            switch (type)
            {
                case CredentialType.Windows:
                    return "windows16.png";
                case CredentialType.Community:
                case CredentialType.SNMPv3:
                    return "snmp16.png";
                case CredentialType.SSH:
                case CredentialType.SSHCertificate:
                case CredentialType.Linux:
                case CredentialType.CommLinux:
                    return "linux16.png";
                case CredentialType.CommUnix:
                    return "unix16.png";
                case CredentialType.Mac:
                    return "mac16.png";
                case CredentialType.VMWare:
                case CredentialType.Vsphere:
                    return "vmware16.png";
                case CredentialType.Citrix:
                    return "citrix16.png";
                case CredentialType.Aws:
                    return "aws16.png";
                case CredentialType.Azure:
                    return "azure16.png";
                case CredentialType.AirWatch:
                    return "airwatch16.png";
                case CredentialType.ChromeOs:
                    return "chromeos16.png";
                case CredentialType.Office365:
                    return "office36516.png";
                case CredentialType.Intune:
                    return "intune16.png";
                case CredentialType.SCCM:
                    return "sccm16.png";
                case CredentialType.Nutanix:
                    return "nutanix16.png";
                default:
                    return "credentials16.png";
            }
        }
    }
}
