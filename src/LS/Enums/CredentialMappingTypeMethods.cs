namespace LS.Enums
{
    public static class CredentialMappingTypeMethods
    {
        /// <summary>
        /// The icon (under images/) of what credentials are mapped to: a domain, an IP range, or
        /// the icon of the cloud platform's credential type.
        /// </summary>
        public static string GetIcon(this CredentialMappingType type)
        {
            switch (type)
            {
                case CredentialMappingType.Domain:
                    return ScanningTargetType.ActiveDirectoryDomain.GetIcon();
                case CredentialMappingType.IpRange:
                    return "network.gif";
                case CredentialMappingType.IpAddress:
                    return "network.png";
                case CredentialMappingType.WindowsComputer:
                    return ScanningTargetType.WindowsComputer.GetIcon();
                case CredentialMappingType.Sccm:
                    return CredentialType.SCCM.GetIcon();
                case CredentialMappingType.AwsRegion:
                case CredentialMappingType.AwsGlobal:
                    return CredentialType.Aws.GetIcon();
                case CredentialMappingType.Azure:
                    return CredentialType.Azure.GetIcon();
                case CredentialMappingType.Office365:
                    return CredentialType.Office365.GetIcon();
                case CredentialMappingType.Intune:
                    return CredentialType.Intune.GetIcon();
                case CredentialMappingType.ChromeOs:
                    return CredentialType.ChromeOs.GetIcon();
                case CredentialMappingType.AirWatch:
                    return CredentialType.AirWatch.GetIcon();
                default:
                    return "credentials16.png";
            }
        }
    }
}
