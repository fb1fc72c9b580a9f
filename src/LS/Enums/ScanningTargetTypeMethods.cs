namespace LS.Enums
{
    public static class ScanningTargetTypeMethods
    {
        /// <summary>
        /// The icon (under images/) of a scanning target type.
        /// </summary>
        public static string GetIcon(this ScanningTargetType type)
        {
            switch (type)
            {
                case ScanningTargetType.ActiveDirectoryDomain:
                case ScanningTargetType.AdComputerPath:
                case ScanningTargetType.AdUserPath:
                case ScanningTargetType.EventlogAdPath:
                    return "domain16.png";
                case ScanningTargetType.Workgroup:
                    return "workgroup16.png";
                case ScanningTargetType.IpRange:
                    return "iprange16.png";
                case ScanningTargetType.AssetGroup:
                    return "assetgroup16.png";
                case ScanningTargetType.AssetType:
                    return "assettype16.png";
                case ScanningTargetType.Report:
                    return "report16.png";
                case ScanningTargetType.WindowsComputer:
                case ScanningTargetType.EventlogComputer:
                    return "windows16.png";
                case ScanningTargetType.AwsRegion:
                    return CredentialType.Aws.GetIcon();
                case ScanningTargetType.Office365:
                    return CredentialType.Office365.GetIcon();
                case ScanningTargetType.Azure:
                    return CredentialType.Azure.GetIcon();
                case ScanningTargetType.Intune:
                    return CredentialType.Intune.GetIcon();
                case ScanningTargetType.ChromeOs:
                    return CredentialType.ChromeOs.GetIcon();
                case ScanningTargetType.AirWatch:
                    return CredentialType.AirWatch.GetIcon();
                default:
                    return CredentialType.SCCM.GetIcon();
            }
        }
    }
}
