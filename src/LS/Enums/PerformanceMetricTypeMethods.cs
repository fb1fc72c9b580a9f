namespace LS.Enums
{
    public static class PerformanceMetricTypeMethods
    {
        /// <summary>
        /// The icon (under images/) of a metric group of the performance targets.
        /// </summary>
        public static string GetIcon(this PerformanceMetricType type)
        {
            switch (type)
            {
                case PerformanceMetricType.SnmpPing:
                    return CredentialType.Community.GetIcon();
                case PerformanceMetricType.Wmi:
                    return CredentialType.Windows.GetIcon();
                case PerformanceMetricType.Port:
                    return "port16.png";
                default:
                    return "performance16.png";
            }
        }
    }
}
